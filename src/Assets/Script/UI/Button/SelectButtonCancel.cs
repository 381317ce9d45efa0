/*
 * Quits the game application when the attached UI object is clicked.
 */
using UnityEngine;

public class SelectButtonCancel : MonoBehaviour {

	void OnClick()
	{
		Game.Instance.GameAppExit();
	}
}
