/*
 * Member entry in the waiting room. Clicking clears every check, shows its own and stores its role
 * id for kicking.
 */
using UnityEngine;

public class UIGuildWaitPlayerSlot : MonoBehaviour 
{
    public UILabel m_PlayerName;
    public UILabel m_GS;
    public UILabel m_LV;
    public UISprite checksprite;
    public UISprite m_PlayerFace;

    public int m_RoleID { get; set; }

    void OnClick()
    {
        UIGuildInWaiting.Instance.disablecheck();

        checksprite.enabled = true;

        UIGuildInWaiting.Instance.m_SelectRoleId = m_RoleID;

    }
}
