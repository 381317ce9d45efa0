/*
 * Toggles one draw button between its normal look (white tints, clickable collider) and its
 * big-reward look (grey tints, disabled collider). Every call also rewrites the shared single-draw
 * label on GameUIGaQia, so the last button updated decides that text.
 */
using UnityEngine;

public class GaqiaBtnColor : MonoBehaviour
{
	public UISprite background;

	public UILabel btnname;

	public UILabel price;

	public BoxCollider box_collider;

	public void IsBigReward(bool bValue)
	{
		if (!bValue)
		{
			GameUIGaQia.Instance.lbl_SearchingOne.text = GameConfig.GetString("Gaqia_SearchingOne");
			price.color = Color.white;
			background.color = Color.white;
			btnname.color = Color.white;
			box_collider.enabled = true;
		}
		else
		{
			GameUIGaQia.Instance.lbl_SearchingOne.text = GameConfig.GetString("Gaqia_BIGREWARD");
			price.color = Color.grey;
			background.color = Color.grey;
			btnname.color = Color.grey;
			box_collider.enabled = false;
		}
	}
}
