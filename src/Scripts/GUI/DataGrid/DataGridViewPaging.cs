/*
 * Paging bar for a data grid. It keeps the current and maximum page and shows them as
 * "current/max" on a label. It toggles the previous and next buttons to match. After each page
 * change it sends FillGridView_Event with the new page number to pagingDataGO, so that object can
 * refill its rows.
 */
using UnityEngine;

public class DataGridViewPaging : MonoBehaviour
{
    public Transform btnPre;
    public Transform btnNext;
    public UILabel txtCurrentPage;

    [HideInInspector]
    public int currentPage = 1;
    [HideInInspector]
    public int maxPage = 5;

    //外界的基础信息层Go
    public Transform pagingDataGO;

    void Start()
    {
        ShowCurrentPage();
    }

    void OnEnable()
    {
    }


    #region 分页按钮的显示与隐藏
    void Hide_BtnPre()
    {
        if (btnPre != null)
        {
            btnPre.gameObject.SetActive(false);
        }
    }
    void Show_BtnPre()
    {
        if (btnPre != null)
        {
            btnPre.gameObject.SetActive(true);
        }
    }

    void Hide_BtnNext()
    {
        if (btnNext != null)
        {
            btnNext.gameObject.SetActive(false);
        }
    }
    void Show_BtnNext()
    {
        if (btnNext != null)
        {
            btnNext.gameObject.SetActive(true);
        }
    }
    #endregion


    /// <summary>
    /// The checks run in order, so the last one wins. On page 1 previous is hidden, at or past
    /// maxPage next is hidden, and with maxPage of 1 or less both are hidden. For example, page 3
    /// of 5 shows both buttons.
    /// </summary>
    void BtnEffect()
    {
        if (currentPage == 1)
        {
            Hide_BtnPre();
        }
        else
        {
            Show_BtnPre();
        }

        if ((currentPage) >= maxPage)
        {
            Hide_BtnNext();
        }
        else
        {
            Show_BtnNext();
        }

        if (maxPage <= 1)
        {
            Hide_BtnPre();
            Hide_BtnNext();
        }
    }

    public void ShowCurrentPage()
    {
        if (txtCurrentPage != null)
        {
            // A maxPage of zero or less shows "0/0" instead of something like "1/0".
            if (maxPage > 0)
            {
                txtCurrentPage.text = string.Empty + currentPage + "/" + maxPage;
            }
            else
            {
                txtCurrentPage.text = "0/0";
            }
        }
        BtnEffect();
    }


    void NextPage_Click(GameObject go)
    {
        currentPage++;
        // Clamped, so pressing next on page 5 of 5 stays on 5, and the grid is still told to
        // refill.
        if (currentPage >= maxPage)
        {
            currentPage = maxPage;
        }
        UpdatePagingUIEffect();
        SendMessageForGridView();
    }

    void PrePage_Click(GameObject go)
    {
        currentPage--;
        // Clamped the same way at the bottom, so previous on page 1 stays on 1.
        if (currentPage <= 1)
        {
            currentPage = 1;
        }
        UpdatePagingUIEffect();
        SendMessageForGridView();
    }

    void SendMessageForGridView()
    {
        if (pagingDataGO != null)
        {
            // DontRequireReceiver means no error is raised when no component on pagingDataGO
            // handles the message.
            pagingDataGO.SendMessage("FillGridView_Event", currentPage, SendMessageOptions.DontRequireReceiver);
        }
    }

    /// <summary>
    /// Public Interface
    /// </summary>
    public void UpdatePagingUIEffect()
    {
        BtnEffect();
        ShowCurrentPage();
    }
}
