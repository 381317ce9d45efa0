using UnityEngine;

/// <summary>
/// 宝箱上提供的方法
/// </summary>
public class TreasureMonster : MonoBehaviour 
{

}
