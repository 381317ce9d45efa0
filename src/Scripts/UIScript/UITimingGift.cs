/*
 * Sets the gift button's label from the hero's festival state each time the panel is enabled. An
 * nFestivalData value of 1 shows the already-claimed text. Otherwise, a local hour outside the
 * range from the start hour up to, but not including, the end hour shows the disabled text, and
 * any hour inside it shows the claim text. Example: with start 12 and end 14, 13 shows the claim
 * text and 14 shows the disabled text.
 */
using UnityEngine; 
using System;
public class UITimingGift : MonoBehaviour {
	public UIButton m_BtnGet;
	public UILabel btn_label;
	static UITimingGift mInstance = null;
	public static UITimingGift Instance
	{
		get { return mInstance; }
	}
	
	
	void Awake()
	{
		mInstance = this;
	}
	
	void OnEnable()
	{
		RefreshShow();
	}
	
	void OnDestroy()
	{
		mInstance = null;
	}

	public void RefreshShow()
	{
		if(Hero.MyHero.nFestivalData == 1)
		{
			btn_label.text = GameConfig.GetString("FESTIVAL_REWARD_GOT");
		}
		else if(System.DateTime.Now.Hour < Hero.MyHero.nFestivalStartHour 
		        || System.DateTime.Now.Hour >=Hero.MyHero.nFestivalEndHour)
		{
			btn_label.text  = GameConfig.GetString("FESTIVAL_REWARD_DISABLE");
		}
		else
		{
			btn_label.text  = GameConfig.GetString("GETREWARDBOXBUTTON");
		}
	}
}
