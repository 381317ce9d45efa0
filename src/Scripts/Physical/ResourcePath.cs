/*
 * Lazily builds and caches the platform-specific root for resource files. Web players use a folder
 * under dataPath, Android uses a fixed sdcard URL, iOS chooses between the bundle and the
 * Documents folder, and any other platform uses a PC folder under dataPath. GetPath runs Init on
 * first use, and InitPathForiPhone runs it again to recompute the root.
 */
using UnityEngine;
using System.Text;


public static class ResourcePath
{
    static StringBuilder m_path = null;

    static void Init()
    {
        string strPath = string.Empty;
        switch (Application.platform)
        {
            case RuntimePlatform.WindowsWebPlayer:
            case RuntimePlatform.OSXWebPlayer:
                strPath = Application.dataPath + "/RaltezoResource/WEB/";
                break;
            case RuntimePlatform.Android:
                strPath = "file:///sdcard/GodSlayerRes/";
                break;
            case RuntimePlatform.IPhonePlayer:
                //iPhone 必须按照苹果的規划格式解析路径
                if (AppServerController.Instance.IsLocalDataPath())
                    strPath = "file://" + GetiPhoneDataPath() + "/GodSlayerRes/";
                else
                    strPath = "file://" + GetiPhoneDocumentsPath() + "/GodSlayerRes/";
                break;
            default:
                strPath = "file://" + Application.dataPath + "/RaltezoResource/PC/";
                break;
        }
        // The root is kept in a StringBuilder and read only through ToString, so each GetPath call
        // returns a new string.
        m_path = new StringBuilder(strPath);
    }

    public static void InitPathForiPhone()
    {
        Init();
    }

    public static string GetPath()
    {
        if (m_path == null)
            Init();
        return m_path.ToString();
    }

    public static string GetiPhoneDataPath()
    {
        return Application.dataPath;
    }
    public static string GetiPhoneDocumentsPath()        //iPhone document目录
    {
        string dataPath = Application.dataPath;
        // For a dataPath of .../App/Game.app/Data, removing 5 characters leaves .../App/Game.app,
        // cutting at the last slash leaves .../App, and the result is .../App/Documents.
        string iPhonePath = dataPath.Substring(0, (dataPath.Length - 5));
        iPhonePath = iPhonePath.Substring(0, iPhonePath.LastIndexOf('/'));
        return (iPhonePath + "/Documents");
    }

}
