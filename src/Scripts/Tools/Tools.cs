/*
 * Static helpers that map item quality, class id and difficulty to colors, icon names and NGUI
 * color tags. It also holds quality coefficient tables and a helper that tints a named particle
 * child.
 */
using UnityEngine;

static class Tools
{
	/// <summary>
	/// 颜色强度，根据不同品质刷基础属性，使用百分比修正
	/// </summary>
	public static readonly float[] COST_EPART_MODULUS = { 0, 2, 1, 1.5f, 1, 1.2f, 1, 0, 0, 1 ,1};

	/// <summary>
	/// 颜色强度影响属性，根据不同品质刷基础属性，使用百分比修正
	/// </summary>
	public static readonly int[] COST_QUALITY_MODULUS = { 1, 2, 4, 6, 8, 10};

	/// <summary>
	/// HexToColor reads the value as 0xRRGGBBAA; any quality not listed keeps Color.white.
	/// </summary>
	public static Color GetColorByQuality( int quality)
	{
		Color cl = Color.white;
		switch ((EQuality)quality)
		{
			case EQuality.EQ_White:
				cl = NGUIMath.HexToColor(0xffffff00);
				break;
			case EQuality.EQ_Blue:
				cl = NGUIMath.HexToColor(0x3966A6ff);
				break;
			case EQuality.EQ_Yellow:
				cl = NGUIMath.HexToColor(0xebcd59ff);
				break;
			case EQuality.EQ_Violet:
				cl = NGUIMath.HexToColor(0x6E1086ff);
				break;
			case EQuality.EQ_Orange:
				cl = NGUIMath.HexToColor(0xAE663Eff);
				break;
            case EQuality.EQ_Green:
                cl = NGUIMath.HexToColor(0x0AC80Aff);
				break;
		}
		return cl;
	}

	/// <summary>
	/// The tags carry the same RGB values as GetColorByQuality for use inside label text; unknown
	/// qualities get white.
	/// </summary>
	public static string GetColorReturnString( int quality )
	{
		string str = "[ffffff]";
		switch ((EQuality)quality)
		{
			case EQuality.EQ_White:
				str = "[ffffff]";
				break;
			case EQuality.EQ_Blue:
                str = "[3966a6]";
				break;
			case EQuality.EQ_Yellow:
                str = "[ebcd59]";
				break;
			case EQuality.EQ_Violet:
                str = "[6e1086]";
				break;
			case EQuality.EQ_Orange:
                str = "[ae663e]";
				break;
            case EQuality.EQ_Green:
                str = "[0ac80a]";
				break;
		}
		return str;

	}

	public static string GetFriendColorName( string name )
	{
		// Wraps the name in corner brackets in the friend color and ends with [-], which ends that
		// color so the following text returns to the previous color.
		return "[31ddef]【" + name + "】[-]";
	}


	/// <summary>
	/// 通用方法 职业ID通过模板转成图片路径
	/// </summary>
	/// <param name="mStyle"></param>
	/// <returns></returns>
	public static string GetRoleImgNameByStyle(int mStyle)
	{
		// Class ids 1 to 4 map to icon sprite names; any other id gives an empty string.
		switch(mStyle)
		{
			case 1 : return "ladder-warrior-icon";
			case 2 : return "ladder-mage-icon";
			case 3 : return "ladder-ranger-icon";
			case 4 : return "ladder-monk-icon";
			default : return string.Empty;
		}
	}

	/// <summary>
	/// Difficulties 1 to 4 give green, orange, magenta and red tags; anything else gives an empty
	/// string, which means no tint.
	/// </summary>
	public static string GetColorByDifficulty(int mStyle)	
	{
		switch(mStyle)
		{
			case 1 : return "[00FF00]";
			case 2 : return "[FF5A00]";
			case 3 : return "[FF00FF]";
			case 4 : return "[FF0000]";
			default : return string.Empty;
		}
	}
	
	
	/// <summary>
	/// Only direct children are searched, and the loop stops at the first name that starts with
	/// guangq even when that child has no ParticleSystem.
	/// </summary>
	public static void SetGuangqColor(Color cl, GameObject obj)
	{
		int num = obj.transform.childCount;
		for (int i = 0; i < num; ++i)
		{
			Transform trans = obj.transform.GetChild(i);
			if (trans.name.StartsWith("guangq"))
			{
				ParticleSystem ptS = trans.GetComponent<ParticleSystem>();
				if (ptS != null)
				{
					ptS.startColor = cl;
				}
				break;
			}
		}
	}
}
