using UnityEngine;

// The hero's worn equipment as the equipment panel changes it: one slot per EQUIP_PART
// (Hero.MyHero.myRoleData.Equipments[part - 1]).
public class InvEquipment : MonoBehaviour
{
    // Puts item (or nothing) into the slot and returns what was worn there before.
    public InvGameItem Replace(EQUIP_PART slot, InvGameItem item)
    {
        InvGameItem[] equipments = Hero.MyHero.myRoleData.Equipments;
        InvGameItem prev = equipments[(int)slot - 1];
        equipments[(int)slot - 1] = item;
        return prev;
    }

    public bool TestTargetToWear(InvGameItem item)
    {
        return Hero.MyHero.TestTargetToWear(item);
    }
}
