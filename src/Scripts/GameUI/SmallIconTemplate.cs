/*
 * Fills one preview slot from the current tier's small list in GaqiasmallDB, using IconNum as the
 * position, and refreshes on each enable. An IconNum of 0 or below hides the slot. The item is
 * also wrapped as kItem, and clicking the slot opens GameUIGaQia's detail form with it.
 */
using UnityEngine;

public class SmallIconTemplate : MonoBehaviour
{
	public UISprite quality;

	public UISprite Icon;

	public UILabel Num;

	public int IconNum;

	public InvGameItem kItem { get; set; }

	private void OnEnable()
	{
		SetDate();
	}

	public void SetDate()
	{
		if (IconNum > 0)
		{
			SetIcon(IconNum);
		}
		else
		{
			quality.enabled = false;
			Icon.enabled = false;
			Num.enabled = false;
		}
	}

	private void SetIcon(int index)
	{
		quality.enabled = false;
		GaqiaSmallManagerBase gaqiaSmallManagerBase = new GaqiaSmallManagerBase();
		if (GameUIGaQia.Instance.ChooseType == GameUIGaQia.Gaqia_Choose.Copper)
		{
			// IconNum is 1-based, so slot 1 reads list element 0.
			gaqiaSmallManagerBase = GameConfig.Instance.GaqiasmallDB.GetCopperList()[index - 1];
		}
		else if (GameUIGaQia.Instance.ChooseType == GameUIGaQia.Gaqia_Choose.Silver)
		{
			gaqiaSmallManagerBase = GameConfig.Instance.GaqiasmallDB.GetSilverList()[index - 1];
		}
		else if (GameUIGaQia.Instance.ChooseType == GameUIGaQia.Gaqia_Choose.Gold)
		{
			gaqiaSmallManagerBase = GameConfig.Instance.GaqiasmallDB.GetGoldList()[index - 1];
		}
		if (gaqiaSmallManagerBase != null)
		{
			ItemBase itemBase = GameConfig.Instance.ItemDatabase.FindItemByID(gaqiaSmallManagerBase.UID);
			kItem = InvGameItem.createNewItem(itemBase.uid, 0, false);
			Icon.atlas = itemBase.iconAtlas;
			// Without an atlas, the quality sprite stays hidden and the icon and count keep their
			// previous state.
			if (Icon.atlas != null)
			{
				Icon.spriteName = itemBase.iconName;
				Icon.MakePixelPerfect();
				quality.color = Tools.GetColorByQuality(itemBase.quality);
				Num.text = string.Empty;
				quality.enabled = true;
				Icon.enabled = true;
				Num.enabled = true;
			}
		}
	}

	private void OnClick()
	{
		if (kItem != null)
		{
			GameUIGaQia.Instance.Show_FormDetailInfo();
			GameUIGaQia.Instance.boUIEquipProperty.ShowItemDetails(kItem, true);
		}
	}
}
