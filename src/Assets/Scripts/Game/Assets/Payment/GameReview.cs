using System;
using UnityEngine;

/// <summary>
/// Lazily created singleton that asks the player for a store review and keeps, in PlayerPrefs,
/// whether they agreed. ShowMsg opens a message box whose callback, CallSDKReview, handles the
/// answer.
/// </summary>
public class GameReview
{
	private static GameReview _instance;

	public DateTime lastDateTime = DateTime.MinValue;

	public static GameReview instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = new GameReview();
			}
			return _instance;
		}
	}

	public void ShowMsg()
	{
		string @string = GameConfig.GetString("GAME_REVIEW_CONTENT");
		string string2 = GameConfig.GetString("GAME_REVIEW_NOW_REVIEW");
		string string3 = GameConfig.GetString("GAME_REVIEW_LATER_REVIEW");
		GameUIMessageBox.DoMessageBox(@string, string2, string3, CallSDKReview, false);
	}

	public bool isOpenFromServer
	{
		get
		{
			// True only when the hero's IsFiveStar value is 1.
			return Hero.MyHero.IsFiveStar == 1;
		}
	}

	public bool isReview
	{
		get
		{
			return PlayerPrefs.GetInt("~isReview") == 1;
		}
		set
		{
			PlayerPrefs.SetInt("~isReview", (!value) ? 0 : 1);
		}
	}

	private bool CallSDKReview(bool b)
	{
		// On acceptance it marks the review done, cancels the main menu, resets lastDateTime and
		// opens a store page on Android or iPhone only. Returns true for either answer.
		if (b)
		{
			isReview = true;
			GameUIMainMenu.Instance.Cancel();
			lastDateTime = DateTime.MinValue;
			if (Application.platform == RuntimePlatform.Android)
			{
				Application.OpenURL("https://play.google.com/store/apps/details?id=YOUR_ANDROID_PACKAGE_ID");
			}
			else if (Application.platform == RuntimePlatform.IPhonePlayer)
			{
				Application.OpenURL("https://itunes.apple.com/us/app/phantom-breakers/idYOUR_APP_STORE_ID?l=zh&ls=1&mt=8");
			}
		}
		return true;
	}
}
