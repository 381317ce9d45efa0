/*
 * Handles a click on the fix panel's add-item button, acting on the panel's selected item kItem.
 * Only the dispart type does anything; the fix and combine cases are empty.
 */
using UnityEngine;

public class Btn_AddToIcon : MonoBehaviour
{
    public enum AddBtnType
    {
        /// <summary>
        /// 修理
        /// </summary>
        fix,
        /// <summary>
        /// 道具分解
        /// </summary>
        dispart,
        /// <summary>
        /// 露娜晶片合成
        /// </summary>
        combine,

    };
    public AddBtnType type;
    void OnClick()
    {
        SetStatus(type);
    }

    public void SetStatus(AddBtnType mytype)
    {
        InvGameItem kItem = UIFixPanel.Instance.kItem;
        // With no item selected, no case runs and no message is shown.
        if (kItem == null) return;

        switch (mytype)
        {
            case AddBtnType.fix:
                {
                    break;
                }
            case AddBtnType.dispart:
                {
                    // Dispart needs at least two free backpack slots; otherwise the bag-full
                    // message appears and the item is not placed.
                    if (Hero.MyHero.HeroBackpack.GetCountOfEmptyPosition() >= 2)
                    {
                        UIFixPanel.Instance.AddEnhanceItemToHole(UIFixPanel.Instance.kItem);
                        // kItem is read again after the call, so the dispart button is enabled
                        // only if an item is still selected at that point.
                        if (UIFixPanel.Instance.kItem != null)
                        {
                            UIFixPanel.Instance.Btn_Dispart.GetComponent<Btn_FixTip>().SetDisable(false);
                        }
                    }
                    else
                    {
                        GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("DIALOG_BAGISFULL"), null);
                    }
                    break;
                }
            case AddBtnType.combine:
                {
                    break;
                }
        }
    }
}
