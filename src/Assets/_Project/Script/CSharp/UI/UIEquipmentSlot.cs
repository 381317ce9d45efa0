using UnityEngine;

// The equipment panel's slot: shows what the hero wears in its part, and equips an item dropped on
// the panel (UIDressArea) through the panel's InvEquipment.
public class UIEquipmentSlot : UIItemSlot
{
    public InvEquipment equipment;
    public EQUIP_PART slot = EQUIP_PART.EPART_NONE;

    private static UIEquipmentSlot mInstance = null;
    public static UIEquipmentSlot Instance
    {
        get { return mInstance; }
    }

    void Awake()
    {
        mInstance = this;
    }

    void OnDestroy()
    {
        if (mInstance == this)
        {
            mInstance = null;
        }
    }

    // Wears the item held by the cursor in the given part (EPART_NONE: the item's own part);
    // what was worn there goes back to the backpack.
    public static void EquipmentDrop(ref InvEquipment equipment, EQUIP_PART part)
    {
        InvGameItem item = s_cursorItem.draggedItem;
        if (item == null)
        {
            return;
        }
        if (part == EQUIP_PART.EPART_NONE)
        {
            part = item.baseItem.slot;
        }
        s_cursorItem.CleanItem();

        InvGameItem pickItem = Hero.MyHero.HeroBackpack.PickupBackpackItemByUID(item.ItemUID);
        InvGameItem returnItem = equipment.Replace(part, pickItem != null ? pickItem : item);
        if (returnItem != null)
        {
            Hero.MyHero.PickupDropItem(returnItem, true);
        }
        Hero.MyHero.BoardCastItemChanged();
        Hero.MyHero.BoardCastEquipmentChanged();
    }

    public override void OnTooltip(bool show)
    {
        GameUIEquipProperty.Instance.showitem(show ? mItem : null);
    }

    public override bool IsCanDrop()
    {
        return false;
    }

    public override int GetSlotType()
    {
        return (int)E_SLOT_TYPE.EST_EQUIPMENT;
    }

    protected override InvGameItem observedItem
    {
        get
        {
            if (slot == EQUIP_PART.EPART_NONE || Hero.MyHero.myRoleData == null)
            {
                return null;
            }
            return Hero.MyHero.myRoleData.Equipments[(int)slot - 1];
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
