/*
 * On click, hides the equipment UI, passing the game-start location value.
 */
using UnityEngine;

public class DressBtnClose : MonoBehaviour {
    
    public InvEquipment showdummy;

    public void OnClick()
    {
       GameUIEquipment.Instance.SetShow(false, GameUIEquipment.E_WHERE.E_ATGAMESTART);

    }
}
