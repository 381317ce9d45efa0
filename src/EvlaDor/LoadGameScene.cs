/*
 * Builds the game scene on Start. It subscribes to multiplayer events and starts coroutines that
 * load common objects, the HUD or public-zone UI, the hero, pooled UI objects and the map's NPC
 * bundle. It also places the monster-position prefab named by m_MonsterPos. ms_loadStatus is false
 * from Awake until the basic load finishes; then SCENE_PRE_LOAD_FINISH is raised and, outside a
 * public zone, map entry is completed. Bodies for players who join later come through the same
 * LoadRole path as the hero's body, and each body is registered with RoomObjectController under
 * its id.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LoadGameScene : MonoBehaviour
{
    /// <summary>
    /// Static flag other code can read: it is reset in Awake and set true only at the end of
    /// LoadBasicItem.
    /// </summary>
    public static bool ms_loadStatus = false;
	
	private GameObject m_MP;
	
	/// <summary>
	/// An empty value skips monster-position loading entirely.
	/// </summary>
	public string m_MonsterPos = string.Empty;
	
	void Awake()
	{
		ms_loadStatus = false;
	}
	
	void Start ()
	{        
		// The handler is removed in OnDestroy; both calls go through MultiplayManager.Instance.
		MultiplayManager.Instance.onMPEvent += OnMPEventHandler;
		// LoadBasicItem and LoadNPC run as independent coroutines, so their steps can interleave.
		StartCoroutine(LoadBasicItem());
		
		StartCoroutine(LoadNPC());
	
        if(string.IsNullOrEmpty(m_MonsterPos))
		{
			return;
		}
		LoadMonsterPos(m_MonsterPos);
		
	}
	
	IEnumerator LoadNPC()
	{	
		#region 读取NPC数据						
		string strFormat = ResourcePath.GetPath() + "NPCPOS/NPC_{0}.assetBundle";
		string strFilePath = string.Empty;
		// For example, map 12 gives the file NPCPOS/NPC_12.assetBundle under ResourcePath, holding
		// an asset named NPC_12.
		strFilePath	= string.Format(strFormat, Hero.MyHero.GameMapId);
		WWW www = new WWW(strFilePath);
		yield return www;
		// On a download error the coroutine ends quietly and the map gets no NPC layout.
		if (www.error != null) 
		{
			www.Dispose();
			www = null;
			yield break;
		}
		
		AssetBundle assetBundle = www.assetBundle;
		www.Dispose(); 
		www = null;

		Object resObj = assetBundle.Load("NPC_"+Hero.MyHero.GameMapId, typeof(Object));
		// Unload(false) frees the bundle but keeps the loaded asset, so resObj can still be
		// instantiated.
		assetBundle.Unload(false);
		
		if (resObj != null)
		{
			GameObject NPCPos = Instantiate(resObj) as GameObject;
			
			if(NPCPos != null)
			{
				NPCPos.transform.localPosition =Vector3.zero;			
			}
		}
		#endregion	
		
		yield return new WaitForFixedUpdate();
	}
	
	
	IEnumerator LoadBasicItem()
	{
		// Each stage yields for one fixed update before the next starts.
		Instantiate(Resources.Load("RealCommon"));
		yield return new WaitForFixedUpdate();
		
		// A PublicZoneController in the scene selects the public-zone UI root; otherwise the HUD
		// root is used.
		if(PublicZoneController.Instance != null)
			Instantiate(Resources.Load("UIRootPublicZone"));
		else
			Instantiate(Resources.Load("UIRootHUD"));
		yield return new WaitForFixedUpdate();

		// This coroutine waits until the hero body exists before continuing.
		yield return StartCoroutine(LoadHero());
		
		List<GameObject> objs =new List<GameObject>();	
		
		// Outside public zones, 10 text-style objects and 5 item-name panels are run through
		// ObjectPool's create and destroy before the load is flagged done.
		if(PublicZoneController.Instance == null)
		{
			for(int i =0; i <10; i++)
			{
				 objs.Add(ObjectPool.poolHandle.CreateObject(GameLogicController.Instance.TextStylePre, Vector3.zero, Quaternion.identity, -1));
		
			}
			for(int i =0; i <objs.Count; i++)
			{
				ObjectPool.poolHandle.DestroyObject(objs[i]);			
			}
			objs.Clear();
		
			yield return new WaitForFixedUpdate();
		
			for(int i =0; i <5; i++)
			{
				 objs.Add(ObjectPool.poolHandle.CreateObject(GameLogicController.Instance.ItemNamePanel, Vector3.zero, Quaternion.identity, -1));		
			}
		
			for(int i =0; i <objs.Count; i++)
			{
				ObjectPool.poolHandle.DestroyObject(objs[i]);			
			}
		
			objs.Clear();
			yield return new WaitForFixedUpdate();
		
		}	
		// The order is: set the flag, raise the event, then finish entering the map only when not
		// in a public zone.
		ms_loadStatus = true;
		MultiplayManager.Instance.AddNewEvent(MPETypes.SCENE_PRE_LOAD_FINISH);
		if (!MultiplayManager.Instance.IsPubZone)
		{
			MultiplayManager.Instance.FinishEnterMap();
		}
		 yield return new WaitForFixedUpdate();
	}

	void OnDestroy()
	{
		MultiplayManager.Instance.onMPEvent -= OnMPEventHandler;
	}

	// another player who joins the room gets his body where the room's events find it (the hero has his own)
	void OnMPEventHandler(MPEventArgs args)
	{
		// Only join events for other players pass; the local hero's body comes from LoadHero.
		if (args.Type != MPETypes.PLAYER_JOIN || args.UID == Hero.MyHero.myRoleData.RoleID)
			return;
		Player player = MultiplayManager.Instance.GetPlayerByID(args.UID);
		// The callback reads player.PosX and PosZ when the body arrives, possibly several fixed
		// updates after the join.
		StartCoroutine(LoadRole(player.RoleType, player.myRoleData.Sex, body =>
		{
			body.GetComponent<RoleData>().RoleID = args.UID;
			body.transform.position = new Vector3(player.PosX, 0, player.PosZ);
			RoomObjectController.Instance.ObjectGameObject(args.UID, body, ROOMOBJ_TYPE.OBJ_TYPE_PLAYER);
		}));
	}

	// the local role's body, attached to Hero with the local player's input, which the bundle's other bodies (role models,
	// other players) have not, and handed to the room
	IEnumerator LoadHero()
	{
		// This returns LoadRole's enumerator directly, so LoadBasicItem's StartCoroutine drives
		// it. SetPlayerController runs before the input reads Hero.MyHero.heroController.
		return LoadRole(Hero.MyHero.RoleType, Hero.MyHero.Sex, heroObj =>
		{
			Hero.MyHero.heroObj = heroObj;
			Hero.MyHero.SetPlayerController(heroObj.GetComponent<PlayerController>());
			PlayerInput input = heroObj.AddComponent<PlayerInput>();
			input.m_PlayerCtrl = Hero.MyHero.heroController;
			input.CreateInputObject(Hero.MyHero.RoleType, Resources.Load("Joystick") as GameObject, Resources.Load("Touchpad") as GameObject);
			RoomObjectController.Instance.ObjectGameObject(Hero.MyHero.myRoleData.RoleID, heroObj, ROOMOBJ_TYPE.OBJ_TYPE_PLAYER);
		});
	}

	// a role's body from its role bundle (the asset index as InGameDummy counts it)
	IEnumerator LoadRole(int nRoleType, int nSex, System.Action<GameObject> onLoad)
	{
		// For example, role type 2 with sex 1 gives (1*2)+1+1021 = 1024. With sex 0 or 1, each
		// role type takes two consecutive ids.
		int nAssetId = (nRoleType - 1) * 2 + nSex + 1021;
		AssetHolder.Instance.PrepareRoleAsset(nAssetId);
		// This polls every fixed update with no time limit, and onLoad runs only once the prefab
		// is available.
		while (AssetHolder.Instance.GetRolePre(nAssetId) == null)
		{
			yield return new WaitForFixedUpdate();
		}
		onLoad(Instantiate(AssetHolder.Instance.GetRolePre(nAssetId)) as GameObject);
	}
	
	void LoadMonsterPos(string path)
	{
		// A cached prefab is placed at once; otherwise the asset is requested and MPGen polls for
		// it.
		GameObject MPPre = AssetHolder.Instance.GetMonsterPosPre(path);
		if(MPPre != null)
		{
			CreateMonsterPosGameObject(MPPre);		
		}
		else	
		{
			AssetHolder.Instance.PrepareMonsterPosAsset(path);
			StartCoroutine(MPGen(path));
		}
		
	}
	
	
	void CreateMonsterPosGameObject(GameObject assetObj)
	{
		if(assetObj == null)
		{
		    return;
		}

		// The instance comes from ObjectPool, takes this object's layer, and is parented here with
		// an identity local transform so it follows this object.
		m_MP = ObjectPool.poolHandle.CreateObject(assetObj, Vector3.zero, Quaternion.identity, -1);
		m_MP.SetActive(true);
		
		m_MP.layer = gameObject.layer;
		m_MP.transform.parent =transform;	
		
		m_MP.transform.localPosition =Vector3.zero;
		m_MP.transform.localScale =Vector3.one;
		m_MP.transform.localRotation =Quaternion.identity;
	}
	
	IEnumerator MPGen( string path)
	{
		// The first check comes after half a second, then every fixed update until the prefab
		// exists.
		yield return new WaitForSeconds(0.5f);
		
		GameObject  MPPre = AssetHolder.Instance.GetMonsterPosPre(path);
		while(MPPre == null)
		{
			yield return new WaitForFixedUpdate();		
			MPPre = AssetHolder.Instance.GetMonsterPosPre(path);
		}
		
		if(MPPre != null)
		{
			CreateMonsterPosGameObject(MPPre);
		}
		yield return null;
	}
		
}
