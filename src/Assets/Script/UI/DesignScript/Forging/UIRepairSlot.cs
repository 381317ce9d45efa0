/*
 * Repairs the item currently selected in the forge storage. A click prices the repair from the
 * item's level, quality, slot and lost durability, then asks for confirmation in a message box. On
 * yes, the item gets full durability back and the gold is taken. The item and price are kept in
 * fields between the click and the box's callback.
 */
using UnityEngine;
using SUNFLOWER.Logger;
using Games.GlobleDefine;

public class UIRepairSlot : MonoBehaviour
{
	
    private InvGameItem m_tryRepairItem;
    private int m_cost;
	
	public float[] slotFactor = { 0.0f, 2.0f, 1.0f, 1.5f, 1.0f, 1.2f, 1.0f };
    public float[] qualityFactor = { 1.0f, 2.0f, 4.0f, 6.0f, 8.0f, 10.0f };
	
    void OnClick()
    {
        if (UIForgeStorageSlot.SelectedItem != null)
        {
            InvGameItem itemRepaired = UIForgeStorageSlot.SelectedItem;
            // Items already at full durability, or with a shown maximum of zero, are not offered
            // for repair.
            if (itemRepaired.CurDurability == itemRepaired.baseItem.durabilityValue || itemRepaired.ShowMaxDurability == 0)
                return;

            SetRepairItem(itemRepaired);

            string msg = string.Format("You need pay {0} to repair {1}", m_cost, m_tryRepairItem.name);
            GameUIMessageBox.DoMessageBox(msg, HandleGameUIMessageBoxInstanceonMsgBoxEvent, false);
        }
    }

    private void SetRepairItem(InvGameItem item)
    {
        if (item == null)
        {
            m_tryRepairItem = null;
            m_cost = 0;
            return;
        }

        m_tryRepairItem = item;
        // Example: level 10, quality 1 (factor 2.0) and slot 1 (factor 2.0) give 40; at 50 of 100
        // durability the cost is 100 * 40 * 0.5 = 2000, truncated to an int.
        float tempMargin = (float)m_tryRepairItem.ItemLevel * qualityFactor[m_tryRepairItem.ItemQuality] * slotFactor[(int)m_tryRepairItem.baseItem.slot];
        tempMargin = 100 * tempMargin * (1 - (float)m_tryRepairItem.CurDurability / (float)m_tryRepairItem.baseItem.durabilityValue);
        m_cost = (int)tempMargin;
    }
	
    private bool HandleGameUIMessageBoxInstanceonMsgBoxEvent(bool bYes)
    {
        if (bYes && m_tryRepairItem != null)
        {
            // When the hero is short of gold, the item is left as it is and the missing amount is
            // reported.
            if (Hero.MyHero.Gold >= m_cost)
            {
                m_tryRepairItem.CurDurability = m_tryRepairItem.baseItem.durabilityValue;
                Hero.MyHero.Gold -= m_cost;
            }
            else
            {
                GameUIMessageBox.Instance.DoNotEnoughMoneyBox(m_cost - Hero.MyHero.Gold);
            }
        }
        return true;
    }

}
