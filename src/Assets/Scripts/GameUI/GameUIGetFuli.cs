/*
 * Keeps a static handle to the welfare panel and hides its root and detail panel at start; SetShow
 * switches the root only on a state change.
 */
using UnityEngine;
/// <summary>
/// 福利界面
/// </summary>
public class GameUIGetFuli : MonoBehaviour {

	public static GameUIGetFuli mInstance;	
	public GameObject UIRoot;			//根节点
	public GameObject m_normalPanel;    	//通用面板
	public GameObject m_DetailPanel;		//每日在线时间达成详细信息面板
	public GameObject m_everydayonline;		//每日在线时间达成可获取的奖励
	public GameObject m_activeness;			//累计活跃达成
	public GameObject m_offlineexp;			//离线经验收益
	public static GameUIGetFuli Instance
	{
		get { return mInstance; }
	}
	private void Awake()
	{
	    mInstance = this;
	}
	// Use this for initialization
	void Start () 
	{
		this.UIRoot.SetActive(false);
		m_DetailPanel.SetActive(false);
	}
	public void SetShow(bool bvalue)
	{
		if(this.UIRoot.activeSelf!=bvalue)
		{
			this.UIRoot.SetActive(bvalue);
		}
		// Every show returns to the general panel with the detail panel hidden; hiding leaves the
		// child panels as they were.
		if (bvalue)
		{
			m_normalPanel.SetActive(true);
			m_DetailPanel.SetActive(false);
		}
	}
}
