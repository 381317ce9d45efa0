/*
 * Fix-panel button that opens a confirmation box chosen by Type: repair, dispart, chip combine, or
 * one of two upgrade kinds. SetDisable greys the background, lines and label with disableColor and
 * restores the colours Awake captured; while disabled, clicks are ignored. Each case builds its
 * text from config strings and a price from UIFixCalculate for the panel's selected item. It then
 * passes the matching UIFixPanel handler as the box's result callback, so the action itself runs
 * there.
 */
using UnityEngine;

public class Btn_FixTip : MonoBehaviour
{
    public UISprite m_background;
    public UISprite m_lines;
    /// <summary>
    /// Opaque colour put on the background, lines and label while the button is disabled.
    /// </summary>
    public Color disableColor = new Color(0, 0, 0.17f, 1);
    /// <summary>
    /// Originals captured in Awake. SetDisable(false) restores them, so before Awake has run it
    /// would restore default(Color) values.
    /// </summary>
    private Color m_oldColor;
    private Color m_oldColor2;
    private Color m_oldTextColor;
    public UILabel m_lblText;
    public enum Btn_Fix_Tip
    {
        /// <summary>
        /// 修理一件
        /// </summary>
        fixone,
        /// <summary>
        /// 修理所有
        /// </summary>
        fixall,
        /// <summary>
        /// 物品分解
        /// </summary>
        dispart,
        /// <summary>
        /// 露娜晶片合成
        /// </summary>
        combine,

        Qupdate,

        Lupdate,
    };
    public Btn_Fix_Tip Type;

    private bool m_bDisable = false;

    void Awake()
    {
        if (m_background)
        {
            m_oldColor = m_background.color;
            // m_lines is read whenever m_background is set, so both must be assigned together.
            m_oldColor2 = m_lines.color;
        }

        if (m_lblText)
        {
            m_oldTextColor = m_lblText.color;
        }

        m_bDisable = false;
    }
    public void SetDisable(bool bValue)
    {
        if (m_background)
        {
            m_background.color = bValue ? disableColor : m_oldColor;
        }

        if (m_lblText)
        {
            m_lblText.color = bValue ? disableColor : m_oldTextColor;
        }

        if (m_lines)
        {
            m_lines.color = bValue ? disableColor : m_oldColor2;
        }


        m_bDisable = bValue;
    }
    void OnClick()
    {
        // Disabled buttons still receive clicks but return here without opening any box.
        if (m_bDisable) return;
        click(Type);
    }

    void click(Btn_Fix_Tip type)
    {
        switch (type)
        {
            case Btn_Fix_Tip.fixone:
                {
                    string msg = "";
                    if (UIFixPanel.Instance.kItem != null)
                    {
                        // MSGREPAIR is formatted with the price as its first argument and a name
                        // as its second. Without a selected item, the box opens with an empty
                        // text.
                        msg = string.Format(GameConfig.GetString("MSGREPAIR"), UIFixCalculate.GetFixOnePrice(UIFixPanel.Instance.kItem), UIFixPanel.Instance.kItem.nameHtml);
                    }
                    GameUIMessageBox.DoMessageBox(msg, new GameUIMessageBox.MsgBoxResultHandler(UIFixPanel.Instance.On_Fixone_Click), false);
                    break;
                }
            case Btn_Fix_Tip.fixall:
                {
                    string msg = "";
                    // Same text as repairing one item, but with the total price of all equipment
                    // and the LBL_BODYEQUIP label in place of an item name.
                    msg = string.Format(GameConfig.GetString("MSGREPAIR"), UIFixCalculate.GetFixAllPrice(), GameConfig.GetString("LBL_BODYEQUIP"));
                    GameUIMessageBox.DoMessageBox(msg, new GameUIMessageBox.MsgBoxResultHandler(UIFixPanel.Instance.On_Fixall_Click), false);


                    // UITeachingMain, when present, is notified as soon as the box opens, before
                    // the player answers.
                    if (null != UITeachingMain.instance)
                    {
                        UITeachingMain.instance.On_BtnFixAll_Click();
                    }
                    break;
                }
            case Btn_Fix_Tip.dispart:
                {
                    string msg = "";

                    // This case checks for no free backpack slots; Btn_AddToIcon only places an
                    // item for dispart when at least two are free.
                    if (UIFixPanel.Instance.kItem != null)
                    {
                        msg = GameConfig.GetString("LBL_CHECKDISPART");
                    }
                    GameUIMessageBox.DoMessageBox(msg, new GameUIMessageBox.MsgBoxResultHandler(UIFixPanel.Instance.On_Dispart_Click), false);

                    break;
                }
            case Btn_Fix_Tip.combine:
                {
                    // Combine, Qupdate and Lupdate each need at least one free backpack slot;
                    // otherwise only the bag-full message appears.
                    if (Hero.MyHero.HeroBackpack.GetCountOfEmptyPosition() >= 1)
                    {
                        string msg = "";
                        if (UIFixPanel.Instance.kItem != null)
                        {
                            // 装备晶片合成 type == 102
                            if (UIFixPanel.Instance.kItem.GetItemType() == 102)
                            {
                                // For a price of 500, the text is the LBL_CHECKCOMBINEEQUIP
                                // string, a line break, then "500" followed by the LBL_MONEY
                                // string.
                                msg = GameConfig.GetString("LBL_CHECKCOMBINEEQUIP") + "\n" + UIFixCalculate.GetEquipChipCombinePrice(UIFixPanel.Instance.kItem) + GameConfig.GetString("LBL_MONEY");
                            }
                            // 翅膀晶片合成 114
                            else if (UIFixPanel.Instance.kItem.GetItemType() == 114)
                            {
                                msg = GameConfig.GetString("LBL_COMBINEWING") + "\n" + UIFixCalculate.GetWingChipCombinePrice(UIFixPanel.Instance.kItem) + GameConfig.GetString("LBL_DIAMOND");
                            }
                                // 时装晶片合成 115
                            else if (UIFixPanel.Instance.kItem.GetItemType() == 115)
                            {
                                msg = GameConfig.GetString("LBL_COMBINEFASHION") + "\n" + UIFixCalculate.GetWingChipCombinePrice(UIFixPanel.Instance.kItem) + GameConfig.GetString("LBL_DIAMOND");
                            }
                        }
                        GameUIMessageBox.DoMessageBox(msg, new GameUIMessageBox.MsgBoxResultHandler(UIFixPanel.Instance.On_Combine_Click), false);
                    }
                    else
                    {
                        GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("DIALOG_BAGISFULL"), null);
                    }
                    break;
                }
            case Btn_Fix_Tip.Qupdate:
                {
                    if (Hero.MyHero.HeroBackpack.GetCountOfEmptyPosition() >= 1)
                    {
                        string msg = "";
                        if (UIFixPanel.Instance.kItem != null)
                        {
                            // Same layout as combine: cost label, line break, the price from
                            // GetChipQupdatePrice, then the money label.
                            msg = GameConfig.GetString("LBL_QUPDATEWILLCOST") + "\n" + UIFixCalculate.GetChipQupdatePrice(UIFixPanel.Instance.kItem) + GameConfig.GetString("LBL_MONEY");
                            
                        }
                        GameUIMessageBox.DoMessageBox(msg, new GameUIMessageBox.MsgBoxResultHandler(UIFixPanel.Instance.On_Qupdate_Click), false);
                    }
                    else
                    {
                        GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("DIALOG_BAGISFULL"), null);
                    }
                    break;
                }
            case Btn_Fix_Tip.Lupdate:
                {
                    if (Hero.MyHero.HeroBackpack.GetCountOfEmptyPosition() >= 1)
                    {
                        string msg = "";
                        if (UIFixPanel.Instance.kItem != null)
                        {
                            // As for Qupdate, but with the Lupdate cost label and
                            // GetChipLupdatePrice.
                            msg = GameConfig.GetString("LBL_LUPDATEWILLCOST") + "\n" + UIFixCalculate.GetChipLupdatePrice(UIFixPanel.Instance.kItem) + GameConfig.GetString("LBL_MONEY");

                        }
                        GameUIMessageBox.DoMessageBox(msg, new GameUIMessageBox.MsgBoxResultHandler(UIFixPanel.Instance.On_Lupdate_Click), false);
                    }
                    else
                    {
                        GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("DIALOG_BAGISFULL"), null);
                    }
                    break;
                }
        }
    }
}
