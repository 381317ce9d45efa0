/*
 * Runs a dialog where the player enters an amount to contribute toward a guild skill. SetValue
 * must come first: it stores the skill ID, shows the name and progress, sets the currency type
 * through ShowLabel and picks the currency sprite. On_OK_Click reads the typed amount and checks
 * it against the hero's balance for that currency type. On success it sends
 * RequestGuild_Contribute_Skill with the stored ID and amount, then hides the form. On any failure
 * a message box is shown and the form stays open.
 */
using System;
using UnityEngine;

public class Form_SkillContribution : MonoBehaviour
{
	public const string ID_Guild_Props = "ID_Guild_Props";

	public const string AU_GOLD = "AU_GOLD";

	public const string AU_VIPGOLD = "AU_VIPGOLD";

	public const string ID_Guild_Skill_Contribution_Lbl = "ID_Guild_Skill_Contribution_Lbl";

	[HideInInspector]
	public int ID;

	[HideInInspector]
	public int GuildID;

	public UILabel Name;

	public UILabel CurrentCompleted;

	public UIInput CurrencyValue;

	public UISprite spriteCurrency;

	private int mCurrencyValue;

	private int Currency;

	public UILabel skillContribution_Lbl;

	/// <summary>
	/// Also records the currency type that On_OK_Click checks against. The localized
	/// ID_Guild_Skill_Contribution_Lbl text is a format string whose placeholder gets the currency
	/// name. Type 1, and every value other than 1 or 2, first format their name with an empty
	/// argument.
	/// </summary>
	private void ShowLabel(int pCurrencyType)
	{
		this.Currency = pCurrencyType;
		if (this.skillContribution_Lbl != null)
		{
			string text = GameConfig.GetString("ID_Guild_Skill_Contribution_Lbl");
			if (pCurrencyType == 1)
			{
				string text2 = string.Format(GameConfig.GetString("AU_GOLD"), string.Empty);
				text = string.Format(text, text2);
			}
			else if (pCurrencyType == 2)
			{
				string @string = GameConfig.GetString("ID_Guild_Props");
				text = string.Format(text, @string);
			}
			else
			{
				string text3 = string.Format(GameConfig.GetString("AU_VIPGOLD"), string.Empty);
				text = string.Format(text, text3);
			}
			this.skillContribution_Lbl.text = text;
		}
	}

	private void On_OK_Click(GameObject go)
	{
		// A failed parse, such as empty or non-numeric text, leaves 0, which falls to the error
		// branch below. Input of " 50 " trims to 50.
		int.TryParse(this.CurrencyValue.text.Trim(), out this.mCurrencyValue);
		if (this.mCurrencyValue > 0)
		{
			if (this.Currency == 1)
			{
				// For example, 50 entered with 30 gold shows the not-enough-money box and returns
				// without sending anything.
				int gold = Hero.MyHero.Gold;
				if (this.mCurrencyValue > gold)
				{
					string text = string.Format(GameConfig.GetString("NOT_ENOUGH_MONEY"), 100);
					GameUIMessageBox.DoMessageOKBox(text, null);
					return;
				}
			}
			else if (this.Currency == 2)
			{
				// Type 2 is checked against the backpack count of that item rather than against a
				// wallet balance.
				int itemAmount = Hero.MyHero.HeroBackpack.GetItemAmount(530001);
				if (this.mCurrencyValue > itemAmount)
				{
					string @string = GameConfig.GetString("ID_Guild_Message_Holy_3");
					GameUIMessageBox.DoMessageOKBox(@string, null);
					return;
				}
			}
			else
			{
				// Any type other than 1 or 2 is treated as vip gold, which matches ShowLabel's
				// fallback.
				int vipGold = Hero.MyHero.VipGold;
				if (this.mCurrencyValue > vipGold)
				{
					GameUIMessageBox.Instance.DoNotEnoughVipGold();
					return;
				}
			}
			// Sent before the form hides. If a check above fails, the method returns early and the
			// form stays open for another try.
			this.SendCmd();
			this.Hide_Form();
		}
		else
		{
			// Reached for zero and negative amounts as well as for unparsable input.
			string text2 = "ID_Guild_Message_Skill_3";
			text2 = GameConfig.GetString(text2);
			GameUIMessageBox.DoMessageOKBox(text2, null);
		}
	}

	private void SendCmd()
	{
		int iD = this.ID;
		GuildlMsgHandler.Instance.RequestGuild_Contribute_Skill(iD, this.mCurrencyValue);
	}

	private void On_Cancel_Click(GameObject go)
	{
		this.Hide_Form();
	}

	private void Hide_Form()
	{
		base.gameObject.SetActive(false);
	}

	public void SetValue(GuildSkillInfo info)
	{
		this.ID = info.ID;
		this.GuildID = info.GuildID;
		if (this.Name != null)
		{
			this.Name.text = info.Name;
		}
		if (this.CurrentCompleted != null)
		{
			this.CurrentCompleted.text = string.Concat(new object[]
			{
				string.Empty,
				info.CurrentCompleted,
				"/",
				info.CurrencyValue
			});
		}
		this.ShowLabel(info.Currency);
		if (this.spriteCurrency != null)
		{
			// The sprite is picked by currency type alone, separately from the label text that
			// ShowLabel sets.
			this.spriteCurrency.spriteName = FormCommonDatas.Instance.GetCurrencySpriteName(info.Currency);
		}
	}
}
