/*
 * Drop target for items dragged from item slots, acting as a sell area or a discard area depending
 * on bSellItem. Selling a stack opens an input box for the count and then a confirm box, while a
 * single item goes straight to a confirm box that shows its adjusted price. The item being sold
 * and the chosen count are kept in fields because the box callbacks run later. A discard drop
 * throws the item away and clears the cursor.
 */
using UnityEngine;

public class UIDropItemSlot : MonoBehaviour
{
    public bool bSellItem = false;

    private int m_nCount;
    private InvGameItem m_trySellItem;

    void OnDrop(GameObject go)
    {
        if ( UIItemSlot.s_cursorItem.IsExist && UIItemSlot.s_cursorItem.IsItem )
        {
            if ( bSellItem )
            {
                //出售物品操作 
                m_trySellItem = UIItemSlot.s_cursorItem.draggedItem;

                // Stacks ask how many to sell, and the box is prefilled with the whole stack.
                if ( m_trySellItem.CountOfStack > 1 )
                {
                    //弹出输入框
                    GameUIMessageBox.DoInputBox( GameConfig.GetString("CONFIRM_SELL_ITEM_INPUT"),
                                                 HandleInputBoxResultHandler,
                                                  GameConfig.GetString("UICONFIRM"),
                                                 m_trySellItem.CountOfStack.ToString(),
                                                 INPUT_TYPE.NullType, 0);
                }
                else
                {
                    //数量小于等于 1 的话，直接弹出确认框
                    int nTempPrice = m_trySellItem.SellPrice;
                    // The single-item price is adjusted first by a talent value, when it is
                    // nonzero, and then by the VIP sell-price bonus as a percentage; for example,
                    // a price of 200 with a bonus of 10 becomes 200 * 110 / 100 = 220.
                    if (Hero.MyHero.TalentValue[31] != 0)
                    {
                        nTempPrice = Hero.WaterRule(nTempPrice, Hero.MyHero.TalentValue[31]);
                    }
                    int nResultValue = 0 ;
                    if (GameConfig.Instance.VipConfiger.GetVipPow(Hero.MyHero.VipLevel, EVipPowType.EVPT_SELLPRICE, out nResultValue))
                    {
                        nTempPrice = nTempPrice * (100 + nResultValue) / 100;
                    }
                    GameUIMessageBox.DoMessageBox( string.Format(GameConfig.GetString("CONFIRM_SELL_ITEM"), m_trySellItem.name,nTempPrice) ,
                                        HandleHandleMsgBoxResultHandlerhandler, false);
                }
                // The dragged item goes back to its slot at once, and the sale itself happens only
                // in the confirm callbacks.
                UIItemSlot.s_cursorItem.ReturnItem();

            }
            else
            {
                Hero.MyHero.ThrowItem( UIItemSlot.s_cursorItem.draggedItem ); 

                UIItemSlot.s_cursorItem.CleanItem();
            }
        }
        else
        {
            UIItemSlot.s_cursorItem.ReturnItem();
        }


    }

    bool HandleInputBoxResultHandler(bool bYes, string content)
    {
        if (bYes)
        {
            if (int.TryParse(content, out m_nCount))
            {
                // Counts above the stack size are clamped to it, and the confirm text multiplies
                // the plain SellPrice by the count.
                if (m_nCount > m_trySellItem.CountOfStack)
                {
                    m_nCount = m_trySellItem.CountOfStack;
                }

                GameUIMessageBox.DoMessageBox(string.Format(GameConfig.GetString("CONFIRM_SELL_ITEM_COUNT"), m_trySellItem.name, m_nCount,
                    m_trySellItem.SellPrice * m_nCount), HandleHandleMsgBoxResultHandlerCount, false);
            }
            else
            {
                GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("AU_ERR_PRICE") , null) ;
            }

            
        }

        return true;
    }

    bool HandleHandleMsgBoxResultHandlerCount(bool bYes)
    {
        if (bYes)
        {
            Hero.MyHero.SellItem(m_trySellItem, m_nCount);

            //刷新一下人物界面 
            GameUIEquipment.Instance.m_ChtDummy.SetRoleData(Hero.MyHero.RoleType, Hero.MyHero.Sex, Hero.MyHero.DressingModels);
        }

        return true;
    }

    bool HandleHandleMsgBoxResultHandlerhandler(bool bYes)
    {
        if (bYes)
        {
            Hero.MyHero.SellItem(m_trySellItem, 1);

            //刷新一下人物界面 
            GameUIEquipment.Instance.m_ChtDummy.SetRoleData(Hero.MyHero.RoleType, Hero.MyHero.Sex, Hero.MyHero.DressingModels );
        }

        return true;
    }
}
