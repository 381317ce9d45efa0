/*
 * Shows one cell of the current result page from GameUIGaQia.Result_Item and refreshes whenever
 * the object is enabled. With no results every cell blanks. With a single result, only the cell
 * whose IconNum is 2 shows it, so it appears in the middle.
 */
using UnityEngine;

public class ResultIcon : MonoBehaviour
{
	public UISprite quality;

	public UISprite Icon;

	public UILabel Num;

	public UISprite background;

	public int IconNum;

	private void OnEnable()
	{
		SetDate();
	}

	public void SetDate()
	{
		if (GameUIGaQia.Instance.Result_Item.Count == 0)
		{
			Initialize();
		}
		else if (GameUIGaQia.Instance.Result_Item.Count == 1)
		{
			if (IconNum == 2)
			{
				IconSet(0, 0);
			}
			else
			{
				Initialize();
			}
		}
		else
		{
			IconSet(GameUIGaQia.Instance.CurResultPage, IconNum);
		}
	}

	private void IconSet(int curpage, int num)
	{
		// The list index is page * 5 + IconNum; for example, page 1 with IconNum 3 gives index 8.
		// An index past the end leaves the cell unchanged.
		int num2 = curpage * 5 + num;
		if (GameUIGaQia.Instance.Result_Item.Count > num2)
		{
			ItemBase itemBase = GameConfig.Instance.ItemDatabase.FindItemByID(GameUIGaQia.Instance.Result_Item[num2].Key);
			InvGameItem invGameItem = new InvGameItem(InvGameItem.GetItemUID(), itemBase);
			quality.color = ((invGameItem != null) ? invGameItem.ItemColor : Color.white);
			if (invGameItem != null)
			{
				quality.enabled = true;
			}
			else
			{
				quality.enabled = false;
			}
			// The quality tint is applied before this check, so an item without an atlas still
			// ends with the cell blanked by Initialize.
			if (itemBase == null || itemBase.iconAtlas == null)
			{
				Initialize();
			}
			else
			{
				Icon.atlas = invGameItem.baseItem.iconAtlas;
				Icon.spriteName = invGameItem.baseItem.iconName;
				Icon.enabled = true;
				background.enabled = true;
				Icon.MakePixelPerfect();
			}
			Num.text = GameUIGaQia.Instance.Result_Item[num2].Value.ToString();
		}
	}

	private void Initialize()
	{
		quality.enabled = false;
		Icon.enabled = false;
		background.enabled = false;
		Num.text = string.Empty;
	}
}
