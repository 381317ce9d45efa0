/*
 * Shows queued banner messages one at a time. showDetail enqueues into FirstBloodQueue, and
 * CheckShow dequeues the next message only while the static Explort flag is true, hiding any
 * UIPushTextShow text first. Invoke chains FadeIn at 3 s, FadeOut 5 s later and dismiss 3 s after
 * that, so each message lasts about 11 s while Update scrolls the label left. dismiss resets state
 * and calls CheckShow for the next message.
 */
using UnityEngine;

public class UIFirstBlood : MonoBehaviour
{
    public GameObject UIroot;
    public UILabel lbl_pushtextshow;
    public UISprite background;
    public GameObject m_ParticleEffect;

    private static UIFirstBlood mInstance;
    private Color m_color = Color.white;

    /// <summary>
    /// Static gate shared by all instances: false while a message is on screen, and set back to
    /// true only in dismiss.
    /// </summary>
    public static bool Explort = true;

    //===============滚动
    string str_show = string.Empty;
    /// <summary>
    /// Label x position, starting at 200 and reset there by dismiss; with ScrollSpeed 100 it
    /// reaches -100 after 3 s.
    /// </summary>
    private float CC = 200;
    public float ScrollSpeed = 100f;
    /// <summary>
    /// False only between FadeOut and dismiss, the window in which Update fades toward transparent.
    /// </summary>
    private bool isfinished = true;

    public static UIFirstBlood Instance
    {
        get { return mInstance; }
    }

    private void Awake()
    {
        mInstance = this;
    }

    private void OnDestroy()
    {
        mInstance = null;
    }

    void Start()
    {
        dismiss();
    }

    void OnEnable()
    {
        CheckShow();
    }


    public void showDetail(string showtext, float showtime = 3.0f)
    {
        FirstBloodQueue.Instance.AddQueue(showtext);
        CheckShow();
    }

    public void CheckShow()
    {
        if (FirstBloodQueue.Instance.GetCount() > 0 && Explort)
        {
           
            Explort = false;
            if (UIPushTextShow.Instance != null && UIPushTextShow.Instance.UIroot.activeSelf)//上面的文字提示
            {
                UIPushTextShow.Instance.dismiss();
            }

            str_show = FirstBloodQueue.Instance.GetQueue();

            lbl_pushtextshow.text = str_show;

            lbl_pushtextshow.enabled = true;
            background.enabled = true;

            background.transform.localPosition = Vector3.zero;
            lbl_pushtextshow.transform.localPosition = new Vector3(200, 0, 0);

            background.color = Color.white;
            m_color = new Color(Color.white.r, Color.white.g, Color.white.b, 0);
            Invoke("FadeIn", 3);  //初始3秒显示原色

            UIroot.SetActive(true);
            m_ParticleEffect.SetActive(true);
            
        }
    }

    void Update()
    {
        if (!isfinished)
        {
            // Lerp with t = deltaTime closes a fraction of the remaining gap each frame, about one
            // sixtieth at 60 fps, so alpha approaches zero without a fixed end.
            background.color = Color.Lerp(background.color, m_color, Time.deltaTime);
            lbl_pushtextshow.color = Color.Lerp(lbl_pushtextshow.color, m_color, Time.deltaTime);
        }
        if (!string.IsNullOrEmpty(str_show))
        {
            CC -= Time.deltaTime * ScrollSpeed;
            lbl_pushtextshow.transform.localPosition = new Vector3(CC, lbl_pushtextshow.transform.localPosition.y, lbl_pushtextshow.transform.localPosition.z);
        }
    }

    public void FadeIn()
    {
        Invoke("FadeOut", 5);
    }

    public void FadeOut()
    {
        isfinished = false;
        Invoke("dismiss", 3);
    }

    public void dismiss()
    {
        background.color = Color.white;
        lbl_pushtextshow.color = Color.white;
        background.enabled = false;
        lbl_pushtextshow.enabled = false;
        m_ParticleEffect.SetActive(false);
        str_show = string.Empty;

        CC = 200;
        UIroot.SetActive(false);
        Explort = true;
        isfinished = true;

        CheckShow();
    }
}
