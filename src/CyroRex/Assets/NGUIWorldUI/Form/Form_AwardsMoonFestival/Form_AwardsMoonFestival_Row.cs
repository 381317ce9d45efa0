/*
 * One exchange row. SetValue resolves the exchange item, then the action it points to, then a gift
 * whose id is parsed from that action's param1. The gift is kept for the detail view, and the
 * exchange item's icon goes in the fourth slot. Each required item is compared with the hero's
 * backpack amount and written to slots 1 to 3 in green or red. The claim button is enabled only
 * when all requirements are met, and clicking the row sends the row's ID to the server as an award
 * request.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// NPC礼包兑换-模板行
/// </summary>
public class Form_AwardsMoonFestival_Row : MonoBehaviour
{
    /// <summary>
    /// Slots 1 to 3 show a required item as its name, "*" and the count; slot 4 shows the view text
    /// or the exchange item's name.
    /// </summary>
    public UILabel itemCount_1;
    public UILabel itemCount_2;
    public UILabel itemCount_3;
    public UILabel itemCount_4;

    /// <summary>
    /// 背包里剩余数量
    /// </summary>
    public UILabel packsItemCount_1;
    public UILabel packsItemCount_2;
    public UILabel packsItemCount_3;

    public UISprite item1Icon;
    public UISprite item2Icon;
    public UISprite item3Icon;
    public UISprite item4Icon;

    /// <summary>
    /// 可领按钮
    /// </summary>
    public BoxCollider btnCollider;
    public UISprite btnBgColor;
    /// <summary>
    /// 根据品质来设定颜色
    /// </summary>
    public UISlicedSprite iconBgColor_1;
    public UISlicedSprite iconBgColor_2;
    public UISlicedSprite iconBgColor_3;
    /// <summary>
    /// 3.置灰不可领状态
    /// </summary>
    public Color btnCannotUseColor;

    /// <summary>
    /// Config entry ID set by SetValue; OnRow_Click sends it under the ItemId key.
    /// </summary>
    [HideInInspector]
    public int ID;

    /// <summary>
    /// Gift resolved in SetValue, or null when no action was found; OnRow_PacksClick only opens the
    /// detail form when it is set.
    /// </summary>
    GiftBase detailItem;

    public enum BtnStatus
    {
        CanGet = 1,
        CannotGet,
    }

    #region
    /// <summary>
    /// 禁用按钮
    /// </summary>
    private void Hide_btnCollider()
    {
        //置灰按钮
        btnBgColor.color = btnCannotUseColor;
        if (null != btnCollider)
        {
            // With the collider off, the button stops receiving touches and clicks.
            btnCollider.enabled = false;
        }
    }
    /// <summary>
    /// 显示按钮
    /// </summary>
    private void Show_btnCollider()
    {
        //正常色
        btnBgColor.color = Color.white;
        if (null != btnCollider)
        {
            btnCollider.enabled = true;
        }
        if (null != btnCollider)
        {
            btnCollider.enabled = true;
        }
    }
    #endregion


    public void SetLabelValue(int index, int count, int pItemIconID, Color txtColor, int backPackCount, string name)
    {
        string yinghao = "*";
        ItemBase itemBase = GameConfig.Instance.ItemDatabase.FindItemByID(pItemIconID);
        // An index of 1 to 3 picks the slot; any other index changes nothing.
        if (index == 1)
        {
            if (null != itemCount_1)
            {
                // For name "Ore" and count 5, the label reads "Ore*5".
                itemCount_1.text = name + yinghao + count;
                itemCount_1.color = txtColor;
            }
            if (null != packsItemCount_1)
            {
                packsItemCount_1.text = "" + backPackCount;
            }

            item1Icon.atlas = itemBase.iconAtlas;
            item1Icon.spriteName = itemBase.iconName;
            item1Icon.MakePixelPerfect();

            if (null != iconBgColor_1)
            {
                // Quality picks the icon background colour, falling back to white when the item is
                // not found.
                iconBgColor_1.color = itemBase != null ? Tools.GetColorByQuality(itemBase.quality) : Color.white;
            }
        }
        else if (index == 2)
        {
            if (null != itemCount_2)
            {
                itemCount_2.text = name + yinghao + count;
                itemCount_2.color = txtColor;
            }
            if (null != packsItemCount_2)
            {
                packsItemCount_2.text = "" + backPackCount;
            }

            item2Icon.atlas = itemBase.iconAtlas;
            item2Icon.spriteName = itemBase.iconName;
            item2Icon.MakePixelPerfect();

            if (null != iconBgColor_2)
            {
                iconBgColor_2.color = itemBase != null ? Tools.GetColorByQuality(itemBase.quality) : Color.white;
            }
        }
        else if (index == 3)
        {
            if (null != itemCount_3)
            {
                itemCount_3.text = name + yinghao + count;
                itemCount_3.color = txtColor;
            }
            if (null != packsItemCount_3)
            {
                packsItemCount_3.text = "" + backPackCount;
            }

            item3Icon.atlas = itemBase.iconAtlas;
            item3Icon.spriteName = itemBase.iconName;
            item3Icon.MakePixelPerfect();

            if (null != iconBgColor_3)
            {
                iconBgColor_3.color = itemBase != null ? Tools.GetColorByQuality(itemBase.quality) : Color.white;
            }
        }
    }
    /// <summary>
    /// 设置行显示
    /// </summary>
    public void SetValue(AwardsMoonFestivalInfo info)
    {
        this.ID = info.ID;

        ItemBase itemBase = new ItemBase();
        itemBase = GameConfig.Instance.ItemDatabase.FindItemByID(info.ExchangeItemsID);
        // With no exchange item, the row keeps its prefab texts and button state, though ID is
        // already set.
        if (null == itemBase)
        {
            return;
        }
        ActionBase actBase = new ActionBase();
        actBase = GameConfig.Instance.ActionDB.FindActionByID(itemBase.actionID);
        if (actBase != null)
        {
            GiftBase gift = new GiftBase();
            int iGiftID;
            // A param1 that does not parse gives 0, and that id is looked up in the gift database.
            int.TryParse(actBase.param1, out iGiftID);
            gift = GameConfig.Instance.GiftDB.FindDataByID(iGiftID);
            detailItem = gift;
        }

        //可以查看
        if (null != itemCount_4 && null != detailItem)
        {
            itemCount_4.text = "" + GameConfig.GetString("UI_MENU_LOOK");
        }
        else if (null != itemCount_4 && null == detailItem)
        {
            itemCount_4.text = info.ExchangeItemsName;
        }

        ItemBase itemBase4 = GameConfig.Instance.ItemDatabase.FindItemByID(info.ExchangeItemsID);
        if (null != item4Icon && null != itemBase4)
        {
            item4Icon.atlas = itemBase4.iconAtlas;
            item4Icon.spriteName = itemBase4.iconName;
            item4Icon.MakePixelPerfect();
        }
        // An empty requirement list leaves the button in its prefab state.
        if (info.ItemLst.Count > 0)
        {
            int i = 0;
            int falureNum = 0; //未达成个数
            int successNum = 0; //已达成个数
            foreach (AwardsMoonFestivalItemInfo item in info.ItemLst)
            {
                // i counts from 1, so the first requirement fills slot 1. A fourth or later
                // requirement is not shown but still counts towards success.
                i++;
                int itemIDCount = Hero.MyHero.HeroBackpack.GetItemAmount(item.ItemIconID);
                // Need 3 and have 5: the label is green and successNum rises by one. Need 3 and
                // have 2: the label is red.
                if (itemIDCount >= item.ItemCount)
                {
                    successNum++;
                    //I．物品文字用绿色
                    SetLabelValue(i, item.ItemCount, item.ItemIconID, Color.green, itemIDCount, item.Name);
                }
                else
                {
                    falureNum++;
                    //II.物品文字用红色
                    SetLabelValue(i, item.ItemCount, item.ItemIconID, Color.red, itemIDCount, item.Name);
                }
                //1.所有条件都不满足时
                //2.部分条件达到要求3.所有条件均达到
            }
            // Every requirement must be met; with 2 of 3 met, the button is greyed and its
            // collider disabled.
            if (successNum == info.ItemLst.Count)
            {
                //所有条件均达到   可领
                Show_btnCollider();
            }
            else
            {
                //不可领
                Hide_btnCollider();
            }
        }
    }
    private void OnRow_Click(GameObject go)
    {
        // A full backpack only shows a message, and nothing is sent.
        if (Hero.MyHero.HeroBackpack.IsFull() == true)
        {
            GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("BACKPACK_FULL"), null);
        }
        else
        {
            Dictionary<byte, object> htInfo = new Dictionary<byte, object>();
            htInfo.Add((byte)MessageStatus.OPER_RESULT, 0);
            // The key named ItemId carries this row's config ID, not an item id.
            htInfo.Add((byte)MessageStatus.ItemId, this.ID);
            Game.Instance.SendToServer((byte)E_OP_TYPE.OP_AWARD, htInfo, true);
        }
    }
    /// <summary>
    /// 查看礼包详情
    /// </summary>
    private void OnRow_PacksClick(GameObject go)
    {
        //不为null时
        if (detailItem != null)
        {
            Form_AwardsMoonFestival.Instance.Show_FormPacksDetail(detailItem);
        }
    }
}
