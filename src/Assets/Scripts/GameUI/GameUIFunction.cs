/*
 * Keeps a static handle to a panel whose root starts hidden, and SetShow switches it only when the
 * requested state differs.
 */
using UnityEngine;
public class GameUIFunction : MonoBehaviour
{
	static GameUIFunction mInstance = null;
	public GameObject m_rootUI;
	
	public static GameUIFunction Instance { get { return mInstance; } }
	
	void Awake()
	{
		mInstance = this;
	}
	
	void OnDestroy()
	{
		mInstance = null;
	}
	
	void Start()
	{
		SetShow(false);
	}
	
	public void SetShow(bool bShow)
	{
		if (m_rootUI.activeSelf != bShow)
		{
			m_rootUI.SetActive(bShow);
		}
	}
}
