/*
 * Shows another role's profile panel, filled from Hero.MyHero.m_RoleLookInfo, and handles its
 * friend and guild-invite buttons. The last instance to wake up is exposed as a static singleton
 * that other panel scripts call. Each time the panel becomes visible, SetShow fills the labels,
 * dims buttons that do not apply and turns the dummy. The button handlers then read the shown name
 * back from UIname, so they rely on SetShow having run first.
 */
using UnityEngine;

public class GameUILook : MonoBehaviour {

    public InGameDummy dummy;
    public GameObject m_rootUI;
	public UISprite friendBg;
	public UILabel friendLabel;
    public UILabel sociatyLabel;
    public UILabel oneselfLabel;
	public UISprite teamBg;
	public UILabel teamLabel;
    public UILabel maskLabel;
    /// <summary>
    /// Records why the panel was opened; it is set only on show and read by the equipment slots to
    /// choose their request.
    /// </summary>
    private MPETypes Type;
    public UILabel UIname;
    public UILabel level;
    public UILabel sociatyInfo;
    public Transform dummyPosition;

    private static GameUILook mInstance = null;
    public static GameUILook Instance
    {
        get
        {
            return mInstance;
        }
    }

	void Awake()
	{
		mInstance = this;
	}

	void OnDestroy()
	{
		mInstance = null;
	}

	void Start () {
		SetShow(false);
	}

    public MPETypes mType
    {
        get { return Type; }
    }

    public void SetShow(bool bValue, MPETypes type = MPETypes.ROLE_LOOK)
    {
        // Acts only when visibility changes, so showing a panel that is already open keeps its old
        // type and data.
        if (m_rootUI.activeSelf != bValue)
        {
            m_rootUI.SetActive(bValue);
            if (bValue)
            {
                Type = type;
                friendLabel.text = GameConfig.GetString("UI_MENU_FRD");
                sociatyLabel.text = GameConfig.GetString("UI_MENU_SOCIATY");
                oneselfLabel.text = GameConfig.GetString("UI_MENU_ONESELF");
				teamLabel.text = GameConfig.GetString("UI_MENU_TEAMINVITE");
                maskLabel.text = GameConfig.GetString("UI_MENU_MASK");
                SetName();
                SetLevel();
                SetSociaty();
				// Already a friend: the button is drawn at half alpha and its parent's collider is
				// disabled so it cannot be clicked.
				if(Hero.MyHero.IsFriend(UIname.text))
				{
					friendBg.alpha = 0.5f;
					friendLabel.alpha =0.5f;
					friendLabel.transform.parent.GetComponent<BoxCollider>().enabled = false;
				}
				else
				{
					friendBg.alpha  = 1.0f;
					friendLabel.alpha = 1.0f;
					friendLabel.transform.parent.GetComponent<BoxCollider>().enabled = true;
				}
				// With no team, the team button keeps whatever look and collider state an earlier
				// show left.
				if(Hero.MyHero.GetHeroTeam() != null)
				{
					Team team = Hero.MyHero.GetHeroTeam();
					if(team.IsInTeam(UIname.text))
					{
						teamBg.alpha = 0.5f;
						teamLabel.alpha = 0.5f;
						teamLabel.transform.parent.GetComponent<BoxCollider>().enabled = false;
					}
					else
					{
						teamBg.alpha = 1.0f;
						teamLabel.alpha = 1.0f;
						teamLabel.transform.parent.GetComponent<BoxCollider>().enabled = true;
					}
				}
				if(Hero.MyHero.m_RoleLookInfo!= null)
				{
					dummy.SetRoleData(Hero.MyHero.m_RoleLookInfo.RoleType, Hero.MyHero.m_RoleLookInfo.RoleSex, Hero.MyHero.m_RoleLookInfo.DressingModels);
				}
				SetDummyPosition();
            }
        }
    }

    void SetName()
    {
        UIname.text = Hero.MyHero.m_RoleLookInfo.RoleName;
    }

    void SetLevel()
    {
        level.text = "Lv" + Hero.MyHero.m_RoleLookInfo.Level.ToString();
    }

    void SetSociaty()
    {
        GuildPurviewDate purview = GameConfig.Instance.GuildPurview.GetPurviewDate(Hero.MyHero.m_RoleLookInfo.GuildPost);
        // The guild name is wrapped in NGUI colour tags; the post name is appended only when a
        // purview entry exists and the guild name is not empty.
        sociatyInfo.text ="[41b10a]" + Hero.MyHero.m_RoleLookInfo.GuildName +"[-]";
        if (purview != null && !Hero.MyHero.m_RoleLookInfo.GuildName.Equals(string.Empty))
        {
            sociatyInfo.text += " " + "[FFFF33]" + purview.m_Name + "[-]";
        }
    }

    private void SetDummyPosition()
    {
        // Turns the dummy to face 180 degrees about y; for a dummy turned only about y, a y of 30
        // gives an offset of 150, so y ends at 180.
        float offsetAngle = -dummyPosition.eulerAngles.y + 180;
        dummyPosition.Rotate(0, offsetAngle, 0);
    }
    public void OnBtnFriend()
    {
		// Skips an empty name, the player's own role and an existing friend; otherwise it asks for
		// confirmation first.
		if(UIname.text != string.Empty)
		{
            if (UIname.text == Hero.MyHero.myRoleData.RoleName)
                return;

            if (Hero.MyHero.IsFriend(UIname.text))
                return;

            GameUIMessageBox.DoMessageBox(string.Format(GameConfig.GetString("CHAT_ADDFRIEND"), Tools.GetFriendColorName(UIname.text))
				, new GameUIMessageBox.MsgBoxResultHandler(MsgBoxResultHandler), false);
		}
    }

    /// <summary>
    /// Confirmation callback: on yes it sends the add request for whatever name UIname holds at
    /// that moment.
    /// </summary>
    public bool MsgBoxResultHandler(bool bYes)
    {
        if (!bYes) return false;

        GameUIFriend.Instance.C2S_FriendAdd(UIname.text);

        return true;
    }

    public void OnBtnSociaty()
    {
        if (UIname.text != string.Empty)
        {
            // The invite mail is requested only when the player's purview list contains the value
            // 6; otherwise the message box is shown.
            if (Hero.MyHero.RoleGuildInfo.PlayerRolePurviewList.Count > 0)
            {
                if (Hero.MyHero.RoleGuildInfo.PlayerRolePurviewList.Contains(6))
                {
                    MailMsgHandler.Instance.RequestMailGuildInvite(UIname.text);
                }
                else
                {
                    ShowMsg();
                }

            }
            else
            {
                ShowMsg();
            }
        }
    }
    public void ShowMsg()
    {
        string str = GameConfig.GetString("ID_Guild_Message_KickedOut_1");
        GameUIMessageBox.DoMessageOKBox(str, null);
    }
}
