/*
 * Downloads the SC003_B asset bundle from the SC folder under ResourcePath.GetPath(), loads its
 * SC003_B asset and adds that scene to the current one, printing load progress every frame.
 */
using UnityEngine;
using System.Collections;
using System.Text;

public class LoadSC003B : MonoBehaviour
{

    AsyncOperation m_async = null;	// 保存当前load场景的异步操作
    WWW m_download;
    bool m_assetLoadok = false;
    AssetBundleRequest m_request;
    StringBuilder m_Path;

    /// <summary>
    /// Awake runs before the Start coroutine, so m_Path is set before GetAssetBundlePath reads it.
    /// </summary>
    void Awake()
    {
        string root = ResourcePath.GetPath() + "SC/";
        m_Path = new StringBuilder(root);
    }

    IEnumerator Start()
    {  
		m_download = new WWW(GetAssetBundlePath());
        yield return m_download;
        if (m_download.error != null)
        {
            Debug.LogError(m_download.error);
            yield break;
        }

        // Reached only when the download has no error, so assetBundle is read only from a finished
        // download.
        m_request = m_download.assetBundle.LoadAsync("SC003_B", null);
        yield return m_request;
        m_assetLoadok = true;
        GameSceneManager.m_CurrentWWW = m_download;
        Application.LoadLevelAdditive("SC003_B");
    }

    void Update()
    {
        if (!m_assetLoadok)
        {
            // Before Start creates m_download this prints 0; once the asset is loaded the second
            // branch prints m_async progress, or 0 while it is null.
            float tmp_progress = m_download == null ? 0f : m_download.progress;
            print(tmp_progress);
        }
        else
        {
            float tmp_progress2 = m_async == null ? 0f : m_async.progress;
            print(tmp_progress2);
        }
    }

    private string GetAssetBundlePath()
    {
        string tmp_SceneName = "SC003_B";
        // Gives the root followed by "SC/SC003_B.unity3d".
        return m_Path.ToString() + tmp_SceneName + ".unity3d";
    }
}
