/*
 * Passes the inspector-set SexValue to the character UI's locker when clicked.
 */
using UnityEngine;

public class LockerRoomButtonSex : MonoBehaviour {
	public int SexValue;
	
	public void OnClick()
	{
		GameUICharacter.Instance.SetLockerSex(SexValue);
	}
}
