/*
 * A click exits the game application through Game.Instance.GameAppExit.
 */
using UnityEngine;

public class LoginButtonRegister : MonoBehaviour {
	
	void OnClick()
	{
        Game.Instance.GameAppExit();
	}
}
