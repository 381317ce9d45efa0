/*
 * Switches the settings panel between its two tabs on click, showing one and hiding the other, and
 * records the chosen tab in a static field that the panel's reset-to-defaults reads.
 */
using UnityEngine;

public class ButtonTitleSettings : MonoBehaviour 
{
	public enum TITLE_STYLE
	{
		FUNSETTING,
		GAMESETTING,
	}

    public static TITLE_STYLE screen = TITLE_STYLE.GAMESETTING;

	public TITLE_STYLE style;
	
	public void OnClick()
	{
		switch (style) 
		{
		case TITLE_STYLE.FUNSETTING: 
            GameUISettings.Instance.SetFunShow(true);
            GameUISettings.Instance.SetGameShow(false);
            screen = TITLE_STYLE.FUNSETTING;
			break;
		case TITLE_STYLE.GAMESETTING: 
            GameUISettings.Instance.SetFunShow(false);
            GameUISettings.Instance.SetGameShow(true);
            screen = TITLE_STYLE.GAMESETTING;
			break;
		}
	}
}
