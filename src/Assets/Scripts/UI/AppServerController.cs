using UnityEngine;
using System.IO;
using System;

public class AppServerController : MonoBehaviour
{
    private static AppServerController mInstance;

    public static AppServerController Instance
    {
        get
        {
            if (mInstance == null)
            {
                GameObject obj = new GameObject("AppServer");
                obj.AddComponent(typeof(AppServerController));
            }
            return mInstance;
        }

    }

    // Use this for initialization
    void Awake()
    {
        mInstance = this;
    }

    void OnDestroy()
    {
        mInstance = null;
    }

    public void Log(string parameters)
    {
#if UNITY_EDITOR
        Debug.Log(parameters);
#endif
    }

    public void YYYLogin(string parameters)
    {
        string[] args = parameters.Split(';');
        Game.Instance.yyy_uid = long.Parse(args[0]);

        int.TryParse(AppServerController.Instance.GetVerCode(), out Game.Instance.yyy_clientver);
        Game.Instance.yyy_clientsdk = AppServerController.Instance.GetSDK();

        MultiplayManager.Instance.AddNewEvent(MPETypes.YYY_LOGIN_OK);

        if (Game.Instance.yyy_clientsdk == "UC")
        {
            AppServerController.Instance.UserCenter();
        }
    }

    public void YYYLoginFailed()
    {

        MultiplayManager.Instance.AddNewEvent(MPETypes.YYY_LOGIN_FAIL);
    }

    public void YYYPay(string resultCode)
    {
        int i = int.Parse(resultCode);
        switch (i)
        {
            case 0: //支付成功
                break;
            case 1: //支付取消
                break;
            case 1000:
                break;
            case 1001:
                break;
            case 1002:
                break;
            case 1003:
                WebLogin();
                break;
            case 1004:
                break;
            case 1005:
                break;
        }

        MultiplayManager.Instance.AddNewEvent(MPETypes.YYY_PAY);
    }

    public void YYYUP_Failed(string message)
    {
        if (GameUIUpdater.Instance != null)
            GameUIUpdater.Instance.SetUpdateFailed(message);
    }

    public void YYYUP_Phase(string message)
    {
        if (GameUIUpdater.Instance != null)
            GameUIUpdater.Instance.SetUpdatePhase(message);
    }

    public void YYYUP_Progress(string strValue)
    {
        if (GameUIUpdater.Instance != null)
            GameUIUpdater.Instance.SetSilderValue(strValue);
    }

    public void YYYResetGame(string userID)
    {
#if UNITY_EDITOR
#else
            Time.timeScale = 1;

            Game.Instance.IsEnterGameServer = false;
            Game.Instance.yyy_uid = long.Parse(userID);

            if (GameLoginRoot.Instance != null)
            {
                if (CharacterFacegrids.Instance != null)
                    CharacterFacegrids.Instance.ClearFace();
                if (GameUICharacter.Instance != null)
                    GameUICharacter.Instance.ClearLocker();

                if (Game.Instance.yyy_clientsdk == "Sogou")
                {
                    LoginSDKButton.isReturnAccountServer = true;
                    GameLoginRoot.Instance.ReturnAccountLogin();
                }

                GameLoginRoot.Instance.CheckRightStatus();
            }
            else
            {
                Game.Instance.Disconnect();
                
                if(GameLoginRoot.Instance == null)
                {
                    if (Game.Instance.yyy_clientsdk == "KuaiYong" || Game.Instance.yyy_clientsdk == "Sogou" || Game.Instance.yyy_clientsdk == "SA")
                    {
                        LoginSDKButton.isReturnAccount = true;
                        LoginSDKButton.isReturnAccountServer = true;
                    }
                    GameSceneManager.LoadScene("Ayala", false);
                }
                
            }

#endif
    }

    public void switchAccount()
    {
        CallJavaCommand("switchAccount");
    }

    public void WebLogin()
    {
        CallJavaCommand("loginGame");
    }

    public void VibrateNow()
    {
    }

    public string GetExtInfo()
    {
        return Hero.MyHero.MPActorID.ToString();
    }

    public void Pay()
    {
        if (Game.Instance.yyy_clientsdk == "UMI")
        {
            CallJavaCommand("pay", new string[]{
                      GameConfig.GetString("PAY_DESCRIPTION"), 
                    GetExtInfo(),
                    Hero.MyHero.MPActorID.ToString(),
                    Hero.MyHero.HeroName,
                    Hero.MyHero.Level.ToString()});
        }
        else if (Game.Instance.yyy_clientsdk == "AppChina" || Game.Instance.yyy_clientsdk == "Anzhi")
        {
            GameUIMessageBox.DoInputBox(GameConfig.GetString("UI_PAY_INFO"), new GameUIMessageBox.InputBoxResultHandler((bool bYes, string content) =>
                 {
                     int rmb = 0;
                     if (bYes && int.TryParse(content, out rmb) && rmb > 0)
                     {
                         CallJavaCommand("pay", new string[]{
                      GameConfig.GetString("PAY_DESCRIPTION"), 
                    GetExtInfo(),
                          content
                    });
                     }
                     return true;
                 }), GameConfig.GetString("UICONFIRM"), "5", INPUT_TYPE.NullType, 0);
        }
        else
        {
            CallJavaCommand("pay", new string[]{
                      GameConfig.GetString("PAY_DESCRIPTION"),
                    GetExtInfo()});
        }
    }

    void CallJavaCommand(string command, params string[] objs)
    {
        if (Application.platform != RuntimePlatform.Android)
            return;

        try
        {
            AndroidJavaClass jo = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            if (jo != null)
            {
                AndroidJavaObject currentActivity = jo.GetStatic<AndroidJavaObject>("currentActivity");
                currentActivity.Call("DoCommand", command, objs);
            }
        }
        catch (System.Exception)
        {
        }
    }

    public void SelectServer(int nServerID)
    {
        CallJavaCommand("selectServer", new string[] { nServerID.ToString() });
    }

    public void Forum()
    {
        CallJavaCommand("forum");
    }

    public void Community()
    {
        CallJavaCommand("community");
    }

    public void UserCenter()
    {
        CallJavaCommand("userCenter");
    }

    public void Feedback()
    {
        CallJavaCommand("feedback");
    }

    public void ExitApp()
    {
        CallJavaCommand("exitApp");
    }

    public string GetSDK()
    {
        if (Application.platform != RuntimePlatform.Android)
            return string.Empty;

        try
        {
            AndroidJavaClass jo = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            if (jo != null)
            {
                AndroidJavaObject currentActivity = jo.GetStatic<AndroidJavaObject>("currentActivity");
                return currentActivity.Call<string>("GetSDK");
            }
        }
        catch (System.Exception)
        {
        }

        return string.Empty;
    }

    public string GetVerCode()
    {
        if (Application.platform != RuntimePlatform.Android)
            return string.Empty;

        try
        {
            AndroidJavaClass jo = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            if (jo != null)
            {
                AndroidJavaObject currentActivity = jo.GetStatic<AndroidJavaObject>("currentActivity");
                return currentActivity.Call<string>("GetVerCode");
            }
        }
        catch (System.Exception)
        {
        }

        return string.Empty;
    }

    public string GetResourceVer()
    {
        if (Application.platform != RuntimePlatform.Android)
            return string.Empty;

        try
        {
            AndroidJavaClass jo = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            if (jo != null)
            {
                AndroidJavaObject currentActivity = jo.GetStatic<AndroidJavaObject>("currentActivity");
                return currentActivity.Call<string>("GetResourceVer");
            }
        }
        catch (System.Exception)
        {
        }

        return string.Empty;
    }

    public void RunUpdater()
    {
        CallJavaCommand("runUpdater");
    }

    public string GetResNotice()
    {
        if (Application.platform != RuntimePlatform.Android)
            return string.Empty;

        try
        {
            AndroidJavaClass jo = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            if (jo != null)
            {
                AndroidJavaObject currentActivity = jo.GetStatic<AndroidJavaObject>("currentActivity");
                return currentActivity.Call<string>("GetResNotice");
            }
        }
        catch (System.Exception)
        {
        }

        return string.Empty;
    }

    public void VersionLow()
    {
        CallJavaCommand("versionLow");
    }

    public void NotiCreateRole()
    {
        CallJavaCommand("_YYYCreatRole");
    }

    public void NotiEnterGame()
    {
        CallJavaCommand("_YYYEnterGame");
    }

    public bool IsLocalDataPath()
    {
        return true;
    }

    public void StayAtServerSelect()
    {
        CallJavaCommand("stayAtServerSelect");
    }

    public void setting()
    {
    }

    public bool userIsOlder()
    {
        return true;
    }

    public void OpenURL(string url)
    {
        CallJavaCommand("openURL", new string[] { url });
    }

    public void GameScreenShot()
    {
        Texture2D screenShotTexture = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
        screenShotTexture.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
        screenShotTexture.Apply();

        byte[] bytes = screenShotTexture.EncodeToPNG();
        Destroy(screenShotTexture);
        string filename = "screenshot.png";
        string path = "/mnt/sdcard/" + filename;
        FileStream fs = new System.IO.FileStream(path, FileMode.Create);
        fs.Write(bytes, 0, bytes.Length);
        fs.Close();

        CallJavaCommand("_YYScreenshot");
    }

    public void LoginOut()
    {
        CallJavaCommand("_YYLoginOut");
    }

    public void FinishTutorial()
    {
        CallJavaCommand("_YYYFinishTutorial");
    }

    public void YYYKakaoFriendList(string strXML)
    {
        Debug.Log("YYYKakaoFriendList xml = " + strXML);
        KakaoManager.Instance.LoadFriendList(strXML);
        MultiplayManager.Instance.AddNewEvent(MPETypes.KAKAO_FRIENDLIST);
    }

    public void YYYKakaoGamePlayerList(string strXML)
    {
        Debug.Log("YYYKakaoGamePlayerList xml = " + strXML);
        KakaoManager.Instance.LoadGamePlayerList(strXML);
        MultiplayManager.Instance.AddNewEvent(MPETypes.KAKAO_GAMEPLAYERLIST);
    }

    public void KakaoGetFriendList()
    {
        Debug.Log("KakaoGetFriendList");
        CallJavaCommand("getFriendList");
    }

    public void KakaoGetGamePlayerList()
    {
        Debug.Log("KakaoGetGamePlayerList");
        CallJavaCommand("getGamePlayerList");
    }

    public void KakaoInvitePlayer(string kakaoid, string message, string executeurl)
    {
        Debug.Log("KakaoInvitePlayer " + kakaoid);
        CallJavaCommand("invitePlayer", new string[] { kakaoid, message, executeurl });
    }

    public void KakaoPlayerInfo(string brirovoids)
    {
        Debug.Log("KakaoPlayerInfo " + brirovoids);
        CallJavaCommand("playerInfo", new string[] { brirovoids });
    }

    public void KakaoAddPlayerToFriend(string brirovoid)
    {
        Debug.Log("KakaoAddPlayerToFriend " + brirovoid);
        CallJavaCommand("addPlayerToFriend", new string[] { brirovoid });
    }
}
