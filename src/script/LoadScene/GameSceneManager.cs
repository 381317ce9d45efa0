/*
 * Switches Unity scenes and tears down the current one the same way every time. Both load paths
 * pause network messages and stop every MonoBehaviour's coroutines. They also notify GameObjects
 * registered with AddReceiver, clear the player list, and rotate the stored downloads so the
 * bundle from two loads ago is unloaded. GoToSceneByMapID and GoFuben turn a map or scene id into
 * a scene name through the game config, then load it through the Loading scene.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameSceneManager
{
	public static string sNextScene;
    public static bool ms_isAddScene = false;
	/// <summary>
	/// m_CurrentWWW and m_preWWW form a two-step queue. Each load unloads m_preWWW's bundle, then
	/// moves m_CurrentWWW into m_preWWW.
	/// </summary>
	public static WWW m_CurrentWWW = null;
    public static WWW m_preWWW = null;
    /// <summary>
    /// Receivers are notified once, just before the next load, and then dropped.
    /// </summary>
    private static List<GameObject> m_ReceiverBeforeLoad = new List<GameObject>();
	
	public static void LoadScene(string nextScene,bool withLoadingProgress)
	{
        // Paused so no network messages are handled during teardown; resumed at the end of this
        // method.
        Network.isMessageQueueRunning = false;

        object[] sceneAry = Object.FindObjectsOfType(typeof(MonoBehaviour));
        foreach (object sc in sceneAry) 
        {
            (sc as MonoBehaviour).StopAllCoroutines();
        }

        BeforeLoadScene();
		PlayerController.m_Players.Clear();

        if (m_preWWW != null)
        {
            // Unload(true) also destroys objects loaded from that bundle, which is why only the
            // bundle one load older than the current one is released.
            m_preWWW.assetBundle.Unload(true);
            m_preWWW.Dispose();
            m_preWWW = null;
        }

        if (m_CurrentWWW != null)
        {
            m_preWWW = m_CurrentWWW;
			m_CurrentWWW = null;
        }

        System.GC.Collect();
		
		// With a progress screen, the target is kept in sNextScene and the Loading scene is opened
		// instead.
		if(withLoadingProgress)
		{
			sNextScene = nextScene;
			Application.LoadLevel("Loading");
		}
		else
		{			
			Application.LoadLevel(nextScene);
		}

        Network.isMessageQueueRunning = true;

        // Marks this as a plain load, as opposed to one made through LoadAddScene.
        ms_isAddScene = false;
	}

    /// <summary>
    /// Same teardown as LoadScene, but it always opens the Loading scene and sets ms_isAddScene to
    /// true.
    /// </summary>
    public static void LoadAddScene(string sdcardScene)
    {
        Network.isMessageQueueRunning = false;

        object[] sceneAry = Object.FindObjectsOfType(typeof(MonoBehaviour));
        foreach (object sc in sceneAry)
        {
            (sc as MonoBehaviour).StopAllCoroutines();
        }

        BeforeLoadScene();
        PlayerController.m_Players.Clear();

        if (m_preWWW != null)
        {
            m_preWWW.assetBundle.Unload(true);
            m_preWWW.Dispose();
            m_preWWW = null;
        }

        if (m_CurrentWWW != null)
        {
            m_preWWW = m_CurrentWWW;
            m_CurrentWWW = null;
        }

        sNextScene = sdcardScene;

        System.GC.Collect();

        Application.LoadLevel("Loading");
        ms_isAddScene = true;

        Network.isMessageQueueRunning = true;
    }

	/// <summary>
	/// Fills the first slot that is null or holds a destroyed object, since Unity compares
	/// destroyed objects equal to null. If obj is met before such a slot, nothing changes.
	/// </summary>
	public static void AddReceiver(GameObject obj)
	{
        //遍历，插入到空位处
        int nCount = m_ReceiverBeforeLoad.Count;
        for (int i = 0; i < nCount; i++) 
        {
            if (m_ReceiverBeforeLoad[i] == null)
            {
                m_ReceiverBeforeLoad[i] = obj;
                return;
            }
            else if (m_ReceiverBeforeLoad[i] == obj)
            {
                return;
            }
        }

        //没有空位，添加
		m_ReceiverBeforeLoad.Add(obj);
	}

    private static void BeforeLoadScene()
    {
        int nCount = m_ReceiverBeforeLoad.Count;
        for (int i = 0; i < nCount; i++)
        {
            if (m_ReceiverBeforeLoad[i] != null)
            {
                // SendMessage calls BeforeLoadNewScene on each component of the receiver that has
                // it.
                m_ReceiverBeforeLoad[i].SendMessage("BeforeLoadNewScene");
                m_ReceiverBeforeLoad[i] = null;
            }
        }
        // Cleared so each object must register again before the next load.
        m_ReceiverBeforeLoad.Clear();

        //为了不影响，临时添加销毁背景音乐
        SoundManager.DestroyBgMusic();
    }

    public static void GoToSceneByMapID(int mapid,int nOtherScene = 0)
    {
		// Set before the lookup, so it changes even when the map id is unknown.
		Hero.MyHero.GameMapId = mapid;
        GameMapBase map = GameConfig.Instance.GameMapDB.FindByMapID(mapid);
        if (map == null)
        {
            Debug.Log("ERROR  no map existed " + mapid);
            return;
        }

		// A positive nOtherScene replaces the map's own SceneID.
		if(nOtherScene > 0)
		{
			GoFuben(nOtherScene);
		}
		else
		{
			GoFuben(map.SceneID);
		}
		//如果isInSystemTeam = true，不是在系统组队地图，取消当前队伍组队状态
		if (TeamSystemManager.Instance.isInSystemTeam && Hero.MyHero.GetGameMapType() != (int)MapFT.MapFT_ReleaseTeamMap)
		{
			TeamSystemManager.Instance.isInSystemTeam = false;
		}
    }

    public static void GoFuben(int SceneId)
    {
		// Set before the lookup, like GameMapId; an unknown scene id stops here and loads nothing.
		Hero.MyHero.SceneMapId = SceneId;
		
        SceneInfo info = GameConfig.Instance.SceneInfoConfigs.FindSceneInfo(SceneId);
        if (info == null)
        {
            return;
        }
		//新手关后面多加引导标志
		if(SceneId == 401)
		{
			UITeachingData.instance.TeachingFightFlag = true;
			UITeachingData.instance.IsNeedTeaching = true;
			UITeachingData.instance.clear();
			UITeachingData.instance.curTeachingStage = TeachingStage.TeachingStage_Level;
		}
        // So every change made from a map or scene id goes through the Loading scene with
        // ms_isAddScene set.
        GameSceneManager.LoadAddScene(info.m_SceneName);
    }

}
