/*
 * Holds serializable settings for one monster spawn entry; RebornPoint returns the assigned
 * Transform's world position, or the origin when no Transform is set.
 */
using UnityEngine;

/// <summary>
/// Lets Unity save and edit these fields when the class is embedded in a serialized object.
/// </summary>
[System.Serializable]
public class RebornPointData
{
    public int m_MonsterID;

    public Transform m_RebornPosTrans;
    public int m_AssetID;
    public int m_MonsterLevel;
    public int m_BornRate = 1000;
    public int m_DropID;
    public bool m_EndBoss;
    public int m_MonsterType;
    public Vector3 RebornPoint
    {
        get
        {
            if (m_RebornPosTrans != null)
            {
                return m_RebornPosTrans.transform.position;
            }
            else
            {
                return new Vector3(0, 0, 0);
            }
        }
    }
}
