/*
 * Drives an on-screen joystick from touches. A touch landing on m_background claims the stick, and
 * its offset from the thumb center becomes position, clamped to the unit circle. tapCount counts
 * taps that fall within a 0.3 s window. Start scales both textures by screen height; Update then
 * reads touches and redraws the thumb each frame. A touch ending, no touches, or a public-zone UI
 * hit resets the stick to zero.
 */
using UnityEngine;

[RequireComponent(typeof(GUITexture))]
public class Joystick : MonoBehaviour
{
    private int lastFingerId = -1;
    private const float tapTimeDelta = 0.3f;    

    // X/Y Output position of joystick
    // Note that finger on center of joystick will 
    // mean '0' is on X/Y axis for hysteresis
    [HideInInspector]
    public Vector2 position;

    Rect defaultRect;
    GUITexture gui;

    public GUITexture m_background;

    Vector2 guiCenter;
    Vector2 guiTouchOffset;
    float tapTimeWindow;
    Rect touchZone;

    /// <summary>
    /// Returns number of taps since last finger lift
    /// </summary>
    public int tapCount { get; private set; }

    public void ResetJoystick()
    {
        lastFingerId = -1;
        position = Vector2.zero;
        m_flag = false;
    }

    // Use this for initialization
    public void Start()
    {
        gui = GetComponent<GUITexture>();

       // Insets are authored for a 720 pixel high screen; at height 1080 the ratio is 1.5 and a
       // 100 pixel thumb becomes 150.
       float ratio = Screen.height / 720.0f;
       
       defaultRect = gui.pixelInset;
       defaultRect.x = ratio * gui.pixelInset.x;
       defaultRect.y = ratio * gui.pixelInset.y;
       defaultRect.width = ratio * gui.pixelInset.width;
       defaultRect.height = ratio * gui.pixelInset.height;
       gui.pixelInset = defaultRect;

       m_background.pixelInset = new Rect(ratio * m_background.pixelInset.x, ratio * m_background.pixelInset.y,
           ratio*m_background.pixelInset.width, ratio * m_background.pixelInset.height);

        // The offset is the scaled thumb size, and guiCenter is the thumb origin plus that size;
        // both feed position and drawing.
        guiTouchOffset.x = defaultRect.width;
        guiTouchOffset.y = defaultRect.height;

		// Cache this as it is used a lot in calculation

        guiCenter.x = defaultRect.x + guiTouchOffset.x;
        guiCenter.y = defaultRect.y + guiTouchOffset.y;

        m_bUIOpened = false;
    }
    /// <summary>
    /// True while a public-zone UI hit blocks input, so the reset runs only once when the block
    /// begins.
    /// </summary>
    bool m_bUIOpened = false;
    int m_touchCount;
    int m_i;
    Touch m_touch;
    bool m_flag;
    float m_magnitude;
    Rect rect_t;
    public void Update()
    {
        if (PlayerInput.IsATET)
        {
            if (gui && gui.enabled)
            {
                gui.enabled = false;
            }
            if (m_background && m_background.enabled)
            {
                m_background.enabled = false;
            }
        }
        else
        {
            if (gui && !gui.enabled)
            {
                gui.enabled = true;
            }
            if (m_background && !m_background.enabled)
            {
                m_background.enabled = true;
            }
        }

        // 如果在公共场景, 当UI弹出时, 禁用摇杆
        if (MultiplayManager.Instance.IsPubZone && UICamera.lastHit.collider != null)
        {
            if (!m_bUIOpened)
            {
                ResetJoystick();
                ResetIconPosition();
                m_bUIOpened = true;
            }
            return;
        }
        m_bUIOpened = false;
        m_touchCount = Input.touchCount;
		// A tap window left over from an earlier touch counts down; once it runs out, tapCount
		// returns to 0.
		if (tapTimeWindow > 0)
        {
            tapTimeWindow -= Time.deltaTime;
        }
        else
        {
            tapCount = 0;
        }
        if (m_touchCount == 0)
        {
            ResetJoystick();
        }
        else
        {
            for (m_i = 0; m_i < m_touchCount; m_i++)
            {
                m_touch = Input.GetTouch(m_i);
                m_flag = false;
                if (m_background.HitTest(m_touch.position)&& !PlayerInput.IsATET)
                    m_flag = true; 
                if (m_flag)
                {
                    // Any touch on the background from a different finger takes over the stick.
                    if (lastFingerId == -1 || lastFingerId != m_touch.fingerId)  
                    {
                        lastFingerId = m_touch.fingerId;
 
                        if (tapTimeWindow > 0)
                        {
                            tapCount++;
                        }
                        else
                        {
                            tapCount = 1;
                            tapTimeWindow = tapTimeDelta;

                        }
                    }                    
                }
                
                if (lastFingerId == m_touch.fingerId)
                {
                    // Override the tap count with what the iPhone SDK reports if it is greater
					// This is a workaround, since the iPhone SDK does not currently track taps
					// for multiple touches

                    if (m_touch.tapCount > tapCount) 
                    {
                       tapCount = m_touch.tapCount;
                    }
                    // Normalized offset: with guiCenter.x 200 and width 100, a touch at x 150
                    // gives 0 and one at 250 gives 1.
                    position.x = (m_touch.position.x - guiCenter.x + (guiTouchOffset.x / 2)) / guiTouchOffset.x;
                    position.y = (m_touch.position.y - guiCenter.y + (guiTouchOffset.x / 2)) / guiTouchOffset.y;
                    if (m_touch.phase == TouchPhase.Ended || m_touch.phase == TouchPhase.Canceled)
                    {
                        ResetJoystick();
                    }
                }

            }
        }

       // Runs every frame even with no touch, redrawing the thumb at the reset position.
       ResetIconPosition();

    }

    private void ResetIconPosition()
    {
        // Normalize
        m_magnitude = position.magnitude;
        // Clamp to the unit circle: (3, 4) has length 5 and becomes (0.6, 0.8); shorter vectors
        // stay as they are.
        if (m_magnitude > 1)
        {
            position = position / m_magnitude;
        }
        // Update thumb location
        rect_t = gui.pixelInset;
        // Position 0 puts the thumb at guiCenter minus its size, which is the scaled starting
        // inset; each 1 moves it one thumb size.
        rect_t.x = (position.x - 1) * guiTouchOffset.x + guiCenter.x;
        gui.pixelInset = rect_t;
        rect_t = gui.pixelInset;
        rect_t.y = (position.y - 1) * guiTouchOffset.y + guiCenter.y;
        gui.pixelInset = rect_t;
    }
}
