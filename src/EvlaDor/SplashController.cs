/*
 * Shows the logo panel and, after 2 seconds, either steps through m_SplashPics on the first run or
 * goes straight to the Ayala scene. Leaving sets the SAV_FIRSTSPLASH preference to 1, so later
 * runs skip the pictures. SplashButton advances the pictures through the static Instance.
 */
using UnityEngine;

public class SplashController : MonoBehaviour
{
	public GameObject[] m_SplashPics;
	public GameObject m_SplashPicsPanel;
	public GameObject m_LogoPanel;
	
	private int m_curIndexPic;

	private int mFrame;
	
	static SplashController mInstance = null;
	static public SplashController Instance{get{return mInstance;}}
	void Awake()
	{
		mInstance = this;
		m_SplashPicsPanel.SetActive(false);;
		m_LogoPanel.SetActive(true);	
	}
		
	void OnDestroy()
	{
		mInstance = null;
	}
	
	// Use this for initialization
	void Start ()
	{
		// Invoke finds TureStart by its name string, so renaming the method stops it from running.
		Invoke("TureStart",2f);
	}
	
	void TureStart()
	{
		if(PlayerPrefs.GetInt("SAV_FIRSTSPLASH",0) == 0)
		{
			m_curIndexPic = 0;
			
			m_SplashPicsPanel.SetActive(true);
			// The first picture is shown at once, leaving m_curIndexPic at 1.
			ButtonNextPics();
			
			m_LogoPanel.SetActive(false);
		}
		else
		{
			LoadLoginUI();	
		}
	}
	
	void LoadLoginUI()
	{
		PlayerPrefs.SetInt("SAV_FIRSTSPLASH",1);
		Application.LoadLevel("Ayala");
	}
	
	public void ButtonNextPics()
	{
		// With 3 pictures, calls show pictures 0, 1 and 2, and the fourth call loads the login
		// scene.
		if(m_curIndexPic == m_SplashPics.Length)
		{
			LoadLoginUI();
			return;
		}
		
		for(int i =0, iMax = m_SplashPics.Length; i <iMax; i++)
		{
			m_SplashPics[i].SetActive(i == m_curIndexPic);
		}
		
		m_curIndexPic++;
	}
}
