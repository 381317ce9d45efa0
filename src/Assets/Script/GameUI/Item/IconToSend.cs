/*
 * Draws one item icon with its quality background and stack count. setdate resets all three
 * through Initialize, then shows the count only for stackable items with more than one; e.g. a
 * stack of 1 shows no number.
 */
using UnityEngine;

public class IconToSend : MonoBehaviour 
{

	public UISprite icon;
	public UISprite backcolor;
	public UILabel Num;
	public void setdate(InvGameItem item)
	{
		Initialize ();
		icon.atlas = item.baseItem.iconAtlas;
		icon.spriteName = item.baseItem.iconName;
		icon.MakePixelPerfect();
		icon.enabled = true;
		
		backcolor.color = (item != null) ? item.ItemColor : Color.white;
		if (item != null) {
			backcolor.enabled = true;
		}
		else
		{
			backcolor.enabled = false;
		}
		if ( item.IsStackable() && item.CountOfStack>1 ) 
		{
			Num.text = item.CountOfStack.ToString ();
		}
		else
		{
			Num.text = string.Empty;
		}
	}
	void Initialize()
	{
		icon.enabled  = false;
		backcolor.enabled = false;
		Num.text = string.Empty;
	}
	
}
