/*
 * Returns to account login when clicked. When isReturnAccount is set, enabling the button clears
 * the flag, logs out of the app server and clicks itself 0.1 seconds later.
 */
using UnityEngine;

public class LoginSDKButton : MonoBehaviour {

    public static bool isReturnAccount = false;
    public static bool isReturnAccountServer = false;

    public void Refresh()
    { 
    }
	
	void OnClick()
	{
        GameLoginRoot.Instance.ReturnAccountLogin();
    }

    void OnEnable()
    {
        if (isReturnAccount)
        {
            Invoke("OnClick", 0.1f);
            isReturnAccount = false;
            AppServerController.Instance.LoginOut();
        }
    }
}
