/*
 * Switches NGUI fonts between the language atlases listed in resourceAtlas and resrouceText. Start
 * restores a saved index from PlayerPrefs. Ticking RefreshNow in the inspector applies
 * targetLanguage, swaps the fonts and saves the choice. RefreshFont loads the atlas and font for
 * curLanguageIndex from Resources and points every UIFont at that atlas. For the font named
 * Sys_Font with sprite sysfont, it also sets the replacement font, then unloads unused assets.
 */
using UnityEngine;

[ExecuteInEditMode]
public class LocalizationManager : MonoBehaviour 
{
	public bool RefreshNow = false;
	public int  targetLanguage;

	//索引定义
	public const int Lan_CHN	= 0;
	public const int Lan_JP		= 1;
	public static int	curLanguageIndex	=  0;
	//这两个资源条目的索引必须 与上面对应
	public static string[]	resourceAtlas	= { "Font_Atlas", "Font_Atlas_JP" };
	public static string[]  resrouceText	= { "Sys_Font_CHN", "Sys_Font_JP" };

	// Use this for initialization
	void Start () 
	{
		//save first
		if( PlayerPrefs.HasKey("SAV_LANG" )  )
		{
			// The saved value is used directly as an array index, so it must be 0 or 1 for
			// RefreshFont to load anything.
			curLanguageIndex = PlayerPrefs.GetInt("SAV_LANG");
			RefreshFont();
		}
	}


	void Update()
	{
		if( RefreshNow )
		{
			// targetLanguage indexes both arrays, so any value other than 0 or 1 throws in
			// RefreshFont.
			curLanguageIndex = targetLanguage;
			RefreshNow = false;
			//refresh
			RefreshFont();
			//save
			PlayerPrefs.SetInt("SAV_LANG" , curLanguageIndex );
			PlayerPrefs.Save();
		}
	}

	public void RefreshFont()
	{
		//all ui font
		Object[] allFontObj = Resources.FindObjectsOfTypeAll( typeof(UIFont) );
		UIAtlas curSelectAtlas = Resources.Load( resourceAtlas[curLanguageIndex] , typeof(UIAtlas) ) as UIAtlas;
		UIFont curSelectFont = Resources.Load( resrouceText[curLanguageIndex] , typeof(UIFont) ) as UIFont;
		// If either resource is missing, fonts are left unchanged and the language index is still
		// saved.
		if( curSelectAtlas == null || curSelectFont == null )
		{
			Debug.Log( "please check Sys Font files are at the resource folder" );
			return;
		}
		for (int i = 0; i < allFontObj.Length; ++i) 
		{
			UIFont font = (UIFont)allFontObj[i];
			if( font.spriteName == "sysfont" )
			{
				if( font.name == "Sys_Font" )
				{
					font.replacement = curSelectFont;
					font.atlas = curSelectAtlas;
				}
			}
			else
			{
				font.atlas = curSelectAtlas;
			}

		}

		curSelectFont = null;

		Resources.UnloadUnusedAssets();
	}

}
