/*
 * Shows one first-payment reward in a grid cell. The slot index, set by FirstConsumptionItem,
 * selects an entry from FirstConsumptionData through GetItem. The cell refreshes at start and
 * whenever the multiplayer manager raises UPDATE_FIRSTPAY_SLOT. It subscribes in Start and
 * unsubscribes in OnDestroy.
 */
using UnityEngine;

public class FirstConsumptionSlot : MonoBehaviour
{
    public int slot;
    public UIWidget background;
    public UISprite icon;
    public UILabel label;
    public UILabel CountLabel;

    /// <summary>
    /// This is the last item shown. It is compared by reference, so the widgets are rebuilt only
    /// when the data list holds a different object.
    /// </summary>
    protected EveryDayItem mItem;

    protected EveryDayItem observedItem
    {
        get
        {
            if (FirstConsumptionData.instance != null)
            {
                return FirstConsumptionData.instance.GetItem(slot);
            }
            else
            {
                return null;
            }
            
        }
    }

    void Start()
    {
        UpdateItem();
        MultiplayManager.Instance.onMPEvent += MPEventFunction;
    }

    void OnDestroy()
    {
        MultiplayManager.Instance.onMPEvent -= MPEventFunction;
    }

    void MPEventFunction(MPEventArgs args)
    {
        if (args.Type == MPETypes.UPDATE_FIRSTPAY_SLOT)
        {
            UpdateItem();
        }
    }

    /// <summary>
    /// Widgets are rewritten only for a new, non-null entry. When the slot has no entry all four
    /// widgets are hidden, so a shorter list blanks the trailing cells.
    /// </summary>
    void UpdateItem()
    {
        EveryDayItem item = observedItem;

        if (mItem != item && item != null)
        {
            mItem = item;

            ItemBase itemBase = (item != null) ? item.item : null;

            if (icon != null)
            {
                if (itemBase == null || itemBase.iconAtlas == null)
                {
                    icon.enabled = false;
                }
                else
                {
                    icon.atlas = itemBase.iconAtlas;
                    icon.spriteName = itemBase.iconName;
                    icon.enabled = true;
                    icon.MakePixelPerfect();
                }
            }
            // Items with uid 777777 put the count before the name in this label and hide the count
            // label. Other items show just the name, and the count label appears only when the
            // count is above 1.
            if (label != null)
            {
                if (itemBase.uid != 777777)
                {
                    label.text = itemBase.name;
                }
                else
                {
                    label.text = mItem.num.ToString() + itemBase.name;
                }
                 label.enabled = true;
            }

            if (CountLabel != null)
            {
                if (mItem.num > 1 && itemBase.uid != 777777)
                {
                    CountLabel.text = mItem.num.ToString();
                    CountLabel.enabled = true;
                }
                else
                {
                    CountLabel.enabled = false;
                }
            }

            if (background != null)
            {
                // The background takes the item's icon colour and is hidden when there is no item.
                background.color = (itemBase != null) ? itemBase.iconColor : Color.white;
                if (itemBase != null)
                {
                    background.enabled = true;
                }
                else
                {
                    background.enabled = false;
                }
            }
        }

        if (observedItem == null)
        {
            if (icon != null) icon.enabled = false;
            if (label != null) label.enabled = false;
            if (CountLabel != null) CountLabel.enabled = false;
            if (background != null) background.enabled = false;
        }
    }
}
