/*
 * Handles the character locker screen buttons by a type set in the inspector; only create-role,
 * back and return-to-account-login act, and the other types do nothing.
 */
using UnityEngine;

public class LockerRoomButton : MonoBehaviour {
	public enum LRButtonType{
		CREATEROLEACCEPT=0,
		CREATEROLEBACK=1,
		RETURNACCOUNTLOGIN=2,
		MULTIPLAYER=3,
		MESSAGEOK=4,
		SINGLEPLAYER=5,
		CANCELLOADINGGAME=6,
		ENTERGAME=7,
		TESTZONE=8,
        VIPPAY = 9,
	}
	public LRButtonType btnType;
	
	void OnClick()
	{
		switch(btnType)
		{
			case LRButtonType.CREATEROLEACCEPT:
				GameUICharacter.Instance.OnBtnCreateRole();
				break;
			case LRButtonType.CREATEROLEBACK:
				// Back with characterNum above 0 resets it and returns to role selection; with 0
				// it also clears the face and goes back to the title, the same as
				// RETURNACCOUNTLOGIN.
				if(CharacterFacegrids.Instance.characterNum > 0)
				{
					CharacterFacegrids.Instance.characterNum = 0;
					GameUICharacter.Instance.SetCurStatue(GameUICharacter.E_UISTATUS.E_STATUS_SELECT);
					GameUICharacter.Instance.ClearLocker();
				}
				else
				{
					CharacterFacegrids.Instance.characterNum = 0;
					GameUICharacter.Instance.ClearLocker();
					CharacterFacegrids.Instance.ClearFace();
					GameLoginRoot.Instance.ReturnTitle();
				}
				break;
			case LRButtonType.RETURNACCOUNTLOGIN:
				CharacterFacegrids.Instance.characterNum = 0;
				GameUICharacter.Instance.ClearLocker();
				CharacterFacegrids.Instance.ClearFace();
				GameLoginRoot.Instance.ReturnTitle();
				break;
			case LRButtonType.CANCELLOADINGGAME:
				break;
				
                case LRButtonType.VIPPAY:
                break;
		default:
			break;
		}
	}
}
