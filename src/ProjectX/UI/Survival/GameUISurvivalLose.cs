/*
 * Holds the survival loss panel. It is hidden in Start, and SetShow toggles its root only when the
 * state differs.
 */
using UnityEngine;

public class GameUISurvivalLose : MonoBehaviour {

	private static GameUISurvivalLose mInstance = null;
	
	public GameObject m_rootUI;
	
	public static GameUISurvivalLose Instance
	{
		get { return mInstance; }
	}
	
	public void Awake()
	{
		mInstance = this;
	}
	
	void OnDestroy()
	{
		mInstance = null;
	}

	void Start () 
	{
		SetShow(false);
	}
	
	public void SetShow(bool bShow)
	{
		if(m_rootUI.activeSelf != bShow)
		{
			m_rootUI.SetActive(bShow);
		}
	}
}
