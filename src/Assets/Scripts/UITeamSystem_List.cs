/*
 * Button script for the team list screen. Its style picks which GameUITeamSystem_List action runs
 * on click, except Creat, which opens the team creation window instead. The three Choose styles
 * share one call and pass their offset from Choose0, so Choose0, Choose1 and Choose2 give 0, 1 and
 * 2. ChooseDifficulty, ChoosePass and ChooseSense do nothing when clicked.
 */
using UnityEngine;

public class ButtonTeamSystem_List : MonoBehaviour
{
	public enum STYLE
	{
		Down,
		Up,
		Creat,
        QuickJoin,
        Refresh,
        ShowWait,
        ChooseDifficulty,
        ChoosePass,
        ChooseSense,
        Choose0,
        Choose1,
        Choose2,
        Reset,
        Search
	};
	
	public STYLE style;

    public void OnClick()
    {
        switch (style)
        {
            case STYLE.Down:
                GameUITeamSystem_List.Instance.ButtonPageDown();
                break;
            case STYLE.Up:
                GameUITeamSystem_List.Instance.ButtonPageUp();
                break;
            case STYLE.Creat:
                GameUITeamSystem_Creat.Instance.SetShow(true);
                break;
            case STYLE.QuickJoin:
                GameUITeamSystem_List.Instance.ButtonQuickJoin();
                break;
            case STYLE.Refresh:
                GameUITeamSystem_List.Instance.ButtonRefresh();
                break;
            case STYLE.ShowWait:
                GameUITeamSystem_List.Instance.ButtonShowWait();
                break;
            case STYLE.ChooseDifficulty:
                    break;
            case STYLE.ChoosePass:
                    break;
            case STYLE.ChooseSense:
                    break;
            case STYLE.Choose0:
            case STYLE.Choose1:
            case STYLE.Choose2:
                // Relies on Choose0 to Choose2 staying consecutive in the enum; reordering them
                // changes the index passed.
                GameUITeamSystem_List.Instance.ButtonFocus((int)style - (int)STYLE.Choose0);
                break;
            case STYLE.Reset:
                GameUITeamSystem_List.Instance.ButtonReset();
                break;
            case STYLE.Search:
                GameUITeamSystem_List.Instance.ButtonSearch();
                break;
        }
    }
}
