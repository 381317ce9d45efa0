/*
 * One component type serves the buttons of the PVP screens. The inspector sets mType, and a click
 * looks that type up in a switch and forwards it to the matching method of the GameUIPVPMain
 * instance. These cover mode selection, the room list, room creation and room filters. SetDisable
 * greys the background and label with disableColor and blocks clicks; turning it off restores the
 * colours cached in Awake. The personal and team types, and any type without a case, do nothing
 * when clicked.
 */
using UnityEngine;
using Games.Item;
using Games.GlobleDefine;
using Games.Mission;

public class PVPMainButton : MonoBehaviour
{
	/// <summary>
	/// Only SELECT_CLOSE has an explicit value, and the rest count up from it. Unity stores a
	/// serialized enum field by its number, so inserting or reordering members changes what buttons
	/// already set up in scenes or prefabs do.
	/// </summary>
	public enum E_BUTTON_TYPE
	{
		SELECT_CLOSE = 0,
		SELECT_FREE,
		SELECT_PERSONAL,
		SELECT_TEAM,

		PERSONAL_START,
		PERSONAL_CANCEL,
		PERSONAL_BACK,

		TEAM_START,
		TEAM_CANCEL,
		TEAM_BACK,

		ROOMLIST_CREATE,
		ROOMLIST_FILTER,
		ROOMLIST_BACK,
		ROOMLIST_PRE,
		ROOMLIST_NEXT,
		ROOMLIST_HELP,
		
		CREATE_OK,
		CREATE_CANCEL,
		CREATE_MAP_PRE,
		CREATE_MAP_NEXT,

		FILTER_OK,
		FILTER_CANCEL,
		FILTER_MAP_PRE,
		FILTER_MAP_NEXT,
		FILTER_HOLE_PRE,
		FILTER_HOLE_NEXT,
		PVPSTARTCLOSE,
	}
	public PVPMainButton.E_BUTTON_TYPE mType;
	private bool m_bDisable;
	/// <summary>
	/// Colours read in Awake before any disable; SetDisable(false) uses them to undo the grey.
	/// </summary>
	private Color m_oldColor;
	private Color m_oldTextColor;

	public Color disableColor = new Color(0.5f, 0.5f, 0.5f, 1.0f);

	// Get Background & Text Color
	public UISprite m_background;
	public UILabel m_lblText;

    void Awake()
    {
		// Either widget may be unassigned, so each is checked before use here and in SetDisable.
		if ( m_background )
		{
			m_oldColor = m_background.color;
		}
		if ( m_lblText)
		{
			m_oldTextColor = m_lblText.color;
		}
		m_bDisable = false;
    }

	public void SetDisable( bool bValue )
	{
		if ( m_background )
		{
			m_background.color = bValue ? disableColor : m_oldColor;
		}
		if ( m_lblText )
		{
			m_lblText.color = bValue ? disableColor : m_oldTextColor;
		}
		m_bDisable = bValue;
	}
	
    public void OnClick()
    {
		// A disabled button ignores every click, whatever its type.
		if ( m_bDisable ) return;
        switch (mType)
        {
			case PVPMainButton.E_BUTTON_TYPE.SELECT_CLOSE: 
			{
				GameUIPVPMain.Instance.SetShow(false);
				break;
			}
			case PVPMainButton.E_BUTTON_TYPE.SELECT_FREE: 
			{
				// The three select types each pass a PVP type to SelectType: free, personal or
				// team.
				GameUIPVPMain.Instance.SelectType(PlayerPVPType.PVPT_FREE);
				break;
			}
			case PVPMainButton.E_BUTTON_TYPE.SELECT_PERSONAL: 
			{
				GameUIPVPMain.Instance.SelectType(PlayerPVPType.PVPT_PERSONAL);
				break;
			}
			case PVPMainButton.E_BUTTON_TYPE.SELECT_TEAM: 
			{
				GameUIPVPMain.Instance.SelectType(PlayerPVPType.PVPT_TEAM);
				break;
			}
			
			case PVPMainButton.E_BUTTON_TYPE.ROOMLIST_CREATE: 
			{
				GameUIPVPMain.Instance.OnBtnCreate();
				break;
			}
			case PVPMainButton.E_BUTTON_TYPE.ROOMLIST_FILTER: 
			{
				GameUIPVPMain.Instance.OnBtnFilter();
				break;
			}
			case PVPMainButton.E_BUTTON_TYPE.ROOMLIST_BACK: 
			{
				GameUIPVPMain.Instance.OnBtnRoomClose();
				break;
			}
			case PVPMainButton.E_BUTTON_TYPE.ROOMLIST_PRE: 
			{
				GameUIPVPMain.Instance.OnBtnRoomPre();
				break;
			}
			case PVPMainButton.E_BUTTON_TYPE.ROOMLIST_NEXT: 
			{
				GameUIPVPMain.Instance.OnBtnRoomNext();
				break;
			}
			case PVPMainButton.E_BUTTON_TYPE.CREATE_OK: 
			{
				GameUIPVPMain.Instance.OnBtn_CreateOK();
				break;
			}
			case PVPMainButton.E_BUTTON_TYPE.CREATE_CANCEL: 
			{
				GameUIPVPMain.Instance.OnBtn_CreateClose();
				break;
			}
			case PVPMainButton.E_BUTTON_TYPE.CREATE_MAP_PRE: 
			{
				GameUIPVPMain.Instance.OnBtn_CreatePre();
				break;
			}
			case PVPMainButton.E_BUTTON_TYPE.CREATE_MAP_NEXT: 
			{
				GameUIPVPMain.Instance.OnBtn_CreateNext();
				break;
			}
			case PVPMainButton.E_BUTTON_TYPE.FILTER_OK: 
			{
				GameUIPVPMain.Instance.OnBtn_FilterOK();
				break;
			}
			case PVPMainButton.E_BUTTON_TYPE.FILTER_CANCEL: 
			{
				GameUIPVPMain.Instance.OnBtn_FilterClose();
				break;
			}
			case PVPMainButton.E_BUTTON_TYPE.FILTER_MAP_PRE : 
			{
				GameUIPVPMain.Instance.OnBtn_FilterMapPre();
				break;
			}
			case PVPMainButton.E_BUTTON_TYPE.FILTER_MAP_NEXT: 
			{
				GameUIPVPMain.Instance.OnBtn_FilterMapNext();
				break;
			}
			case PVPMainButton.E_BUTTON_TYPE.FILTER_HOLE_PRE : 
			{
				GameUIPVPMain.Instance.OnBtn_FilterHolePre();
				break;
			}
			case PVPMainButton.E_BUTTON_TYPE.FILTER_HOLE_NEXT: 
			{
				GameUIPVPMain.Instance.OnBtn_FilterHoleNext();
				break;
			}
			// These personal and team types are accepted but trigger no action.
			case PVPMainButton.E_BUTTON_TYPE.PERSONAL_START: 
			{
				break;
			}
			case PVPMainButton.E_BUTTON_TYPE.PERSONAL_CANCEL: 
			{
				break;
			}
			case PVPMainButton.E_BUTTON_TYPE.PERSONAL_BACK: 
			{
				break;
			}
			case PVPMainButton.E_BUTTON_TYPE.TEAM_START: 
			{ 
				break;
			}
			case PVPMainButton.E_BUTTON_TYPE.TEAM_CANCEL: 
			{ 
				break;
			}
			case PVPMainButton.E_BUTTON_TYPE.TEAM_BACK: 
			{ 
				break;
			}
            case PVPMainButton.E_BUTTON_TYPE.PVPSTARTCLOSE:
                {
                    // Hides the type selection panel directly rather than through a GameUIPVPMain
                    // method.
                    GameUIPVPMain.Instance.m_PanalTypeSelect.SetActive(false);
                    break;
                }
			default: break;
		}
    }
}
