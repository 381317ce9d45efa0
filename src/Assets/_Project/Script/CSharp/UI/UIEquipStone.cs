/*
 * Only references a stone's effect label and two sprites, and has no behavior of its own.
 */
using UnityEngine;

public class UIEquipPropertyAddStone : MonoBehaviour
{
    public UILabel lbl_stoneEffect;
    public UISprite stone;
    public UISprite stonecolor;
}
