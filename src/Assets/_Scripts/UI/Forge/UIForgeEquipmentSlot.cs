/*
 * Shows the hero's equipped item for one numbered forge slot and keeps a single current choice
 * shared by all slots. Each slot registers itself in a static map by number; hovering clears every
 * registered highlight, highlights this slot and publishes its item in SelectedItem.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIForgeEquipmentSlot : UIItemSlot
{
    public int slot = 0;                            //equip type definite in InvBaseItem
    public UISprite m_background;
    public UISprite m_backgroundSelected;

    public static Dictionary<int, UIForgeEquipmentSlot> m_slotSets = new Dictionary<int, UIForgeEquipmentSlot>();
    public static InvGameItem SelectedItem = null;
    /// <summary>
    /// Runs before Unity applies inspector values, so slot is still 0 here and the entry lands
    /// under key 0; Start registers again under the configured number.
    /// </summary>
    UIForgeEquipmentSlot()
    {
        m_slotSets[slot] = this;
    }

    void Start()
    {
        m_slotSets[slot] = this;
    }

    public override void OnTooltip(bool show)
    {
        // Clearing resets SelectedItem to null, so the new item has to be stored after it.
        CleanSelectedStatus();
        SetSelected(true);
        SelectedItem = mItem;
    }

    public void SetSelected(bool bValue)
    {
        
        m_background.enabled = !bValue;
        m_backgroundSelected.enabled = bValue;

    }

    public static void CleanSelectedStatus()
    {
        foreach (KeyValuePair<int, UIForgeEquipmentSlot> current in m_slotSets)
        {
            current.Value.SetSelected(false);
        }
        SelectedItem = null;
    }

    public override bool IsCanDrop()
    {
        return false;
    }

    public override int GetSlotType()
    {
        return (int)E_SlotType.ST_FORGE_EQUIPMENT;
    }

    protected override InvGameItem observedItem
    {
        get
        {
            if (Hero.MyHero.myRoleData != null)
            {
                // Slot numbers are 1-based: slot 1 reads Equipments[0], and a number past the
                // array's end yields no item.
                int n = slot - 1;
                if (Hero.MyHero.myRoleData.Equipments != null &&
                    n < Hero.MyHero.myRoleData.Equipments.Length)
                {
                    return Hero.MyHero.myRoleData.Equipments[n];
                }
            }
            return null;
        }
    }

    protected override bool DoPickup()
    {
        return false;
    }

    protected override bool DoDropdown()
    {
        return false;
    }
}
