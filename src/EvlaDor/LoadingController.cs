/*
 * Loads GameSceneManager.sNextScene and shows progress on a slider and a percent label, taking one
 * of two paths chosen by GameSceneManager.ms_isAddScene. With the flag set, a coroutine downloads
 * the scene's asset bundle from the SC folder, loads the asset named after the scene, keeps the
 * WWW in GameSceneManager.m_CurrentWWW and then starts LoadLevelAsync. Otherwise the scene comes
 * from the build, first waiting for its stream progress to reach 1 when needed. Update polls the
 * matching path every frame; a first phase fills the bar up to 0.9 and LoadLevelAsync fills the
 * rest. Background loading priority is raised to High while this object exists.
 */
using UnityEngine;
using System.Collections;
using System.Text;

public class LoadingController : MonoBehaviour
{
    public UISlider m_ProgressBar;
    public UISprite m_imgBackground;
    public UISprite m_barBackground;
    public UISprite m_barForeground;
    public UILabel m_lblProgress;	

    private AsyncOperation m_async = null;	// 保存当前load场景的异步操作
    /// <summary>
    /// Highest bar value shown so far in the monotonic branches; the bar is not set below it there.
    /// </summary>
    private float m_preprogress = 0f;

    /// <summary>
    /// When true, a first phase fills 0 to 0.9 of the bar and LoadLevelAsync fills the last 0.1.
    /// </summary>
    private bool m_bLoadPhase2 = false;

    /// <summary>
    /// True while the scene is still streaming and LoadLevelAsync has not been called.
    /// </summary>
    private bool m_bIsLoadStream = false;
   	private float fValue;
	
    void Start()
    {
        // Update reads the same flag every frame to pick the matching poll method.
        if (GameSceneManager.ms_isAddScene)
        {
            StartAddScene();
        }
        else
        {
            StartAPKScene();
        }
    }

    void StartAPKScene()
    {
        Application.backgroundLoadingPriority = ThreadPriority.High;
        m_preprogress = 0f;
        // A fully streamed scene starts LoadLevelAsync at once, and its progress is shown
        // unscaled.
        if (Application.GetStreamProgressForLevel(GameSceneManager.sNextScene) != 1.0f)
        {
            m_bLoadPhase2 = m_bIsLoadStream = true;
        }
        else
        {
            m_bLoadPhase2 = m_bIsLoadStream = false;
            // 异步读取场景。
            // 场景会在读取完成后自动跳转到新场景。
            m_async = Application.LoadLevelAsync(GameSceneManager.sNextScene);
        }
        if (CharacterGenerator.ReadyToUse)
        {
        }
    }

    void OnDestroy()
    {
        // Restores the priority raised by StartAPKScene or StartAddScene.
        Application.backgroundLoadingPriority = ThreadPriority.Normal;

    }

    void UpdateLoadAPKScene()
    {
        if (m_bIsLoadStream)
        {
            // From here on later frames take the else branch and poll m_async.
            if (Application.GetStreamProgressForLevel(GameSceneManager.sNextScene) == 1.0f)
            {
                m_bIsLoadStream = false;
                m_async = Application.LoadLevelAsync(GameSceneManager.sNextScene);
            }
            else
            {
                fValue = Application.GetStreamProgressForLevel(GameSceneManager.sNextScene);
                if (m_bLoadPhase2)
                {
                    // For example, stream progress 0.5 shows 0.45.
                    fValue *= 0.9f;
                }

                m_ProgressBar.sliderValue = fValue;
                // The label shows a truncated percent, e.g. 0.456 gives "45".
                m_lblProgress.text = ((int)(m_ProgressBar.sliderValue * 100)).ToString();
            }
        }
        else
        {
            fValue = m_async == null ? 0f : m_async.progress;
            if (m_bLoadPhase2)
            {
                // For example, async progress 0.5 gives 0.9 + 0.05 = 0.95.
                fValue = 0.9f + fValue / 10f;
            }

            if (m_preprogress > fValue)
            {
                m_ProgressBar.sliderValue = m_preprogress;
            }
            else
            {
                m_ProgressBar.sliderValue = fValue;
                m_preprogress = fValue;
            }

            m_lblProgress.text = ((int)(m_ProgressBar.sliderValue * 100)).ToString();
        }
    }

    WWW m_download;
    bool m_assetLoadok = false;
    AssetBundleRequest m_request;
    StringBuilder m_Path;

    /// <summary>
    /// Awake runs before Start, so m_Path is set before loaditem builds the URL.
    /// </summary>
    void Awake()
    {
        string root = ResourcePath.GetPath() + "SC/";
        m_Path = new StringBuilder(root);
    }

    void StartAddScene()
    {
        Application.backgroundLoadingPriority = ThreadPriority.High;

        // Run as a coroutine because the download and asset load each yield across frames.
        StartCoroutine(loaditem());
    }

    IEnumerator loaditem()
    {
		m_download = new WWW(GetAssetBundlePath());
        yield return m_download;
        if (m_download.error != null)
        {
            Debug.LogError(m_download.error);
            // On error the coroutine stops, m_assetLoadok stays false and the bar stays on
            // download progress.
            yield break;
        }

        m_request = m_download.assetBundle.LoadAsync(GameSceneManager.sNextScene, null);
        yield return m_request;
        m_assetLoadok = true;
        GameSceneManager.m_CurrentWWW = m_download;
        // Not additive, so the new scene replaces this one when loading finishes.
        m_async = Application.LoadLevelAsync(GameSceneManager.sNextScene);
    }

    void Update()
    {
        if (GameSceneManager.ms_isAddScene)
        {
            UpdateLoadADDScene();
        }
        else
        {
            UpdateLoadAPKScene();
        }
    }

    void UpdateLoadADDScene()
    {
        if (!m_assetLoadok)
        {
            float tmp_progress = m_download == null ? 0f : m_download.progress;
            // Download fills at most 0.9 of the bar.
            tmp_progress *= 0.9f;
            if (m_preprogress > tmp_progress)
            {
                m_ProgressBar.sliderValue = m_preprogress;
            }
            else
            {
                m_ProgressBar.sliderValue = tmp_progress;
                m_preprogress = tmp_progress;
            }
            m_lblProgress.text = ((int)(m_ProgressBar.sliderValue * 100)).ToString();
        }
        else
        {
            // For example, async progress 0.9 gives 0.99; while m_async is null the bar shows 0.9.
            float tmp_progress = 0.9f + (m_async == null ? 0f : m_async.progress) / 10f;
            if (m_preprogress > tmp_progress)
            {
                m_ProgressBar.sliderValue = m_preprogress;
            }
            else
            {
                m_ProgressBar.sliderValue = tmp_progress;
                m_preprogress = tmp_progress;
            }
            m_lblProgress.text = ((int)(m_ProgressBar.sliderValue * 100)).ToString();
        }
    }

    private string GetAssetBundlePath()
    {
        string tmp_SceneName = GameSceneManager.sNextScene;
        // Gives the root, then "SC/", the scene name and ".unity3d".
        return m_Path.ToString() + tmp_SceneName + ".unity3d";
    }
}
