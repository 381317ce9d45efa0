using UnityEngine;

/// <summary>
/// One row of the guild event table: SetValue fills its labels from a GuildEventInfo and enables
/// its collider, while ClearValue blanks the labels and disables the collider so the empty row gets
/// no hits.
/// </summary>
public class DataRowGuildEvent : MonoBehaviour
{
	public UILabel PlayerRoleID_Txt;

	public UILabel EventID_Txt;

	public UILabel InsertTime;

	public Transform selectedBG;

	public BoxCollider boxCollider;

	[HideInInspector]
	public int ID;

	public void On_SelectedRow(GameObject go)
	{
	}

	public void SetValue(GuildEventInfo info)
	{
		ID = info.ID;
		if (boxCollider != null)
		{
			boxCollider.enabled = true;
		}
		if (PlayerRoleID_Txt != null)
		{
			PlayerRoleID_Txt.text = info.Name;
		}
		if (EventID_Txt != null)
		{
			// The text key is "ID_Guild_EnumEvent_" plus the event ID; event 3's text is then
			// formatted with the display text for its post parameter.
			string @string = GameConfig.GetString(GetStringsKey(info.EventID));
			if (info.EventID == Enum_GuildEvent.ID_Guild_EnumEvent_3)
			{
				@string = string.Format(@string, FormCommonDatas.Instance.GetDisplayText_Post(info.EventParameter.ToString()));
			}
			EventID_Txt.text = @string;
		}
		if (InsertTime != null)
		{
			// Drops the last three characters, so a 19-character time string shows its first 16;
			// strings of three characters or fewer show unchanged.
			if (info.InsertTimeString.Length > 3)
			{
				InsertTime.text = info.InsertTimeString.Substring(0, info.InsertTimeString.Length - 3);
			}
			else
			{
				InsertTime.text = info.InsertTimeString;
			}
		}
	}

	public string GetStringsKey(int eventID)
	{
		string result = string.Format("ID_Guild_EnumEvent_{0}", eventID);
		return result;
	}

	public void ClearValue()
	{
		if (boxCollider != null)
		{
			boxCollider.enabled = false;
		}
		if (PlayerRoleID_Txt != null)
		{
			PlayerRoleID_Txt.text = string.Empty;
		}
		if (EventID_Txt != null)
		{
			EventID_Txt.text = string.Empty;
		}
		if (InsertTime != null)
		{
			InsertTime.text = string.Empty;
		}
	}
}
