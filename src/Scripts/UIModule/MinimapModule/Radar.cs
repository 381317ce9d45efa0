using UnityEngine;

// 大地图相机上的雷达标记组件(RadarMap 加到相机上)
public class Radar : MonoBehaviour
{
}
