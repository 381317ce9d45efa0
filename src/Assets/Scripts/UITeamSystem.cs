/*
 * Close-style button script that hides the team system window through GameUITeamSystem.Instance
 * when clicked.
 */
using UnityEngine;

public class ButtonTeamSystem : MonoBehaviour
{
	public enum STYLE
	{
		Close
	};
	
	public STYLE style = STYLE.Close;

	public void OnClick()
	{
		switch(style)
		{
		case STYLE.Close:
			GameUITeamSystem.Instance.SetShow(false);
			break;
		}
	}
}
