/*
 * Shows a paged score ladder. UILotteryScore copies rows, page numbers and the player's own score
 * from LotteryScoreMsgHandler into a fixed set of UILotteryLadderItem rows. On enable, the panel
 * first redraws from whatever the handler already holds, then requests the current page. The
 * previous and next buttons only send a request, so the display changes only when RefreshShow runs
 * again.
 */
using UnityEngine;

public class UILotteryLadderItem : MonoBehaviour
{
    public UILabel m_Ladder;
    public UILabel m_RoleName;
    public UISprite m_Type;
    public UILabel m_Level;
    public UILabel m_Score;

    public void Clear()
    {
        m_Ladder.text = string.Empty;
        m_RoleName.text = string.Empty;
        m_Type.gameObject.SetActive(false);
        m_Level.text = string.Empty;
        m_Score.text = string.Empty;
    }

    public void SetData(LotteryScoreLadderData dData)
    {
        // Ranks are stored zero-based and shown one-based, so rank 0 displays as "1".
        m_Ladder.text = (dData.m_Ladder + 1).ToString();
        m_RoleName.text = dData.m_RoleName;
        m_Type.gameObject.SetActive(true);
        string roleImg = Tools.GetRoleImgNameByStyle(dData.m_RoleType);
        m_Type.spriteName = roleImg;
        m_Level.text = dData.m_RoleLevel.ToString();
        m_Score.text = dData.m_Score.ToString();
    }
}

public class UILotteryScore : MonoBehaviour
{
    public UILabel m_ShowPage;
    public UILabel m_MyScore;
    public GameObject m_BtnPre;
    public GameObject m_BtnNext;

    public UILotteryLadderItem[] m_LadderItems;
    private int m_CurPage = 0;
    private int m_MaxPage = 1;


    //单例模式
    private static UILotteryScore mInstance = null;
    public static UILotteryScore Instance
    {
        get
        {
            return mInstance;
        }
    }

    void Awake()
    {
        mInstance = this;
    }

    void OnEnable()
    {
        RefreshShow();

        LotteryScoreMsgHandler.Instance.RequestPageList(m_CurPage);
    }

    #region 释放掉
    //再见  
    void OnDestroy()
    {
        mInstance = null;
    }
    #endregion

    public void RefreshShow()
    {
        for (int i = 0; i < m_LadderItems.Length; i++)
        {
            // Rows beyond the handler's list are blanked: with 10 rows and 4 entries, rows 4 to 9
            // are cleared.
            if (i >= LotteryScoreMsgHandler.Instance.m_LadderDatas.Count)
            {
                m_LadderItems[i].Clear();
            }
            else
            {
                m_LadderItems[i].SetData(LotteryScoreMsgHandler.Instance.m_LadderDatas[i]);
            }
        }
        // The page index is overwritten from the handler, so any page stepped locally by the
        // buttons is replaced by the page the data belongs to.
        m_CurPage = LotteryScoreMsgHandler.Instance.m_CurPage;
        // Clamped to at least 1 so an empty ladder shows "1 / 1" and next cannot advance.
        m_MaxPage = System.Math.Max(LotteryScoreMsgHandler.Instance.m_MaxPage, 1);
        m_ShowPage.text = string.Format("{0} / {1}", m_CurPage + 1, m_MaxPage);
        // A negative rank means the player is unranked, and "-" is shown instead.
        if (LotteryScoreMsgHandler.Instance.m_MyLadder >= 0)
        {
            m_MyScore.text = string.Format(GameConfig.GetString("TXT_LOTTERYSCORE_SELF"), LotteryScoreMsgHandler.Instance.m_MyScore, LotteryScoreMsgHandler.Instance.m_MyLadder + 1);
        }
        else
        {
            m_MyScore.text = string.Format(GameConfig.GetString("TXT_LOTTERYSCORE_SELF"), LotteryScoreMsgHandler.Instance.m_MyScore, "-");
        }
    }

    public void OnBtnPreOrNext(bool bPre)
    {
        if (bPre)
        {
            if (m_CurPage > 0)
            {
                // The page changes before any reply arrives, so repeated clicks keep stepping and
                // requesting.
                --m_CurPage;
                LotteryScoreMsgHandler.Instance.RequestPageList(m_CurPage);
            }
        }
        else
        {
            // With m_MaxPage 3, next works only from pages 0 and 1.
            if (m_CurPage < m_MaxPage - 1)
            {
                ++m_CurPage;
                LotteryScoreMsgHandler.Instance.RequestPageList(m_CurPage);
            }
        }
    }
}
