/*
 * Shows a short stack of fading notices whenever a task advances to a new phase. Labels from
 * m_showLabels are recycled through m_showList. PushNewInfo takes the last label, writes the text,
 * makes it opaque and tweens it to transparent over 4 seconds, then moves it to the front.
 * ResetPosition stacks the labels 27 units apart by list position, so the newest sits at 0 and
 * older ones move up.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameUITaskPushText : MonoBehaviour {

    private static GameUITaskPushText mInstance;

    public GameObject m_uiRoot;
    public UILabel[] m_showLabels;

    private List<UILabel> m_showList = new List<UILabel>();

    public static GameUITaskPushText Instance
    {
        get { return mInstance; }
    }

    void Awake()
    {
        mInstance = this;
    }
    void OnDestroy()
    {
        MultiplayManager.Instance.onMPEvent -= OnMPEventHandler;
        CancelInvoke("InitDelay");
    }

    void Start()
    {
        MultiplayManager.Instance.onMPEvent += OnMPEventHandler;

        m_showList.Clear();
        foreach (var label in m_showLabels)
        {
            label.text = string.Empty;
            m_showList.Add(label);
        }

        ResetPosition();
    }

    void OnMPEventHandler(MPEventArgs args)
    {
        switch (args.Type)
        {
            case MPETypes.NEW_TASK_PHASE:
                {
                    // The event's UID is the task key. The text reads as the task name followed by
                    // current/total phase, for example "name 2/5".
                    int index = (int)args.UID;
                    if (Hero.MyHero.m_TaskList.ContainsKey(index))
                    {
                        string strPhaseTitle = string.Empty;
                        strPhaseTitle += Hero.MyHero.m_TaskList[index].TaskData.strTaskName;
                        strPhaseTitle += (" " + Hero.MyHero.m_TaskList[index].nCurrentPhase + "/" + Hero.MyHero.m_TaskList[index].TaskData.nTaskPhase);
                        PushNewInfo(strPhaseTitle);
                    }
                }
                break;
        }
    }

    void ResetPosition()
    {
        for (int i = 0; i < m_showList.Count; i++)
        {
            m_showList[i].transform.localPosition = new Vector3(0, 27 * i, 0);
        }

    }
    void PushNewInfo(string strContent)
    {
        // At least one label is required. With three labels, the oldest one is reused for each new
        // message and jumps from the top slot to y = 0.
        UILabel lblToShow = m_showList[m_showList.Count - 1];
        m_showList.Remove(lblToShow);
        lblToShow.text = strContent;

        Color c = lblToShow.color;
        c.a = 1f;
        lblToShow.color = c;
        c.a = 0f;
        TweenColor tc = TweenColor.Begin(lblToShow.gameObject, 4f, c);
        tc.method = UITweener.Method.EaseOut;

        m_showList.Insert(0, lblToShow);

        ResetPosition();

    }

}
