/*
 * Holds five tutorial objects and exposes the latest awakened instance through a static Instance.
 * Awake hides all five and records the instance, and OnDestroy clears it again.
 */
using UnityEngine;

public class GameUITutorial : MonoBehaviour 
{

	public GameObject m_tutorial01;
	public GameObject m_tutorial02;
	public GameObject m_tutorial03;
	public GameObject m_tutorial04;
	public GameObject m_tutorial05;

	private static GameUITutorial mInstance;
	public static GameUITutorial Instance
	{
		get { return mInstance; }
	}
		
	void Awake()
	{
		mInstance = this;
		m_tutorial01.SetActive(false);
		m_tutorial02.SetActive(false);
		m_tutorial03.SetActive(false);
		m_tutorial04.SetActive(false);
		m_tutorial05.SetActive(false);
	}

	void Start () 
	{
	}

	void OnDestroy()
	{
		mInstance = null;
	}
}
