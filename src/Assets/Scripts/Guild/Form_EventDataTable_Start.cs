using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shows up to three guild events from GuildlMsgHandler.GuildEventInStart in a fixed list of rows.
/// Rows are blanked with ClearValue rather than hidden, so unused rows stay visible but empty.
/// </summary>
public class Form_EventDataTable_Start : MonoBehaviour
{
	private const int GVMaxRow = 3;

	public List<Transform> dataGridView;

	public void CleanOldRows()
	{
		if (dataGridView.Count > 0)
		{
			foreach (Transform item in dataGridView)
			{
				DataRowGuildEvent component = item.GetComponent<DataRowGuildEvent>();
				component.ClearValue();
			}
		}
	}

	public void ShowGridView()
	{
		CleanOldRows();
		if (GuildlMsgHandler.Instance.GuildEventInStart.Count > 0)
		{
			for (int i = 0; i < GuildlMsgHandler.Instance.GuildEventInStart.Count; i++)
			{
				// Events beyond the third are ignored.
				if (i < 3)
				{
					Transform transform = dataGridView[i];
					if (transform != null)
					{
						DataRowGuildEvent component = transform.GetComponent<DataRowGuildEvent>();
						component.SetValue(GuildlMsgHandler.Instance.GuildEventInStart[i]);
					}
				}
			}
		}
	}
}
