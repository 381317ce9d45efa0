/*
 * Holds only inspector-set points and timings; it has no behaviour of its own.
 */
using UnityEngine;

// 5009 BOSS 技能的场景配置(场景中名为 BossSkillCfg 的物体)
public class M5009SkillCfg : MonoBehaviour
{
    public Transform m_SkillCenter;
    public float m_FallFireStar = 1.0f;         // 落火开始时间
    public float m_FallFireInterval = 0.5f;     // 落火间隔
    /// <summary>
    /// At 30 frames a second, the default of 30 lasts one second.
    /// </summary>
    public int m_FrameOfFlymoveSky = 30;        // 飞上天的帧数(30帧/秒)
    public Transform[] m_ZRunLine0;
    public Transform[] m_ZRunLine1;
    public int m_LinePosCount = 0;
}
