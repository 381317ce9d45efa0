/*
 * Displays one entry in the free PVP room list and joins that room on click, asking for a password
 * when the room has one.
 */
using UnityEngine;

public class GameUIPVPRoomItem : MonoBehaviour {

    public UILabel m_lblRoomName;
    public GameObject m_lblPasswdIcon;
    public UILabel m_lblRoomID;
    public UILabel m_lblRoomMap;
    public UILabel m_lblMemberNum;
    public UILabel m_lblRoomLvl;

    /// <summary>
    /// A room id of zero or less marks an empty entry; Clear sets -1 so clicks are ignored.
    /// </summary>
    public int m_RoomID { set; get; }
    public int m_HasPasswd { set; get; }
    public int m_RoomLvl { set; get; }

    public void Clear()
    {
        m_RoomID = -1;
        m_HasPasswd = 0;
        m_lblPasswdIcon.SetActive(false);
        m_lblRoomName.text = string.Empty;
        m_lblRoomID.text = string.Empty;
        m_lblRoomMap.text = string.Empty;
        m_lblMemberNum.text = string.Empty;
        m_RoomLvl = 0;
        m_lblRoomLvl.text = string.Empty;
    }

    public void SetInfo(PvPFreeRoomInfo roomInfo)
    {
        m_RoomID = roomInfo.RoomID;
        m_HasPasswd = roomInfo.HasPassword;
        m_RoomLvl = roomInfo.CreaterLevel;
        // The icon shows only for value 1, but OnClick asks for a password for any nonzero value.
        if (m_HasPasswd == 1)
        {
            m_lblPasswdIcon.SetActive(true);
        }
        else
        {
            m_lblPasswdIcon.SetActive(false);
        }

        m_lblRoomName.text = string.Format(GameConfig.GetString("UI_FORMAT_ROOMNAME"), roomInfo.RoomName);
        m_lblRoomID.text = string.Format(GameConfig.GetString("UI_FORMAT_ROOMID"), m_RoomID.ToString());
        m_lblRoomLvl.text = string.Format(GameConfig.GetString("UI_FORMAT_LEADERLVL"), m_RoomLvl.ToString());

		// Falls back to the numeric map id when the map has no config set.
		PVPMapSet pvpMap = PVPMapConfig.Instance.GetSetByMapID(roomInfo.MapID);
		if( pvpMap != null)
		{
			m_lblRoomMap.text = pvpMap.m_Name;
		}
		else
		{
        	m_lblRoomMap.text = roomInfo.MapID.ToString();
		}

        // Shows current over maximum players, e.g. 3 and 8 give "3 / 8".
        m_lblMemberNum.text = string.Format("{0} / {1}", roomInfo.PlayerNum, roomInfo.MaxPlayerNum);
    }

    public void OnClick()
    {
        if (m_RoomID <= 0)
        {
            return;
        }
        if (m_HasPasswd != 0)
        {
            GameUIMessageBox.DoInputBox(GameConfig.GetString("UI_BOX_PVP_PASSWD"), new GameUIMessageBox.InputBoxResultHandler(InputPasswdHandler), GameConfig.GetString("UICONFIRM"), string.Empty, INPUT_TYPE.NullType, 0);
        }
        else
        {
            PVPMsgHandler.Instance.RequestFreeRaceJoin(m_RoomID, string.Empty);
        }
    }

    /// <summary>
    /// Returns true on every path. Cancel, empty input or input longer than six characters ends
    /// without a join request. For example, "1234567" is dropped, while "123456" is sent with the
    /// room id.
    /// </summary>
    public bool InputPasswdHandler( bool bYes, string content)
    {
        if (!bYes)
        {
            return true;
        }
        if (content == string.Empty)
        {
            return true;
        }
        if (content.Length > 6)
        {
            return true;
        }

        PVPMsgHandler.Instance.RequestFreeRaceJoin(m_RoomID, content);
        return true;
    }
}
