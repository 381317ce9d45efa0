using UnityEngine;

// One reward slot of a gift task row (GoftItem): quality frame, icon, item name and amount.
public class DayActiveRewardItem : MonoBehaviour
{
    public UISprite background;
    public UISprite Icon;
    public new UILabel name;
    public UILabel Num;
}
