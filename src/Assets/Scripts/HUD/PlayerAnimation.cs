/*
 * Plays a character's animation states on a legacy Animation component, where each AnimationSet
 * ties a state number to a clip, loop flag, layer, speed and timed callbacks. Callers request a
 * state through SetAniState; Update sees that it differs from the current state, looks up the
 * matching set and cross-fades to its clip. LateUpdate then measures scaled elapsed time since the
 * switch, sends keyframe methods as their times are crossed and, for non-looping clips, sends the
 * end method once. Stop freezes state switching until the next SetAniState call.
 */
using UnityEngine;
using System;

//动画状态   动画文件

[System.Serializable]
public class AniKeyStr
{
    //动画关键帧方法
    public float m_fKeyTime;
    /// <summary>
    /// Method name sent by SendMessage to scriptWithMethodWhenEnd's GameObject once the scaled
    /// playback time reaches m_fKeyTime.
    /// </summary>
    public string m_MethodToDo;
}

[System.Serializable]
public class AnimationSet
{

    public AnimationClip AniClip;
    /// <summary>
    /// State number that Update matches against the requested state; the first set with a matching
    /// number wins.
    /// </summary>
    public int nState = 0;
    public bool bLoop;
    /// <summary>
    /// Sent once when a non-looping clip's scaled time reaches its length; an empty string
    /// suppresses it.
    /// </summary>
    public string methodWhenEnd;

    public int nAniLayer = 1;

    public float normalspeed = 1;

    /// <summary>
    /// Zero means unset, and GetLastAniWalkSpeedFactor then reports 1.
    /// </summary>
    public float m_WalkSpeedFactor = 0;

    public AniKeyStr[] m_KeyFrame;
}
/// <summary>
/// 播放角色动画
/// </summary>

public class PlayerAnimation : MonoBehaviour
{
    public Animation m_animation;
    int m_curState = -1;
    public int m_newState
    {
        get;
            set;
    }
    public MonoBehaviour scriptWithMethodWhenEnd;

    public AnimationSet[] AniSets;

    private AnimationSet m_lastAniSet = null;
    private float m_fPreAniTime = 0f;

    int fori = 0;
    public void Start()
    {
        m_animation.wrapMode = WrapMode.Loop;

        if (AniSets.Length <= 0)
        {
            return;
        }

        for (int i = 0; i < AniSets.Length; i++)
        {
            if (AniSets[i].AniClip == null)
            {
                continue;
            }
            if (m_animation[AniSets[i].AniClip.name] == null)
            {
                continue;
            }
            if (AniSets[i].bLoop)
            {
                m_animation[AniSets[i].AniClip.name].wrapMode = WrapMode.Loop;
            }
            else
            {
                m_animation[AniSets[i].AniClip.name].wrapMode = WrapMode.Once;
            }
            m_animation[AniSets[i].AniClip.name].layer = AniSets[i].nAniLayer;
            m_animation[AniSets[i].AniClip.name].speed = AniSets[i].normalspeed;
        }
        m_animation.SyncLayer(1);

        m_BeginTime = Time.time;
        // Start needs at least one AniSets entry with a clip; the first entry becomes the initial
        // state.
        m_animation.CrossFade(AniSets[0].AniClip.name);
        m_lastAniSet = AniSets[0];
        m_curState = AniSets[0].nState;
        m_newState = m_curState;
    }

    public void OnEnable()
    {
        // -1 lies below any key time of zero or more, so keyframes at time 0 still fire after
        // re-enabling.
        m_fPreAniTime = -1;
        m_lastAniSet = AniSets[0];
        m_AniPlaying = true;
        m_newState = 0;
    }

    void Awake()
    {
    }

    private bool m_bStop = false;

    public void LateUpdate()
    {
        if (m_lastAniSet != null)
        {

            // Example: normalspeed 2, speed rate 1.5 and 1 second since the switch give m_tt = 3.
            m_tt = (Time.time - m_BeginTime) * m_lastAniSet.normalspeed * m_newSpeedRate;
            for (fori = 0; fori < m_lastAniSet.m_KeyFrame.Length; fori++)
            {
                // A keyframe fires only in the frame where time crosses it (previous time < key
                // time <= current time), so each key fires once per play.
                if (m_fPreAniTime < m_lastAniSet.m_KeyFrame[fori].m_fKeyTime && m_tt >= m_lastAniSet.m_KeyFrame[fori].m_fKeyTime && scriptWithMethodWhenEnd)
                {
                    scriptWithMethodWhenEnd.gameObject.SendMessage(m_lastAniSet.m_KeyFrame[fori].m_MethodToDo, SendMessageOptions.RequireReceiver);                    
                }
            }
            if (!m_lastAniSet.bLoop)
            {
                // m_AniPlaying makes the end method go out only once per play.
                if (m_AniPlaying && m_tt >= m_lastAniSet.AniClip.length)
                {
                    if (scriptWithMethodWhenEnd && m_lastAniSet.methodWhenEnd != string.Empty)
                    {
                        scriptWithMethodWhenEnd.gameObject.SendMessage(m_lastAniSet.methodWhenEnd, SendMessageOptions.RequireReceiver);
                    }

                    m_AniPlaying = false;
                }
            }

            m_fPreAniTime = m_tt;
        }
    }

    public float GetCurentAniTimeLength()
    {
        if (m_lastAniSet != null)
        {
            // Ignores the speed rate from SetAniState; a 2 s clip at normalspeed 2 gives 1 s.
            return m_lastAniSet.AniClip.length / m_lastAniSet.normalspeed;
        }
        else
        {
            return 0;
        }
    }
    private float m_BeginTime = 0;
    private float m_tt = 0;
    private bool m_AniPlaying = false;
    public void Update()
    {
        if (m_bStop)
        {
            return;
        }
        if (m_newState != m_curState)
        {
            bool bLegalState = false;
            int i;
            for (i = 0; i < AniSets.Length; i++)
            {
                if (AniSets[i].nState == m_newState)
                {
                    bLegalState = true;
                    break;
                }
            }
            if (bLegalState)
            {
                m_BeginTime = Time.time;                
                // Going from Run to Idle skips Stop so the cross-fade below blends the running
                // clip into idle; other switches cut playback first.
                if (m_curState == (int)ActionState.Run && m_newState == (int)ActionState.Idle)
                {
                }
                else
                {
                    m_animation.Stop();

                }
                m_lastAniSet = AniSets[i];
                m_curState = m_newState;
                // Reset to -1 so LateUpdate can fire keyframes at time 0 of the new clip.
                m_fPreAniTime = -1;
                m_animation[AniSets[i].AniClip.name].speed = AniSets[i].normalspeed * m_newSpeedRate;
                m_AniPlaying = true;
                if (AniSets[i].bLoop)
                {
                    m_animation[AniSets[i].AniClip.name].wrapMode = WrapMode.Loop;
                }
                else
                {
                    // ClampForever holds the last frame after a non-looping clip ends, where Start
                    // had set Once.
                    m_animation[AniSets[i].AniClip.name].wrapMode = WrapMode.ClampForever;
                }
            }
            else
            {
                // An unknown state number is still taken as current so the lookup isn't repeated,
                // but the previous set keeps playing and is cross-faded again.
                m_curState = m_newState;
            }
            m_animation.CrossFade(m_lastAniSet.AniClip.name);
        }
    }

    AnimationSet FindAniSetByState(int ns)
    {
        for (int i = 0; i < AniSets.Length; i++)
        {
            if (AniSets[i].nState == ns)
            {
                return AniSets[i];
            }
        }

        return null;
    }

    float m_newSpeedRate = 1;
    public void SetAniState(int nState, bool bStop = false, bool bResetCurState = false,float speedrate = 1)
    {
        m_bStop = false;
        if (bStop)
        {
            m_animation.Stop();
        }
        if (bResetCurState)
        {
            // Forces Update to replay nState even when it equals the current state.
            m_curState = -1;
        }
        m_newState = nState;
        m_newSpeedRate = speedrate;
    }

    public int GetAniState()
    {
        return m_curState;
    }

    public float GetLastAniWalkSpeedFactor()
    {
        if (m_lastAniSet != null && m_lastAniSet.m_WalkSpeedFactor != 0)
        {
            return m_lastAniSet.m_WalkSpeedFactor;
        }
        else
        {
            return 1.0f;
        }
    }

    public void Stop()
    {
        m_animation.Stop();
        // Blocks Update's state switching until SetAniState clears the flag; LateUpdate keeps
        // running.
        m_bStop = true;
    }
}
