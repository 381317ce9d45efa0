/*
 * Blinks a friend button while GameUIFriend reports a new notification. A repeating UpdateImage
 * call does the blinking. It starts on enable when the flag is set or when the FRIEND_NET_ADD_TIPS
 * event arrives, and it stops on disable, on click, or once the flag is cleared. In equipment mode
 * it swaps between the sprite named by iconname and that name plus '_s'; otherwise it toggles the
 * sprite's visibility.
 */
using UnityEngine;

///<summary>
/// make button image blink only when new friend application for me coming
///</summary>

public class FriendBlinkButton : MonoBehaviour
{
    public UISprite m_img;
    public bool m_AtEquipment = false;
    public string iconname;

    private bool m_isBlink = false;

    void Start()
    {
        MultiplayManager.Instance.onMPEvent += OnMPEventHandler;
    }

    void OnDestroy()
    {
        MultiplayManager.Instance.onMPEvent -= OnMPEventHandler;
    }

    void OnEnable()
    {
        if (GameUIFriend.Instance == null)
        {
            return;
        }

        m_isBlink = GameUIFriend.Instance.m_HasNewNotify;

        // Resets the image to its normal look before any blinking begins.
        if (m_AtEquipment)
        {
            m_img.spriteName = iconname;
            m_img.MakePixelPerfect();
        }
        else
        {
            m_img.enabled = true;
        }

        if (m_isBlink)
        {
            InvokeRepeating("UpdateImage", 0f, 1f);
        }
    }

    void OnDisable()
    {
        CancelInvoke("UpdateImage");
    }

    void OnMPEventHandler(MPEventArgs args)
    {
        switch (args.Type)
        {
            case MPETypes.FRIEND_NET_ADD_TIPS:
                InvokeRepeating("UpdateImage", 1f, 1f);
                break;
        }
    }

    void OnClick()
    {
        if (m_AtEquipment)
        {
            m_img.spriteName = iconname;
            m_img.MakePixelPerfect();
        }
        else
        {
            m_img.enabled = true;
        }
        CancelInvoke("UpdateImage");
        // Clearing the shared flag also makes any other blinking button of this kind stop on its
        // next tick.
        GameUIFriend.Instance.m_HasNewNotify = false;
    }

    void UpdateImage()
    {
        m_isBlink = !m_isBlink;

        if (m_AtEquipment)
        {
            if (m_isBlink)
            {
                m_img.spriteName = iconname + "_s";
            }
            else
            {
                m_img.spriteName = iconname;
            }

            m_img.MakePixelPerfect();
        }
        else
        {
            m_img.enabled = m_isBlink;
        }

        // This is checked after each toggle. Once the flag is false, the image is restored and the
        // repeat cancelled, whatever state the toggle left.
        if (!GameUIFriend.Instance.m_HasNewNotify)
        {
            if (m_AtEquipment)
            {
                m_img.spriteName = iconname;
                m_img.MakePixelPerfect();
            }
            else
            {
                m_img.enabled = true;
            }

            CancelInvoke("UpdateImage");
        }
    }
}
