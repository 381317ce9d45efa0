using UnityEngine;

/// <summary>
/// Paged table of guild events. FillGridView_Event asks GuildlMsgHandler for a page, and
/// ShowGridView(int) then rebuilds the rows from the handler's GuildEventInTab and m_nMaxEventPage:
/// it hides old rows, updates the pager, fills and shows up to five rows, and re-hides row line
/// backgrounds.
/// </summary>
public class Form_EventDataTable : DataGridPagingBase
{
	public GameObject closeForm;

	private const int GVMaxRow = 5;

	private int maxPage = 1;

	public override void FillGridView_Event(int mCurrentPage)
	{
		GuildlMsgHandler.Instance.RequestGuild_Event_List(mCurrentPage);
	}

	public override void SendCmdShowGVDataRow(int mCurrentPage)
	{
	}

	public override void SendCmdUpdateGridViewTotalPage()
	{
	}

	public override void CleanOldRows()
	{
		if (dataGridView.Count > 0)
		{
			foreach (Transform item in dataGridView)
			{
				DataRowGuildEvent component = item.GetComponent<DataRowGuildEvent>();
				component.gameObject.SetActive(false);
			}
		}
	}

	public void ShowGridView(int currentPage)
	{
		FormCommon.Instance.Hide();
		CleanOldRows();
		maxPage = GuildlMsgHandler.Instance.m_nMaxEventPage;
		UpdateGridViewTotalPage();
		if (GuildlMsgHandler.Instance.GuildEventInTab.Count > 0)
		{
			for (int i = 0; i < GuildlMsgHandler.Instance.GuildEventInTab.Count; i++)
			{
				// Only the first five events are shown, and dataGridView must hold a row for each
				// index used.
				if (i < 5)
				{
					Transform transform = dataGridView[i];
					if (transform != null)
					{
						DataRowGuildEvent component = transform.GetComponent<DataRowGuildEvent>();
						component.SetValue(GuildlMsgHandler.Instance.GuildEventInTab[i]);
						transform.gameObject.SetActive(true);
					}
				}
			}
		}
		CleanSelectedStyle();
	}

	public override void ShowGridView(MessageEventInfo info)
	{
	}

	private void UpdateGridViewTotalPage()
	{
		if (dataGridViewPaging != null)
		{
			dataGridViewPaging.maxPage = maxPage;
			dataGridViewPaging.ShowCurrentPage();
		}
	}

	public override void UpdateGridViewTotalPage(MessageEventInfo info)
	{
		if (dataGridViewPaging != null)
		{
			dataGridViewPaging.maxPage = maxPage;
			dataGridViewPaging.ShowCurrentPage();
		}
	}

	public bool IsOdd(int n)
	{
		// For negative n, n % 2 is -1, so negative odd numbers count as not odd.
		return (n % 2 != 1) ? false : true;
	}

	public override void CleanSelectedStyle()
	{
		if (dataGridView.Count > 0)
		{
			int num = 0;
			// num is 1 for the first row, so the second, fourth and other even rows get their
			// rowLineBg child hidden; odd rows are left as they are.
			foreach (Transform item in dataGridView)
			{
				num++;
				Transform transform = item.FindChild("rowLineBg");
				bool flag = IsOdd(num);
				if (!flag)
				{
					transform.gameObject.SetActive(false);
				}
			}
		}
	}

	private void On_Close(GameObject go)
	{
		if (closeForm != null)
		{
			closeForm.SetActive(false);
		}
	}
}
