using UnityEngine;

/// <summary>
/// Extends the button functionality, allowing to set events to be fired when the button is activated.
/// </summary>

public class HUDTextButton : MonoBehaviour
{
	public	enum E_TYPE
	{
		SHOWHIDE,
		CHANNEL,
		SENDTEXT,
		CHOOSECHANNEL,

		CHANNEL_1,
		CHANNEL_2,
		CHANNEL_3,
		CHANNEL_4,
		CHANNEL_5,
		CHANNEL_6,
		CHANNEL_7,
	}

	public E_TYPE				m_type;
	/// <summary>
	/// Called when the UI input is used on this object.
	/// </summary>

	void OnClick ()
	{
		switch (m_type)
		{
		case E_TYPE.SHOWHIDE:
			GameUIHUDChatBox.Instance.DoMinAndMax();
			break;
		case E_TYPE.SENDTEXT:
			GameUIHUDChatBox.Instance.SendText();
			break;
		case E_TYPE.CHOOSECHANNEL:
			GameUIHUDChatBox.Instance.chooseChannel.SetActive(GameUIHUDChatBox.Instance.chooseChannel.activeSelf == true ? false : true);
			break;
		case E_TYPE.CHANNEL_1:
			GameUIHUDChatBox.Instance.Select_1();
			break;
		case E_TYPE.CHANNEL_2:
			GameUIHUDChatBox.Instance.Select_2();
			break;
		case E_TYPE.CHANNEL_3:
			GameUIHUDChatBox.Instance.Select_3();
			break;
		case E_TYPE.CHANNEL_4:
			GameUIHUDChatBox.Instance.Select_4();
			break;
		case E_TYPE.CHANNEL_5:
			GameUIHUDChatBox.Instance.Select_5();
			break;
		case E_TYPE.CHANNEL_6:
			GameUIHUDChatBox.Instance.Select_6();
			break;
		case E_TYPE.CHANNEL_7:
			GameUIHUDChatBox.Instance.Select_7();
			break;
		default:
			break;
		}
	}
}
