/*
 * One slot in a level selector: Refresh pulls the level at nIndex from GameUILevelSelector and
 * fills in its name, description, icon and lock state. Clicking the slot selects that index, and
 * the start button asks the selector to start the level unless it is locked.
 */
using UnityEngine;

public class UIMapLevelSlot : MonoBehaviour
{
	public UIButtonEvent m_btnStart;
	public int nIndex;
	public UILabel m_lblName;
	public UILabel m_lblContent;
	public UISprite m_mapIcon;
	
	private UILevelInfo m_levelInfo;
	
	public UISprite m_imgLock;
	
	private bool m_bCenter;
	
	public float m_fSmallFacter =0.8f;
	void Awake()
	{
		m_btnStart.onClickHandler += HandleStart;
	}
	
	
	public void Refresh()
    {
		// A null result means there is no level at this index, so the slot is blanked and its
		// start button is disabled.
		m_levelInfo = GameUILevelSelector.Instance.GetShownLevelByIndex(nIndex);
		if (m_levelInfo == null)
		{
			m_lblName.text = m_lblContent.text = string.Empty;
			m_mapIcon.enabled = false;
            if (m_btnStart != null)
            {
                m_btnStart.SetDisable(true);
            }
		}
        else
        {
            m_lblName.text = m_levelInfo.LevelName;
            m_lblContent.text = m_levelInfo.LevelContent;

            m_mapIcon.atlas = GameConfig.Instance.IconSet.FindAtlasBySpriteName(m_levelInfo.MapIcon);
            m_mapIcon.spriteName = m_levelInfo.MapIcon;
            m_mapIcon.enabled = true;

            if (m_btnStart != null)
            {
                m_btnStart.SetDisable(m_levelInfo.isLocked);
            }
            m_imgLock.enabled = m_levelInfo.isLocked;
        }
	}
	
	void HandleStart()
	{
		if(m_levelInfo == null)
			return;
		if(!m_levelInfo.isLocked){
			GameUILevelSelector.Instance.TryStartMode(m_levelInfo);
		}
	}
	
	void SetCenter(bool bCenter)
    {
        if (m_bCenter != bCenter)
		{
		}
	}
	
	void DragMove(Vector3 fatherPos)
	{
		float offset_X = transform.localPosition.x + fatherPos.x + transform.parent.transform.localPosition.x;
		offset_X = Mathf.Abs(offset_X);
		// Scale shrinks linearly with horizontal distance from the center and stops at
		// m_fSmallFacter. With the default 0.8, a distance of 160 gives 0.9, and 640 gives 0.6,
		// which is clamped to 0.8.
		float facter_Y = 1f- (1f-m_fSmallFacter)*(offset_X/320f);
		facter_Y = Mathf.Max(facter_Y,m_fSmallFacter);
		transform.localScale = new Vector3(facter_Y,facter_Y,facter_Y);
	}
	
	void OnClick()
	{
        if (m_levelInfo == null)
        {
            return;
        }
		GameUILevelSelector.Instance.SelectLevel(nIndex);
	}
}
