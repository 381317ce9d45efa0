/*
 * Drop target on the character. A dragged item that can be worn is equipped through EquipmentDrop
 * with no set part; otherwise, a usable item opens the use prompt and returns to its slot.
 */
using UnityEngine;

public class UIDressArea : MonoBehaviour
{
    public InvEquipment equipment;

	private void OnDrop (GameObject go)
	{
        if (UIItemSlot.s_cursorItem.draggedItem == null) return;

		if (equipment.TestTargetToWear(UIItemSlot.s_cursorItem.draggedItem))
		{
            UIEquipmentSlot.EquipmentDrop(ref equipment, EQUIP_PART.EPART_NONE);
		}
        else if ( UIItemSlot.s_cursorItem.draggedItem.IsUseable() )
        {
            GameUIEquipment.Instance.DoShowUseItem( UIItemSlot.s_cursorItem.draggedItem );
            UIItemSlot.s_cursorItem.ReturnItem();
        }
	}


}
