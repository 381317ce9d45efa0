/*
 * Renders one guild skill row in a list and tracks which row is selected. SetValue fills the
 * labels from a GuildSkillInfo, turns on the done background, the icon and the collider, copies
 * the ID and currency figures into public fields, and picks one of three cost icons. ClearValue
 * blanks the text and hides the icon, the background and the collider, leaving an empty slot.
 * On_SelectedRow clears the selection style through CodeDB.Instance.baseInfoTabSkill, lights this
 * row's background and stores the row as that tab's currentRow, which is the state the rows share.
 */
using UnityEngine;

public class DataRowSkill : MonoBehaviour
{
	public UILabel Name;

	public UILabel Effect;

	public UILabel NeedGuildLevel;

	public UILabel NeedReputationLevel;

	public UILabel PreSkill;

	public UILabel CurrentCompleted;

	/// <summary>
	/// ID and the three currency fields below are copied from the info in SetValue and are not
	/// reset by ClearValue, so an emptied row keeps the values of the last skill it showed.
	/// </summary>
	[HideInInspector]
	public int ID;

	[HideInInspector]
	public int CurrentCompletedInt;

	[HideInInspector]
	public int Currency;

	[HideInInspector]
	public int CurrencyValue;

	[HideInInspector]
	public int IsCompleted;

	public GameObject skillGold;

	public GameObject skillVipGold;

	public GameObject skillProps;

	public Transform selectedBG;

	public BoxCollider boxCollider;

	public GameObject skillIcon;

	public GameObject doneBg;

	/// <summary>
	/// Maps the currency code to a cost icon: 1 shows skillGold, 2 shows skillProps and 3 shows
	/// skillVipGold, and each hides the other two. Any other code leaves all three as they were.
	/// The three objects are used without null checks, so each must be assigned.
	/// </summary>
	private void SetSkillNeedImg(int type)
	{
		if (type == 1)
		{
			this.skillGold.SetActive(true);
			this.skillVipGold.SetActive(false);
			this.skillProps.SetActive(false);
		}
		if (type == 2)
		{
			this.skillGold.SetActive(false);
			this.skillVipGold.SetActive(false);
			this.skillProps.SetActive(true);
		}
		if (type == 3)
		{
			this.skillGold.SetActive(false);
			this.skillVipGold.SetActive(true);
			this.skillProps.SetActive(false);
		}
	}

	public void On_SelectedRow(GameObject go)
	{
		if (this.selectedBG != null)
		{
			// Runs before this row's background is turned on, so whatever the tab clears cannot
			// switch off the highlight that is set next.
			CodeDB.Instance.baseInfoTabSkill.CleanSelectedStyle();
			this.selectedBG.gameObject.SetActive(true);
		}
		// Set even when selectedBG is missing, so a row without a highlight can still become the
		// current one.
		CodeDB.Instance.baseInfoTabSkill.currentRow = this;
	}

	public void SetValue(GuildSkillInfo info)
	{
		// Reactivates the row object. ClearValue does not deactivate it, so this matters only for
		// rows hidden by other code.
		base.transform.gameObject.SetActive(true);
		this.ID = info.ID;
		this.IsCompleted = info.IsCompleted;
		if (this.boxCollider != null)
		{
			this.boxCollider.enabled = true;
		}
		this.Show_doneBg();
		this.Show_skillIcon();
		if (this.Name != null)
		{
			string @string = GameConfig.GetString("LBL_MAX");
			string @string2 = GameConfig.GetString("TIP_LEV");
			// For a Name of Fire and a SkillLevelMax of 5 this gives Fire[ + the LBL_MAX text +
			// the TIP_LEV text + 5]. The two localized strings are joined with no space between
			// them.
			string text = info.Name + "[" + @string + @string2 + info.SkillLevelMax + "]";
			this.Name.text = text;
		}
		if (this.Effect != null)
		{
			this.Effect.text = info.Effect;
		}
		if (this.NeedGuildLevel != null)
		{
			this.NeedGuildLevel.text = string.Empty + info.NeedGuildLevel;
		}
		if (this.NeedReputationLevel != null)
		{
			this.NeedReputationLevel.text = string.Empty + info.NeedReputationLevel;
		}
		if (this.PreSkill != null)
		{
			this.PreSkill.text = string.Empty + info.PreSkillName;
		}
		if (this.CurrentCompleted != null)
		{
			// Shows progress as completed over required, so 3 and 10 give 3/10.
			this.CurrentCompleted.text = string.Concat(new object[]
			{
				string.Empty,
				info.CurrentCompleted,
				"/",
				info.CurrencyValue
			});
		}
		// Kept as ints alongside the label text, so other code holding this row, for example
		// through currentRow, can read the numbers without parsing labels.
		this.CurrentCompletedInt = info.CurrentCompleted;
		this.CurrencyValue = info.CurrencyValue;
		this.Currency = info.Currency;
		this.SetSkillNeedImg(info.Currency);
	}

	/// <summary>
	/// Leaves the object active and leaves ID, Currency and the other copied fields unchanged.
	/// Disabling the collider keeps the empty slot from receiving clicks.
	/// </summary>
	public void ClearValue()
	{
		if (this.boxCollider != null)
		{
			this.boxCollider.enabled = false;
		}
		this.Hide_doneBg();
		this.Hide_skillIcon();
		if (this.Name != null)
		{
			this.Name.text = string.Empty;
		}
		if (this.Effect != null)
		{
			this.Effect.text = string.Empty;
		}
		if (this.NeedGuildLevel != null)
		{
			this.NeedGuildLevel.text = string.Empty;
		}
		if (this.NeedReputationLevel != null)
		{
			this.NeedReputationLevel.text = string.Empty;
		}
		if (this.PreSkill != null)
		{
			this.PreSkill.text = string.Empty;
		}
		if (this.CurrentCompleted != null)
		{
			this.CurrentCompleted.text = string.Empty;
		}
	}

	public void Show_skillIcon()
	{
		if (this.skillIcon != null)
		{
			this.skillIcon.SetActive(true);
		}
	}

	public void Show_doneBg()
	{
		if (this.doneBg != null)
		{
			this.doneBg.SetActive(true);
		}
	}

	public void Hide_skillIcon()
	{
		if (this.skillIcon != null)
		{
			this.skillIcon.SetActive(false);
		}
	}

	public void Hide_doneBg()
	{
		if (this.doneBg != null)
		{
			this.doneBg.SetActive(false);
		}
	}
}
