/*
 * Drives the paged ladder window. Tabs call SelectTab and the page buttons call NextPage or
 * PrevPage; each one sets the page index, redraws every registered LadderItem row through
 * RefreshData, and then asks the server for the page if any of its five rows has no entry. When a
 * ladder list load arrives while the window is shown, the rows are redrawn from LadderManager.
 * Rows read their entries back through GetByIndex, so the current style and page index are the
 * state shared with LadderItem.
 */
using UnityEngine;
using Global;

public class GameUILadder : MonoBehaviour {
	static GameUILadder mInstance = null;

	public GameObject root = null;
	LADDER_STYLE m_style = LADDER_STYLE.LADDER_LEVEL;
	public UILabel m_lblPage;
	public MainMenuButton m_btnPrev = null;
	public MainMenuButton m_btnNext = null;

	public UILabel m_lblTitle0,m_lblTitle1,m_lblTitle2,m_lblTitle3,m_lblTitle4;	
	
	int m_nCurPageIndex = 0;
	int PageSize = 5;
	int MaxPageCount = 10;
	
	public static GameUILadder Instance
	{
		get { return mInstance; }
	}
	
	void Awake()
	{
		mInstance = this;
	}

	void OnDestroy()
	{
		// Unsubscribe so the manager stops calling into a destroyed window.
		MultiplayManager.Instance.onMPEvent -= OnMPEventHandler;
		mInstance = null;
	}
	
	// Use this for initialization
	void Start () {
        MultiplayManager.Instance.onMPEvent += OnMPEventHandler;
		SetShow(false);
		m_style = LADDER_STYLE.LADDER_LEVEL;
		SetLableTitle (m_style);
	}

    private void OnMPEventHandler(MPEventArgs args)
    {
        if(args.Type == MPETypes.LADDER_LOAD_LIST)
        {
            // Loads that arrive while the window is hidden are ignored, because SetShow redraws
            // when the window opens.
            if (root.activeSelf)
                RefreshData();
        }
    }
	
	public void SetShow(bool bValue)
	{
		if(root.activeSelf != bValue)
		{
			root.SetActive(bValue);
			if(bValue) 
			{
                // Opening clears every row highlight and the cached ladder data, then SelectTab
                // redraws and requests any rows that are missing.
                LadderItem.SetFocusInVisible();
				LadderManager.Instance.ClearData();
				Instance.SelectTab(m_style);
			}
		}
	}
	
	public LADDER_STYLE CurrentStyle
	{
		get{ return m_style;}
	}
	public void SelectTab(LADDER_STYLE style)
	{
        LadderItem.SetFocusInVisible();
		
		// Titles change only when the style changes, but the page always goes back to the first
		// one.
		if(m_style != style)
		{
			SetLableTitle(style);
		}
				
		m_style = style;
		m_nCurPageIndex = 0;
		RefreshData();
		CheckNeedRefresh();
    }

		
	public LadderBase GetByIndex(int nIndex)
	{                          
		// Maps a row slot to an absolute ladder position: slot 3 on page index 2 gives 3 + 2 * 5 =
		// 13.
		int nNewIndex = nIndex + m_nCurPageIndex * PageSize;
		return (LadderManager.Instance.GetItem(System.Convert.ToByte(m_style),nNewIndex));
	}
	
	public void RefreshData()
	{
		LadderItem.RefreshSlot();
		m_lblPage.text = string.Format("{0}/{1}", m_nCurPageIndex + 1, GetMaxPage());
		// GetMaxPage is fixed at 10, so the label runs from 1/10 to 10/10, with Prev disabled on
		// the first page and Next on the last.
		m_btnPrev.SetDisable((m_nCurPageIndex == 0 ) || (1 == GetMaxPage()));
		m_btnNext.SetDisable((((m_nCurPageIndex + 1) == GetMaxPage())) || (1 == GetMaxPage()));
	}
	
	public int GetMaxPage()
	{
		return MaxPageCount;
	}
	
	public void NextPage()
	{
		// Clamped so the index stays between 0 and 9.
		m_nCurPageIndex = Mathf.Min(m_nCurPageIndex + 1,GetMaxPage()-1);
		RefreshData();
		CheckNeedRefresh();
    }
	
	public void PrevPage()
	{
		m_nCurPageIndex = Mathf.Max(m_nCurPageIndex - 1,0);
		RefreshData();
		CheckNeedRefresh();
	}
	
	public void CheckNeedRefresh()
	{
		bool bNeedR = false;
		// One missing row among the five visible slots requests the whole page; for example, page
		// index 3 asks for 5 entries starting at 15.
		for(int i = 0 ;i < PageSize;i++)
		{
			if(GetByIndex(i) == null)
			{
				bNeedR = true;
				break;
			}
		}
		if(bNeedR)
		{
            Game.Instance.RequestLadder(LADDER_OP_CODE.OP_LADDER_ASK_LIST, m_style, m_nCurPageIndex * PageSize, PageSize);
		}
	}

	void SetLableTitle(LADDER_STYLE ntype)
	{
		if(ntype == LADDER_STYLE.LADDER_GUILDSCORE)
		{
			m_lblTitle0.text = GameConfig.GetString ("UILADDERRANK");
			m_lblTitle1.text = GameConfig.GetString ("UILADDER_T_GUILDNAME");
			m_lblTitle2.text = GameConfig.GetString ("UILADDER_T_GUILDLEVEL");
			m_lblTitle3.text = GameConfig.GetString ("UILADDER_T_GUILDMEMBER");
			m_lblTitle4.text = GameConfig.GetString ("UILADDER_T_GUILDSCORE");
		}else
		{
			m_lblTitle0.text = GameConfig.GetString ("UILADDERRANK");
			m_lblTitle1.text = GameConfig.GetString ("UILADDERPLAYERNAME");
			m_lblTitle2.text = GameConfig.GetString ("UILADDERCLASS");
			m_lblTitle3.text = GameConfig.GetString ("UILADDERLEVEL");
			m_lblTitle4.text = GameConfig.GetString ("UILADDERSCORE");
		}
	}
	
}
