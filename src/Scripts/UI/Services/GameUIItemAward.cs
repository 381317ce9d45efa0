/*
 * Keeps an award panel with three slot objects. SetShow toggles its root and mirrors the state in
 * isshow. A pick or close is passed to the Receiver object through SendMessage as UIAwardPickItem,
 * with the item UID, or as UIAwardPOnClose. Nothing is sent while Receiver is null.
 */
using UnityEngine;

public class GameUIItemAward : MonoBehaviour 
{
	public static GameUIItemAward Instance {  get { return mInstance; } }
	private static GameUIItemAward mInstance = null;
	public GameObject m_uiRoot = null;
	[HideInInspector]
	public bool isshow = false;
	/// <summary>
	/// 插槽1
	/// </summary>
	public GameObject AwardSlot1;
	/// <summary>
	/// 插槽2
	/// </summary>
	public GameObject AwardSlot2;
	/// <summary>
	/// 插槽3
	/// </summary>
	public GameObject AwardSlot3;
	public GameObject Receiver { get; set; }

	void Awake()
	{
		isshow = false;
		mInstance = this;
	}

	// Use this for initialization
	void Start () 
	{
		m_uiRoot.SetActive (false);

	}
	public void SetShow(bool bValue)
	{
		if (m_uiRoot.activeSelf != bValue) 
		{
			m_uiRoot.SetActive(bValue);
			isshow = bValue;
		}
	}


	public void GetAward(int nUID)
	{
		if (Receiver != null)
		{
			Receiver.SendMessage("UIAwardPickItem", nUID);
		}
	}

	public void OnClose()
	{
		if (Receiver != null)
		{
			Receiver.SendMessage("UIAwardPOnClose");
		}
	}
}
