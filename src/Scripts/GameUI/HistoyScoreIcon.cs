/*
 * Shows one entry of GameUIGaQia.HistoryIcons, picked by IconNum: slot 1 takes the first entry and
 * any other slot takes the second. With one entry only slot 1 is filled, and with zero or more
 * than two entries every slot is hidden. SetDate looks the item up by ID and writes a formatted
 * line with the name in green and the item name in its quality colour.
 */
using UnityEngine;

public class HistoyScoreIcon : MonoBehaviour
{
	public UISprite quality;

	public UISprite Icon;

	public UILabel Num;

	public UILabel Explain;

	public UISprite background;

	public int IconNum = 1;

	private void Start()
	{
		RefreshIcon();
	}

	public void RefreshIcon()
	{
		if (GameUIGaQia.Instance.HistoryIcons.Count == 1)
		{
			if (IconNum == 1)
			{
				SetDate(GameUIGaQia.Instance.HistoryIcons[0].Key, GameUIGaQia.Instance.HistoryIcons[0].Value);
			}
			else
			{
				Inisialize();
			}
		}
		else if (GameUIGaQia.Instance.HistoryIcons.Count == 2)
		{
			if (IconNum == 1)
			{
				SetDate(GameUIGaQia.Instance.HistoryIcons[0].Key, GameUIGaQia.Instance.HistoryIcons[0].Value);
			}
			else
			{
				SetDate(GameUIGaQia.Instance.HistoryIcons[1].Key, GameUIGaQia.Instance.HistoryIcons[1].Value);
			}
		}
		else
		{
			Inisialize();
		}
	}

	public void SetDate(string name, int UID, int itemnum = 1)
	{
		ItemBase itemBase = GameConfig.Instance.ItemDatabase.FindItemByID(UID);
		// An unknown item, or one without an icon atlas, hides the slot instead of drawing a blank
		// icon.
		if (itemBase == null || itemBase.iconAtlas == null)
		{
			Inisialize();
		}
		else
		{
			string text = string.Format(GameConfig.GetString("Gaqia_BigGaqia"), "[0ac80a]" + name + "[-]", Tools.GetColorReturnString(itemBase.quality) + itemBase.name);
			Explain.text = text;
			quality.color = Tools.GetColorByQuality(itemBase.quality);
			Icon.atlas = itemBase.iconAtlas;
			Icon.spriteName = itemBase.iconName;
			Icon.MakePixelPerfect();
			Icon.enabled = true;
			quality.enabled = true;
			Explain.enabled = true;
			background.enabled = true;
		}
	}

	public void Inisialize()
	{
		quality.enabled = false;
		Icon.enabled = false;
		Num.enabled = false;
		Explain.enabled = false;
	}
}
