/*
 * Row in the melee room list, holding a room ID used when visiting.
 */
using UnityEngine;

public class MeleeRoomsItem : MonoBehaviour
{
	public UILabel m_ShowText;
	/// <summary>
	/// Filled in by MeleeRoomsGrid.RefreshGrid for each row.
	/// </summary>
	public int m_RoomID
    {
		get;
		set;
	}

	public void OnBtnViste()
    {
		GameUIMelee.Instance.OnBtnViste(m_RoomID);
	}
}
