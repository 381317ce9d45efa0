/*
 * Slot in the forge storage list. Each enabled slot files itself in a static map keyed by its slot
 * number, and that map together with the static SelectedItem holds the selection for the whole
 * list. A tooltip call on a filled slot highlights it and makes its item the SelectedItem,
 * whatever the show flag. CleanSelectedStatus removes every registered highlight and the
 * selection. A pickup refreshes the item and removes this slot's highlight.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIForgeStorageSlot : UIItemSlot {
    public int slot = 0;                            //equip type definite in InvBaseItem
    public UISprite m_background;
    public UISprite m_backgroundSelected;
    public UILabel m_equiped;

    /// <summary>
    /// A later slot with the same slot number replaces the earlier one in the map.
    /// </summary>
    public static Dictionary<int, UIForgeStorageSlot> m_slotSets = new Dictionary<int, UIForgeStorageSlot>();
    public static InvGameItem SelectedItem = null;

    void OnEnable()
    {
        m_slotSets[slot] = this;
    }
    public override void OnTooltip(bool show)
    {
        if (mItem == null)
        {
            return;
        }

        m_slotSets[slot] = this;

        // Other slots keep their highlight here. Only CleanSelectedStatus turns them all off.
        SetSelected(true);

        SelectedItem = mItem;
    }

    public void SetSelected(bool bValue)
    {
        if (bValue == true)
        {
            m_backgroundSelected.enabled = true;
        }
        else
        {
            m_backgroundSelected.enabled = false;
        }
            
    }

    public static void CleanSelectedStatus()
    {
        foreach (KeyValuePair<int, UIForgeStorageSlot> current in m_slotSets)
         {
             current.Value.SetSelected(false);
         }
        SelectedItem = null;
    }

    void OnDestroy()
    {
        // Destroying any one slot empties the whole map, not just its own entry.
        m_slotSets.Clear();
    }

    public override bool IsCanDrop()
    {
        return true;
    }

    public override int GetSlotType()
    {
        return (int)E_SlotType.ST_FORGE_STORAGE;
    }

    protected override InvGameItem observedItem
    {
        get {
            return null;
        }
    }

    protected override bool DoPickup()
    {
        UpdateItem();
        SetSelected(false);
        return true;
    }

    protected override bool DoDropdown()
    {
        return true;
    }
}
