/*
 * Button whose type picks an action on click: it opens the enhance or fix panel, switches the main
 * menu to the jewel or reward screen, or sets the unlock level to the configured maximum. Set can
 * also be called directly with any type.
 */
using UnityEngine;

public class UIENHANCEBTNTEST : MonoBehaviour
{
    public enum type{
        enhance,
        fix,
        insethole,
        getreward,
        firstBlood,
    };
    public type mytype;

	void OnClick()
	{
        Set( mytype );
	}

    public void Set( type temp )
    {
        switch ( temp )
        {
            case type.enhance:
                UIEnhancePanel.Instance.SetShow( true );
                break;
            case type.fix:
                // The fix, jewel and reward actions only log a message when their target instance
                // is null.
                if ( UIFixPanel.Instance != null )
                {
                    UIFixPanel.Instance.SetShow( true );
                }
                else
                {
                    Debug.Log( "UIFixPanel.Instance is null" );
                }
                break;
            case type.insethole:
                if ( GameUIMainMenu.Instance != null )
                {
                    GameUIMainMenu.Instance.SetCurStatue( GameUIMainMenu.E_UISTATUS.E_JEWEL );
                }
                else
                {
                    Debug.Log( "GameUIMainMenu.Instance is null" );
                }
                break;
            case type.getreward:
                if ( GameUIMainMenu.Instance != null )
                {
                    GameUIMainMenu.Instance.SetCurStatue( GameUIMainMenu.E_UISTATUS.E_GETREWARD );
                }
                else
                {
                    Debug.Log( "GameUIMainMenu.Instance is null" );
                }
                break;
            case type.firstBlood:
                UnLock_Datas.SetUnLockLV( UnLockConfig.m_MaxUnlockLvl );
                break;
        }
    }
}
