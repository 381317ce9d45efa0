/*
 * Moves the camera each LateUpdate according to its mode. In follow mode it eases toward the
 * hero's position plus m_Offset, clamped by m_Limit when one is set. In fade mode it moves
 * FadeAlpha toward black or clear over m_FadeTime seconds and does not follow meanwhile. When the
 * fade ends, it restores the mode that was active before the fade and sends the stored message to
 * the receiver. SetType switches mode directly, and ResetPosToFollow jumps to the follow position
 * without easing.
 */
using UnityEngine;

// 主相机: 跟随主角(受 CameraLimit 限制), 淡入淡出结束时通知调用者
public class CameraController : MonoBehaviour
{
    public Vector3 m_Offset = new Vector3(0, 12, -10);
    public float m_FollowLerp = 5.0f;
    public float m_FadeTime = 0.5f;
    public CameraLimit m_Limit;

    CameraCtrlType m_Type = CameraCtrlType.Camera_Follow;
    /// <summary>
    /// The mode LateUpdate goes back to when a fade completes.
    /// </summary>
    CameraCtrlType m_TypeBeforeFade = CameraCtrlType.Camera_Follow;
    float m_FadeAlpha = 0.0f;       // 0 透明, 1 全黑
    bool m_bFadeIn = false;
    GameObject m_FadeReceiver = null;
    string m_FadeMethod = null;

    public float FadeAlpha
    {
        get { return m_FadeAlpha; }
    }

    public void SetType(CameraCtrlType type)
    {
        m_Type = type;
    }

    // bFadeIn 为真时变黑, 否则变亮; 结束时对 receiver 调用 method
    public void SetFade(bool bFadeIn, GameObject receiver, string method)
    {
        // The earlier mode is saved only on entering a fade, so a second SetFade during a fade
        // does not record Camera_Fade as the mode to return to.
        if (m_Type != CameraCtrlType.Camera_Fade)
        {
            m_TypeBeforeFade = m_Type;
        }
        m_Type = CameraCtrlType.Camera_Fade;
        m_bFadeIn = bFadeIn;
        m_FadeReceiver = receiver;
        m_FadeMethod = method;
    }

    Transform GetFollow()
    {
        GameObject hero = Hero.MyHero.heroObj;
        return hero != null ? hero.transform : null;
    }

    Vector3 FollowPos(Transform follow)
    {
        Vector3 pos = follow.position + m_Offset;
        if (m_Limit != null)
        {
            pos = m_Limit.Clamp(pos);
        }
        return pos;
    }

    public void ResetPosToFollow()
    {
        Transform follow = GetFollow();
        if (follow != null)
        {
            transform.position = FollowPos(follow);
        }
    }

    void LateUpdate()
    {
        if (m_Type == CameraCtrlType.Camera_Fade)
        {
            // Share of a full fade per frame: deltaTime 0.02 with m_FadeTime 0.5 adds 0.04, about
            // 25 frames. A zero or negative time finishes in one frame.
            float step = m_FadeTime > 0 ? Time.deltaTime / m_FadeTime : 1.0f;
            m_FadeAlpha = Mathf.Clamp01(m_FadeAlpha + (m_bFadeIn ? step : -step));
            if ((m_bFadeIn && m_FadeAlpha >= 1.0f) || (!m_bFadeIn && m_FadeAlpha <= 0.0f))
            {
                // The mode is restored and the receiver cleared before SendMessage, so a callback
                // that starts a new fade keeps its receiver and records the right mode.
                m_Type = m_TypeBeforeFade;
                GameObject receiver = m_FadeReceiver;
                m_FadeReceiver = null;
                if (receiver != null && !string.IsNullOrEmpty(m_FadeMethod))
                {
                    receiver.SendMessage(m_FadeMethod, null, SendMessageOptions.DontRequireReceiver);
                }
            }
            return;
        }

        if (m_Type == CameraCtrlType.Camera_Follow)
        {
            Transform follow = GetFollow();
            if (follow != null)
            {
                // Frame-rate-scaled easing: with m_FollowLerp 5 and deltaTime 0.02 the camera
                // covers 10% of the remaining gap. Above 0.2 seconds per frame the clamp snaps it
                // straight there.
                transform.position = Vector3.Lerp(transform.position, FollowPos(follow), Mathf.Clamp01(m_FollowLerp * Time.deltaTime));
            }
        }
    }
}
