/*
 * Shows a minutes-and-seconds countdown. SetCountDown stores the total seconds and the start time
 * and shows the root object, and Update then recomputes the remaining time each frame and writes
 * it to the label. A zero or negative value hides the root and stops the label updates.
 */
using UnityEngine;

/// <summary>
/// 倒计时显示 
/// </summary>
public class UICountDown : MonoBehaviour
{
    private static UICountDown mInstance;

    public GameObject UIRoot;
    public UILabel m_ShowText;
    private int m_CountDownSecond;
    private float m_ShowTime;

    public static UICountDown Instance
    {
        get
        {
            return mInstance;
        }
    }
	// Use this for initialization
	void Start () 
	{
        UIRoot.SetActive( false );	
	}

    void Awake()
    {
        mInstance = this;
    }

    void OnDestroy()
    {
        mInstance = null;
    }
	
	// Update is called once per frame
	void Update () 
	{
        if (m_CountDownSecond > 0)
        {
            // Example: 125 seconds set and 10.7 seconds elapsed give 115, which is shown as 1 and
            // 55.
            int nTimeLeft = m_CountDownSecond - (int)(Time.time - m_ShowTime);
            int nMin = nTimeLeft / 60;
            int nSec = nTimeLeft % 60;
            m_ShowText.text = string.Format(GameConfig.GetString("FORMAT_COUNTDOWN"), nMin, nSec);
        }
	}

    public void SetCountDown( int nSecond )
    {
        if( nSecond > 0 )
        {
            UIRoot.SetActive( true );
            m_CountDownSecond = nSecond;
            m_ShowTime = Time.time;
        }
        else
        {
            m_CountDownSecond = nSecond;
            UIRoot.SetActive( false );
        }
    }
}
