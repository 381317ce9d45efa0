using UnityEngine;

/// <summary>
/// 雷达配置
/// </summary>
public class RadarConfig : MonoBehaviour 
{
	/// <summary>
	/// 大地图雷达图标尺寸
	/// </summary>
	public int BigRadarMapIconSize = 30;
	
	/// <summary>
	/// 小地图雷达图标尺寸
	/// </summary>
	public int SmallRadarMapIconSize = 30;
}
