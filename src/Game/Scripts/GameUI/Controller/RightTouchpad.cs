/*
 * Shows a right-side touch button whose texture switches to a pressed image when a finger touches
 * down inside its screen rectangle, and counts taps within a 0.03 s window. The role type given to
 * setRoleType picks which texture pair Start loads from Resources, and OnDestroy unloads them.
 */
using UnityEngine;

[RequireComponent(typeof(GUITexture))]
public class RightTouchpad : MonoBehaviour
{

    private int lastFingerId = -1;
    private const float tapTimeDelta = 0.03f;

    Texture Up;
    Texture Down;

    Rect defaultRect;
    GUITexture gui;
    float tapTimeWindow;
    Rect touchZone;

    public int tapCount { get; private set; }

    /// <summary>
    /// Types 1 to 4 give index 0 to 3, and any other value gives 0. Start reads the index, so only
    /// calls made before Start change which textures load.
    /// </summary>
    public void setRoleType(int nType)
    {
        m_index_t = 0;
        if (Up != null && Down != null)
            return;

        if (nType < 1 || nType > 4)
            m_index_t = 0;
        else
            m_index_t = nType - 1; 
    }

    public void ResetJoystick()
    {
        lastFingerId = -1;
        gui.texture = Up;
    }

    // Use this for initialization
    public void Start()
    {
        gui = GetComponent<GUITexture>();

        float ratio = Screen.height / 720.0f;

        // Index 2 loads btnRole3 and btnRole3_s.
        Up = Resources.Load(string.Format("btnRole{0}", m_index_t+1)) as Texture;
        Down = Resources.Load(string.Format("btnRole{0}_s", m_index_t + 1)) as Texture;

        gui.texture = Up;

        defaultRect = gui.pixelInset;
        defaultRect.width = ratio * gui.pixelInset.width;
        defaultRect.height = ratio * gui.pixelInset.height;

        // The authored x acts as a right margin: width 100 at ratio 1.5 with x 20 on a 1920 wide
        // screen gives 1920 - 170 = 1750.
        float offset_x = defaultRect.width + gui.pixelInset.x;

        defaultRect.x = Screen.width - offset_x;

        gui.pixelInset = defaultRect;

        // The touch zone is fixed here and is not recomputed afterwards.
        touchZone = gui.pixelInset;
    }

    void OnDestroy()
    {
        if (Up != null)
            Resources.UnloadAsset(Up);
        if (Down != null)
            Resources.UnloadAsset(Down);


        Debug.Log("Release TouchPad...........");
    }


    int m_touchCount;
    int m_i;
    int m_index_t;
    Touch m_touch;
    bool m_flag;
    public void Update()
    {
        if (PlayerInput.IsATET)
        {
            if (gui && gui.enabled)
                gui.enabled = false;
        }
        else
        {
            if (gui && !gui.enabled)
                gui.enabled = true;
        }
        m_touchCount = Input.touchCount;
        if (tapTimeWindow > 0)
            tapTimeWindow -= Time.deltaTime;
        else
            tapCount = 0;

        if (m_touchCount == 0)
            ResetJoystick();
        else
        {
            for (m_i = 0; m_i < m_touchCount; m_i++)
            {
                m_touch = Input.GetTouch(m_i);
                m_flag = false;
                if (touchZone.Contains(m_touch.position)&& !PlayerInput.IsATET)
                    m_flag = true;
                if (!m_flag)
                    continue;
                if ((lastFingerId == -1) || (lastFingerId != m_touch.fingerId))
                {
                    lastFingerId = m_touch.fingerId;
                    gui.texture = Down;
                    lastFingerId = m_touch.fingerId;
                    // A new press inside the window adds a tap and restarts the window.
                    if (tapTimeWindow > 0)
                    {
                        tapCount++;
                        tapTimeWindow = tapTimeDelta;
                    }
                    else
                    {
                        tapCount = 1;
                        tapTimeWindow = tapTimeDelta;
                    }
                }

                if (lastFingerId != m_touch.fingerId)
                    continue;
                if (m_touch.tapCount > tapCount)
                    tapCount = m_touch.tapCount;
                if ((m_touch.phase == TouchPhase.Ended) || (m_touch.phase == TouchPhase.Canceled))
                    ResetJoystick();
            }
        }

        // If no tap is counted this frame, the button returns to the up texture.
        if (tapCount == 0)
            ResetJoystick();
    }
}
