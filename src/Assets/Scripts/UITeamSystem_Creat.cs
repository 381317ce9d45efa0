/*
 * Button script whose style chooses the click action: close the team creation window, or call its
 * ButtonReset or ButtonCreat on GameUITeamSystem_Creat.Instance.
 */
using UnityEngine;

public class ButtonTeamSystem_Creat : MonoBehaviour
{
	public enum STYLE
	{
		Close,
		Reset,
		Creat
	};
	
	public STYLE style = STYLE.Close;

	public void OnClick()
	{
		switch(style)
		{
		case STYLE.Close:
			GameUITeamSystem_Creat.Instance.SetShow(false);
			break;
		case STYLE.Reset:
			GameUITeamSystem_Creat.Instance.ButtonReset();
			break;
		case STYLE.Creat:
			GameUITeamSystem_Creat.Instance.ButtonCreat ();
			break;
		}
	}
}
