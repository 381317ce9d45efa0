/*
 * Advances the splash pictures through SplashController.Instance when this object is clicked.
 */
using UnityEngine;

public class SplashButton : MonoBehaviour
{
	void OnClick()
	{
		SplashController.Instance.ButtonNextPics();
	}
}
