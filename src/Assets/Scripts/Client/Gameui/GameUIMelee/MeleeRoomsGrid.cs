/*
 * Rebuilds the melee room list from MeleeMsgHandler.Instance.m_RoomHeads. RefreshGrid first adds
 * clones of m_template or removes children until the child count equals the room count. It then
 * writes each room's ID and a summary line into the MeleeRoomsItem at the same index. Finally it
 * asks the UIGrid on this object to lay the rows out again.
 */
using UnityEngine;

public class MeleeRoomsGrid : MonoBehaviour
{
	public GameObject m_template;

	/// <summary>
	/// For example, with 5 children and 3 rooms, delta is 2 and the first two children are
	/// destroyed, leaving 3 rows for rooms 0 to 2.
	/// </summary>
	public void RefreshGrid()
    {
		int delta = 0;
		int dataCount = MeleeMsgHandler.Instance.m_RoomHeads.Count;
		int childCount = transform.childCount;
		if (dataCount > childCount)
        {
			delta = dataCount - childCount;
			if (delta > 0)
            {
				for (int i = 0; i < delta; i++)
                {
					NGUITools.AddChild(gameObject, m_template);
				}
			}
		}
        else if (childCount > dataCount)
        {
			delta = childCount - dataCount;
			if (delta > 0)
            {
				for (int i = 0; i < delta; i++)
                {
					// DestroyImmediate is needed because the loop always takes child 0; with a
					// deferred Destroy, the same child would stay at index 0 for every pass.
					DestroyImmediate(transform.GetChild(0).gameObject);
				}
			}
		}
		for (int i = 0; i < transform.childCount; i++)
        {
			if (i >= MeleeMsgHandler.Instance.m_RoomHeads.Count)
            {
				break;
			}
			GameObject child = transform.GetChild(i).gameObject;
			// A child without MeleeRoomsItem is skipped but still uses up its room index.
			MeleeRoomsItem item = child.GetComponent<MeleeRoomsItem>();
			if (item != null)
            {
				item.m_RoomID = MeleeMsgHandler.Instance.m_RoomHeads[i].m_nRoomId;
				string str = string.Empty;
				// Only styles 0, 1 and 2 get a label; any other value leaves the text prefix
				// empty.
				if (MeleeMsgHandler.Instance.m_RoomHeads[i].m_nGameStyle == 0)
                {
					str = GameConfig.GetString("MELEE_STYLE0");
				}
                else if (MeleeMsgHandler.Instance.m_RoomHeads[i].m_nGameStyle == 1)
                {
					str = GameConfig.GetString("MELEE_STYLE1");
				}
                else if (MeleeMsgHandler.Instance.m_RoomHeads[i].m_nGameStyle == 2)
                {
					str = GameConfig.GetString("MELEE_STYLE2");
				}
				// Names are joined with commas and no trailing comma, so style 1 with names A and
				// B gives the MELEE_STYLE1 text, then "A,B", then the MELEE_ISFIGHTING text.
				for (int j = 0; j < MeleeMsgHandler.Instance.m_RoomHeads[i].m_Names.Count; j++)
                {
					if (j == MeleeMsgHandler.Instance.m_RoomHeads[i].m_Names.Count - 1)
                    {
						str += MeleeMsgHandler.Instance.m_RoomHeads[i].m_Names[j];
					}
                    else
                    {
						str += MeleeMsgHandler.Instance.m_RoomHeads[i].m_Names[j];
						str += ",";
					}
				}
				str += GameConfig.GetString("MELEE_ISFIGHTING");
				item.m_ShowText.text = str;
			}
		}
		// Requires a UIGrid on this same object.
		this.GetComponent<UIGrid>().repositionNow = true;
	}
}
