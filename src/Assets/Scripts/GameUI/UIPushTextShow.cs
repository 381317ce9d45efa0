/*
 * Shows a fading line of text, used here for the scene name once a scene finishes pre-loading,
 * unless a UIFirstBlood message is on screen, which takes priority. showDetail sets the text and
 * color. After showtime seconds, FadeOut tweens the root and label over 1.5 s toward the same
 * color with zero alpha, and then dismiss hides the root.
 */
using UnityEngine;

public class UIPushTextShow : MonoBehaviour
{
    public GameObject UIroot;
    public UILabel lbl_pushtextshow;

    private static UIPushTextShow mInstance;
    private Color m_color = Color.white;

    public static UIPushTextShow Instance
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
        MultiplayManager.Instance.onMPEvent -= HandleMultiplayManagerInstanceonMPEvent;
    }

    void Start()
    {
        UIroot.SetActive(false);
        MultiplayManager.Instance.onMPEvent += HandleMultiplayManagerInstanceonMPEvent;
    }

    void HandleMultiplayManagerInstanceonMPEvent(MPEventArgs args)
    {
       if (args.Type == MPETypes.SCENE_PRE_LOAD_FINISH)
		{
            // With no current scene the handler returns here, which also skips the teaching and
            // FPS steps below.
            if (Hero.MyHero.CurrentScene == null)
                return;

			if (UITeachingMain.instance != null)
			{
                UITeachingMain.instance.StartFlowID4();
			}

            if (GameUISettings.Instance != null)
            {
                GameUISettings.Instance.SetAutoFps(GameUISettings.mAutoFps);
            }
            if (UIFirstBlood.Instance != null && UIFirstBlood.Instance.UIroot.activeSelf)
                return;

			showDetail(Hero.MyHero.CurrentScene.m_DescName, Color.white, 3f);
		}
    }

    public void showDetail(string showtext,Color color ,float showtime)
    {
        lbl_pushtextshow.text = showtext;

        UIroot.SetActive(true);
        lbl_pushtextshow.enabled = true;
       
        lbl_pushtextshow.color = color;
        m_color = color;
        // The fade target keeps the display color but with alpha 0.
        m_color.a = 0f;

        Invoke("FadeOut", showtime);
    }

    public void FadeOut()
    {
        TweenColor.Begin(UIroot.gameObject, 1.5f, m_color).method = UITweener.Method.EaseOut;
        TweenColor.Begin(lbl_pushtextshow.gameObject, 1.5f, m_color).method = UITweener.Method.EaseOut;
        Invoke("dismiss", 1.5f);
    }

    public void dismiss()
    {
        UIroot.SetActive(false);
    }
}
