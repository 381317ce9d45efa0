/*
 * Loads prefabs and other objects from asset bundles over WWW, caches them by a generated name,
 * and spawns pooled effects from that cache. Each Prepare* method turns an id into a key, stores
 * the key with a null value to mark the load as pending, raises the static ms_loadStatus counter
 * and starts LoadAssetBundle or LoadObjectAssetBundle. Those coroutines fill in the value and
 * lower the counter whether the download succeeds or fails. Get* and Has* methods read the two
 * dictionaries, so a Get* returns null both for an unknown key and for one still loading. Effect
 * playback uses a cached prefab, waits on a pending one, or loads it first, then hands the spawned
 * object to an EffectTimeMgr.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AssetHolder : MonoBehaviour {
	// effect ids (ES assets) named in code; PrepareESAsset ignores ids <= 0
	public enum E_ESASSET
	{
		ARCEFFECT = 1,
	}

	// static loading flag
	public static int ms_loadStatus = 0;
	/// <summary>
	/// The counter starts at 1 in Awake and is lowered by ChangeLoadStatus four seconds after
	/// Start, so this stays false for at least those four seconds even if nothing is requested, and
	/// each pending Prepare* load adds one more. Example: Awake gives 1, two Prepare calls give 3,
	/// and two finished loads plus the timer bring it to 0, so this returns true.
	/// </summary>
	public static bool IsLoadFinish() {
		return ms_loadStatus <= 0;
	}

	/// <summary>
	/// Keys from every category share this dictionary. The Generate*Name prefixes keep them apart,
	/// while monster keys are bare numbers and monster-position keys are the caller's path. A key
	/// mapped to null means requested but not loaded: still pending, failed, or cleared by
	/// BeforeLoadNewScene.
	/// </summary>
	private Dictionary<string, GameObject> m_CommonAsset = new Dictionary<string, GameObject>();
	/// <summary>
	/// Uses the same pending-null rule as m_CommonAsset, and holds only the sound assets loaded
	/// through LoadObjectAssetBundle.
	/// </summary>
	private Dictionary<string, Object> m_CommonObjectAsset = new Dictionary<string, Object>();

	/// <summary>
	/// Set in Awake and cleared in OnDestroy, so if there is more than one AssetHolder the most
	/// recently awakened one is returned.
	/// </summary>
	private static AssetHolder mInstance;
	public static AssetHolder Instance {
		get {
			return mInstance;
		}
	}

	void Start()
	{
		// register GameSceneManager receiver
		GameSceneManager.AddReceiver(gameObject);

		if(GameLoginRoot.Instance == null)
		{                   
			// IsOk is set before the coroutine starts, so any later AssetHolder that sees the same
			// DontDeotroyInstance skips the material load even while it is still running.
			if(DontDeotroyInstance.m_Instance.IsOk == false)
			{
				// when the Dont Destroys objects haven't been loaded, prepare them
				DontDeotroyInstance.m_Instance.IsOk = true;
				
				// load materials
				StartCoroutine(LoadMaterials());					
			}
			
			// when it is not public zone, load the drop assets
            if (MultiplayManager.Instance.IsPubZone == false)
            {
                // Drops 1 to 19 become keys DP101 to DP119, and each call raises ms_loadStatus by
                // one.
                for (int n = 1; n <= m_nDropNum; n++)
                {
                    PrepareDropAsset(n);
                }
            }            			
		}
        // Pairs with the increment in Awake; the delay keeps IsLoadFinish false for four seconds.
        Invoke("ChangeLoadStatus", 4.0f);
	}

    /// <summary>
    /// Awake runs before Start, so the counter is already 1 before Start queues its loads; this
    /// also discards any count left from an earlier instance.
    /// </summary>
    void Awake() {
        mInstance = this;
        // init loader status flag
        ms_loadStatus = 0;
        ms_loadStatus++;
    }

	void OnDestroy() {
		// reset static value
		ms_loadStatus = 0;
		mInstance = null;
	}
	// change the load status
	void ChangeLoadStatus()
	{
		ms_loadStatus--;
	}
	
	private const int m_nDropNum = 19;
	
	/// <summary>
	/// Downloads four bundles named 501 to 504 from GetMtlPath, loads the asset with the same name
	/// from each, and hands it to DontDeotroyInstance. The first download error ends the whole
	/// loop, so later numbers are not tried, and this coroutine never touches ms_loadStatus.
	/// </summary>
	public IEnumerator LoadMaterials(){
		for(int i = 0; i < 4; ++i)
		{
			string strName = (501 + i).ToString();
			string url = DontDeotroyInstance.m_Instance.GetMtlPath + strName + ".assetBundle";
			WWW tmp_www = new WWW(url);
			
			yield return tmp_www;
			
			if(tmp_www.error != null)
			{
				tmp_www.Dispose();
				tmp_www = null;
				yield break;
			}
			
			AssetBundle tmp_assetBundle = tmp_www.assetBundle;
	        tmp_www.Dispose();
	        tmp_www = null;
			
	        Object assetObj = tmp_assetBundle.Load(strName, typeof(Object));
	
	        // Unload(false) drops the bundle's data but keeps assetObj, which was already loaded
	        // from it.
	        tmp_assetBundle.Unload(false);
			
			DontDeotroyInstance.m_Instance.AddDontDestroyObject(strName, assetObj);
		}
	}
	
	// dispose assets when the scene is loaded
	EffectTimeMgr m_effectTimeMgr = null;
	/// <summary>
	/// Destroys every cached asset object with DestroyImmediate(..., true), which removes the asset
	/// itself, then asks Unity to free unused assets and runs a GC. Keys are kept with null values,
	/// so afterwards every Get* returns null for them.
	/// </summary>
	void BeforeLoadNewScene() {
		// Clear Assets on Object pool
		ObjectPool.poolHandle.DestroyAllObject();

		if(m_CommonAsset.Count > 0)
		{
			// Keys are copied first because writing a value while enumerating Keys would
			// invalidate the enumerator.
			string[] arrKeys = new string[m_CommonAsset.Count];
			m_CommonAsset.Keys.CopyTo(arrKeys, 0);
			foreach(string strKey in arrKeys)
			{
				if(m_CommonAsset.ContainsKey(strKey) &&
					m_CommonAsset[strKey] != null)
				{
					Object.DestroyImmediate(m_CommonAsset[strKey], true);
					m_CommonAsset[strKey] = null;
				}			
			}
		}

		if(m_CommonObjectAsset.Count > 0)
		{
			string[] arrKeys = new string[m_CommonObjectAsset.Count];
			m_CommonObjectAsset.Keys.CopyTo(arrKeys, 0);
			foreach(string strKey in arrKeys)
			{
				if(m_CommonObjectAsset.ContainsKey(strKey) &&
					m_CommonObjectAsset[strKey] != null)
				{
					Object.DestroyImmediate(m_CommonObjectAsset[strKey], true);
					m_CommonObjectAsset[strKey] = null;
				}			
			}
		}
		
		Resources.UnloadUnusedAssets();
		System.GC.Collect();
	}
	
	/// <summary>
	/// Shared loader for all GameObject categories. The URL is path + name + .assetBundle, and the
	/// asset inside must have the same name as the bundle. The error branch and the success branch
	/// each lower ms_loadStatus once, matching the increment made by the Prepare* caller; on error
	/// the key keeps its null value.
	/// </summary>
	IEnumerator LoadAssetBundle(string assetPath, string assetName){
		
		string url = assetPath + assetName + ".assetBundle";
		WWW tmp_www = new WWW(url);
		
		yield return tmp_www;
		
		if(tmp_www.error != null)
		{
			Debug.Log(url);
			tmp_www.Dispose();
			tmp_www = null;
			
			// reduce loader status
			ms_loadStatus--;
			
			yield break;
		}
		
		
		AssetBundle tmp_assetBundle = tmp_www.assetBundle;
        tmp_www.Dispose();
        tmp_www = null;
		
        // as GameObject yields null when no GameObject of that name is found, which leaves the key
        // looking pending.
        GameObject assetObj = tmp_assetBundle.Load(assetName, typeof(GameObject)) as GameObject;

        tmp_assetBundle.Unload(false);
		
		m_CommonAsset[assetName] = assetObj;
		
		// reduce loader status
		ms_loadStatus--;
		
		yield return null;
	}
		
	/// <summary>
	/// Follows the same flow as LoadAssetBundle but keeps the loaded Object untyped and stores it
	/// in m_CommonObjectAsset; PrepareSoundAsset uses it.
	/// </summary>
	IEnumerator LoadObjectAssetBundle(string assetPath, string assetName){
		string url = assetPath + assetName + ".assetBundle";
		WWW tmp_www = new WWW(url);
		
		yield return tmp_www;
		
		if(tmp_www.error != null)
		{
			Debug.Log(url);
			tmp_www.Dispose();
			tmp_www = null;
			
			// reduce loader status
			ms_loadStatus--;

			yield break;
		}
		
		
		AssetBundle tmp_assetBundle = tmp_www.assetBundle;
        tmp_www.Dispose();
        tmp_www = null;
		
        Object assetObj = tmp_assetBundle.Load(assetName, typeof(Object));

        tmp_assetBundle.Unload(false);
			
		
		m_CommonObjectAsset[assetName] = assetObj;
		// reduce loader status
		ms_loadStatus--;

		yield return null;
	}
		
	/// <summary>
	/// Ids of 0 or below are ignored, and an id already requested, loaded or not, is not loaded
	/// again. Example: nid 5 gives key BT_80005, loaded from GetBulletPath.
	/// </summary>
	public void PrepareBulletAsset(int nid)
	{
		if(nid <= 0)
		{
			return;
		}
		
		string strName = GenerateBulletName(nid);
		if(m_CommonAsset.ContainsKey(strName))
		{
			return;
		}
		
		// The null entry is added before the coroutine starts, so a second call in the same frame
		// returns at the ContainsKey check above.
		m_CommonAsset.Add(strName, null);
		ms_loadStatus++;

		StartCoroutine(LoadAssetBundle(DontDeotroyInstance.m_Instance.GetBulletPath, strName));
		
	}
	
	public GameObject GetBulletPre(int nid)
	{
		string strDataName = GenerateBulletName(nid);
		
		GameObject BulletPre = null;
		bool bFind = m_CommonAsset.TryGetValue(strDataName, out BulletPre);
		if(bFind == true)
		{
			return BulletPre;
		}
		
		return null;
	}

	public void PrepareNPCAsset(int nid)
	{
		if(nid <= 0)
		{
			return;
		}
		
		string strName = GenerateNPCName(nid);
		if(m_CommonAsset.ContainsKey(strName))
		{
			return;
		}

		m_CommonAsset.Add(strName, null);
		ms_loadStatus++;

		StartCoroutine(LoadAssetBundle(DontDeotroyInstance.m_Instance.GetNPCPath, strName));

	}
	
	public GameObject GetNPCPre(int nid)
	{
		string strDataName = GenerateNPCName(nid);
		
		GameObject BulletPre = null;
		bool bFind = m_CommonAsset.TryGetValue(strDataName, out BulletPre);
		if(bFind == true)
		{
			return BulletPre;
		}
		
		return null;
	}

	/// <summary>
	/// Returns true only once the prefab is loaded, and false for a pending key; CanWaitMonsterPre
	/// and HasHolyAsset instead accept pending keys.
	/// </summary>
	public bool HasNPCPre(int nn)
	{
		string strName = GenerateNPCName(nn);
		if(m_CommonAsset.ContainsKey(strName) &&
			m_CommonAsset[strName] != null)
		{
			
			return true;
		}
		return false;
		
	}
		
	/// <summary>
	/// Takes the bundle name directly, with no id check and no prefix, so the caller's string is
	/// both the key and the file name under GetWpEffectPath.
	/// </summary>
	public void PrepareWpEffect( string assetName)
	{
		if(m_CommonAsset.ContainsKey(assetName))
		{
			return;
		}
		
		ms_loadStatus++;
        m_CommonAsset.Add(assetName, null);
		StartCoroutine(LoadAssetBundle(DontDeotroyInstance.m_Instance.GetWpEffectPath, assetName));
		

	}
	
	public GameObject GetWpEffectPre(string assetName)
	{
		GameObject WpEffectPre = null;
		bool bFind = m_CommonAsset.TryGetValue(assetName, out WpEffectPre);
		if(bFind == true)
		{
			return WpEffectPre;
		}
		
		return null;
	}

	public bool HasWpEffectPre(string nn)
	{
		if(m_CommonAsset.ContainsKey(nn) &&
			m_CommonAsset[nn] != null)
		{
			return true;
		}
		return false;
	}
	
	public void PrepareESAsset(int nid)
	{
		if(nid <= 0)
			return;	
		
		string strName = GenerateEffectName(nid);
		if(m_CommonAsset.ContainsKey(strName))
		{
			return;
		}
		ms_loadStatus++;
        m_CommonAsset.Add(strName, null);
		StartCoroutine(LoadAssetBundle(DontDeotroyInstance.m_Instance.GetEsPath, strName));
		

	}
	
	public GameObject GetESPre(int nid)
{
		string strName = GenerateEffectName(nid);
	
		GameObject EsPre = null;
		bool bFind = m_CommonAsset.TryGetValue(strName, out EsPre);
		if(bFind == true)
		{
			return EsPre;
		}
		
		return null;
	}
	
	public void PrepareWingAsset(int nid)
	{
		if(nid <= 0)
			return;	
		
		string strName = GenerateWingName(nid);
		if(m_CommonAsset.ContainsKey(strName))
		{
			return;
		}
		ms_loadStatus++;
        m_CommonAsset.Add(strName, null);
		StartCoroutine(LoadAssetBundle(DontDeotroyInstance.m_Instance.GetWingPath, strName));
		

	}
	
	public GameObject GetWingPre(int nid)
	{
		GameObject wingObj = null;
		
		string strName = GenerateWingName(nid);
	
		bool bFind = m_CommonAsset.TryGetValue(strName, out wingObj);
		if(bFind == true)
		{
			return wingObj;
		}
		
		return null;
	}
	
	public void PrepareDropAsset(int nid)
	{
		if(nid <= 0)
			return;	
		
		string strName = GenerateDropName(nid);
		if(m_CommonAsset.ContainsKey(strName))
		{
			return;
		}
		ms_loadStatus++;
        m_CommonAsset.Add(strName, null);
		StartCoroutine(LoadAssetBundle(DontDeotroyInstance.m_Instance.GetDropPath, strName));
		

	}
	
	public GameObject GetDropObject(int nid)
	{
		GameObject drop010Obj = null;
		
		string strName = GenerateDropName(nid);
	
		bool bFind = m_CommonAsset.TryGetValue(strName, out drop010Obj);
		if(bFind == true)
		{
			return drop010Obj;
		}
		
		return null;
	}

	public void PrepareBFAsset(int nid)
	{
		if(nid <= 0)
			return;	
		
		string strName = GenerateBuffName(nid);
		if(m_CommonAsset.ContainsKey(strName))
		{
			return;
		}
		ms_loadStatus++;
        m_CommonAsset.Add(strName, null);
		StartCoroutine(LoadAssetBundle(DontDeotroyInstance.m_Instance.GetBfPath, strName));
		

	}
	
	public GameObject GetBFPre(int nid)
	{
		GameObject bfObj = null;

        string strName = GenerateBuffName(nid);
	
		bool bFind = m_CommonAsset.TryGetValue(strName, out bfObj);
		if(bFind == true)
		{
			return bfObj;
		}
		
		return null;
	}

    /// <summary>
    /// Reads from the same GetBfPath folder as PrepareBFAsset but names the file with a 3000
    /// offset: nid 5 gives BF3005 here and BF2005 there.
    /// </summary>
    public void PrepareBF3Asset(int nid)
    {
        if (nid <= 0)
            return;

        string strName = GenerateBuff3Name(nid);
        if (m_CommonAsset.ContainsKey(strName))
        {
            return;
        }
        ms_loadStatus++;
        m_CommonAsset.Add(strName, null);
        StartCoroutine(LoadAssetBundle(DontDeotroyInstance.m_Instance.GetBfPath, strName));


    }

    public GameObject GetBF3Pre(int nid)
    {
        GameObject bfObj = null;

        string strName = GenerateBuff3Name(nid);

        bool bFind = m_CommonAsset.TryGetValue(strName, out bfObj);
        if (bFind == true)
        {
            return bfObj;
        }

        return null;
    }
	
	public void PrepareSpriteAsset(int nid)
	{
		if(nid <= 0)
			return;	
		
		string strName = GenerateSpriteName(nid);
		
		if(m_CommonAsset.ContainsKey(strName))
		{
			return;
		}
		
		ms_loadStatus++;
        m_CommonAsset.Add(strName, null);
		StartCoroutine(LoadAssetBundle(DontDeotroyInstance.m_Instance.GetSpPath, strName));
	}

	public GameObject GetSpritePre(int nid)
	{
		GameObject SpObj = null;

		string strName = GenerateSpriteName(nid);
	
		bool bFind = m_CommonAsset.TryGetValue(strName, out SpObj);
		if(bFind == true)
		{
			return SpObj;
		}
		
		return null;
	}
	
	/// <summary>
	/// nid 12 gives SU3012.
	/// </summary>
	private string GenerateSoundName(int nID) {
		return "SU" + (3000 + nID).ToString();
	}
	
	public void PrepareSoundAsset(int nid)
	{
		if(nid <= 0)
			return;	
		
		string strName = GenerateSoundName(nid);
		if(m_CommonObjectAsset.ContainsKey(strName))
		{
			return;
		}
		
		ms_loadStatus++;
		m_CommonObjectAsset.Add(strName, null);
		StartCoroutine(LoadObjectAssetBundle(DontDeotroyInstance.m_Instance.GetSoundPath, strName));
	}

	public Object GetSoundPre(int nid)
	{
		Object soundObj = null;
		
		string strName = GenerateSoundName(nid);
		bool bFind = m_CommonObjectAsset.TryGetValue(strName, out soundObj);
		if(bFind == true)
		{
			return soundObj;
		}
		
		return null;
	}
	
	public void PrepareWeaponAsset(int nid)
	{
		if(nid <= 0)
			return;	
		
		string strName = GenerateWeaponName(nid);
		if(m_CommonAsset.ContainsKey(strName))
		{
			return;
		}
		
		ms_loadStatus++;
        m_CommonAsset.Add(strName, null);
		StartCoroutine(LoadAssetBundle(DontDeotroyInstance.m_Instance.GetWeaponPath, strName));
	}

	public GameObject GetWeaponPre(int nid)
	{
		GameObject weaponObj = null;
		
		string strName = GenerateWeaponName(nid);
		bool bFind = m_CommonAsset.TryGetValue(strName, out weaponObj);
		if(bFind == true)
		{
			return weaponObj;
		}
		
		return null;
	}
	
	public void PrepareMonsterPosAsset(string path)
	{
		if(m_CommonAsset.ContainsKey(path))
		{
			return;
		}
		
		ms_loadStatus++;
        m_CommonAsset.Add(path, null);
		StartCoroutine(LoadAssetBundle(DontDeotroyInstance.m_Instance.GetMPPath, path));
	}

	public GameObject GetMonsterPosPre(string path)
	{
		GameObject monsterPos = null;
		
		bool bFind = m_CommonAsset.TryGetValue(path, out monsterPos);
		if(bFind == true)
		{
			return monsterPos;
		}
		
		return null;
	}
	
	public void PrepareMonsterAsset(int nid)
	{
		if(nid <= 0)
			return;	
		
		string strName = GenerateMonsterName(nid);
		if(m_CommonAsset.ContainsKey(strName))
		{
			return;
		}
		
		ms_loadStatus++;
        m_CommonAsset.Add(strName, null);
		StartCoroutine(LoadAssetBundle(DontDeotroyInstance.m_Instance.GetMonsterPath, strName));
	}

	public GameObject GetMonsterPre(int nid)
	{
		GameObject monsterPre = null;
		
		string strName = GenerateMonsterName(nid);
		bool bFind = m_CommonAsset.TryGetValue(strName, out monsterPre);
		if(bFind == true)
		{
			return monsterPre;
		}
		
		return null;
	}
	
	/// <summary>
	/// Returns true as soon as the monster has been requested, even while its load is pending;
	/// GetMonsterPre still returns null until the load finishes.
	/// </summary>
	public bool CanWaitMonsterPre(int nid)
	{
		string strName = GenerateMonsterName(nid);
		if(m_CommonAsset.ContainsKey(strName))
		{
			return true;
		}
		return false;
	}
	
	public void PrepareRoleAsset(int nid)
	{
		if(nid <= 0)
			return;	
		
		string strName = GenerateRoleName(nid);
		if(m_CommonAsset.ContainsKey(strName))
		{
			return;
		}
		
		ms_loadStatus++;
        m_CommonAsset.Add(strName, null);
		StartCoroutine(LoadAssetBundle(DontDeotroyInstance.m_Instance.GetRolePath, strName));
	}

	public GameObject GetRolePre(int nid)
	{
		GameObject RolePre = null;
		
		string strName = GenerateRoleName(nid);
		bool bFind = m_CommonAsset.TryGetValue(strName, out RolePre);
		if(bFind == true)
		{
			return RolePre;
		}
		
		return null;
	}
	
	/// <summary>
	/// Picks one of three paths for key ES(6000+effectId). A loaded prefab plays at once, a pending
	/// key waits in WaitingPlayEffect, and an unknown key is loaded by LoadAndPlayEffect and then
	/// played. Unlike PrepareESAsset, id 0 is accepted here (key ES6000); only negative ids are
	/// dropped.
	/// </summary>
	public void PlayEffectOnObject(GameObject targetObj, int effectId, Vector3 vPos, float tm)
	{
		if(effectId < 0)
			return;	
		
		string strName = GenerateEffectName(effectId);
		if(m_CommonAsset.ContainsKey(strName))
		{
			if(m_CommonAsset[strName] != null)
			{
				RealPlayEffect(effectId, m_CommonAsset[strName], targetObj, vPos, tm);
				
			}
			else
			{
				StartCoroutine(WaitingPlayEffect(targetObj, effectId, vPos, tm));
			}
			
		}
		else
		{
			StartCoroutine(LoadAndPlayEffect(targetObj, effectId, vPos, tm));
		}
	}
	
	public void AddEffectOnObject_NVIDIA(GameObject targetObj, int effectId, Vector3 vPos, float tm)
	{
		if(effectId < 0)
			return;	
		
		string strName = GenerateEffectName(effectId);
		if(m_CommonAsset.ContainsKey(strName))
		{
				// Any existing key goes straight through, including one whose value is still null;
				// this method has no waiting path.
				RealAddAndPlayEffect_NVIDIA(effectId, m_CommonAsset[strName], targetObj, vPos, tm);
		}
		else
		{
			StartCoroutine(LoadAndPlayEffect_NVIDIA(targetObj, effectId, vPos, tm));
		}

	}
	
	private string GenerateSpriteName(int nID) {
		return "SP" + (30000+nID).ToString();
	}
			
	private string GenerateEffectName(int nID) {
		return "ES" + (6000+nID).ToString();
	}
	
	private string GenerateWingName(int nID) {
		return "wing" + (1000 + nID).ToString();
	}
	
	private string GenerateBuffName(int nID) {
		return "BF" + (2000+nID).ToString();
	}

    private string GenerateBuff3Name(int nID)
    {
        return "BF" + (3000 + nID).ToString();
    }

	private string GenerateBulletName(int nID) {
		return "BT_" + (80000+nID).ToString();
	}

	private string GenerateDropName(int nID) {
		return "DP" + (100 + nID).ToString();
	}
	
	private string GenerateWeaponName(int nID) {
		return "WP" + (10000 + nID).ToString();
	}
		
	/// <summary>
	/// Monster keys are the bare number, so 42 gives "42" with no prefix.
	/// </summary>
	private string GenerateMonsterName(int nID) {
		return nID.ToString();
	}

    private string GenerateRoleName(int nID)
    {
        return "RO"+nID.ToString();
	}
	
    public string GenerateNPCName(int nID)
    {
        return "NPC"+nID.ToString();
	}
	
	/// <summary>
	/// The key is added before the download, so later PlayEffectOnObject calls take the waiting
	/// path instead of coming here again, where Add would throw on the duplicate key. This load is
	/// not counted in ms_loadStatus, and on a download error the key keeps its null value.
	/// </summary>
	IEnumerator LoadAndPlayEffect(GameObject targetObj, int effectId, Vector3 vPos, float tm)
	{
		//bounding to eliminate the double load
		string strName = GenerateEffectName(effectId);
		m_CommonAsset.Add(strName , null);
		
		string url = DontDeotroyInstance.m_Instance.GetEsPath + strName + ".assetBundle";
		WWW tmp_www = new WWW(url);
		
		yield return tmp_www;
		
		if(tmp_www.error != null)
		{
			tmp_www.Dispose();
			tmp_www = null;
			
			yield break;
		}
		
		AssetBundle tmp_assetBundle = tmp_www.assetBundle;
		
        tmp_www.Dispose();
        tmp_www = null;
		
        GameObject assetObj = tmp_assetBundle.Load(strName, typeof(GameObject)) as GameObject;

        tmp_assetBundle.Unload(false);
			
		m_CommonAsset[strName] = assetObj;
		
		RealPlayEffect(effectId, assetObj, targetObj, vPos, tm);
		yield return null;
	}
	
	IEnumerator LoadAndPlayEffect_NVIDIA(GameObject targetObj, int effectId, Vector3 vPos, float tm)
	{
		//bounding to eliminate the double load
		string strName = GenerateEffectName(effectId);
		m_CommonAsset.Add(strName , null);
		
		string url = DontDeotroyInstance.m_Instance.GetEsPath + strName + ".assetBundle";
		WWW tmp_www = new WWW(url);
		
		yield return tmp_www;
		
		if(tmp_www.error != null)
		{
			tmp_www.Dispose();
			tmp_www = null;
			
			yield break;
		}
		
		AssetBundle tmp_assetBundle = tmp_www.assetBundle;
		
        tmp_www.Dispose();
        tmp_www = null;
		
        GameObject assetObj = tmp_assetBundle.Load(strName, typeof(GameObject)) as GameObject;

        tmp_assetBundle.Unload(false);
			
		m_CommonAsset[strName] = assetObj;
		
		RealAddAndPlayEffect_NVIDIA(effectId, assetObj, targetObj, vPos, tm);
		yield return null;
	}

	/// <summary>
	/// Polls once per fixed update and gives up after 180 waits, which is about 3.6 s at a 0.02 s
	/// fixed step. If the load never stores a prefab, this ends by timeout without playing.
	/// </summary>
	IEnumerator WaitingPlayEffect(GameObject targetObj, int effectId, Vector3 vPos, float tm)
	{
		string strName = GenerateEffectName(effectId);

		short nCount = 0;
		
		while(m_CommonAsset[strName] == null)
		{
			nCount++;
			if(nCount > 180)
				yield break;
			yield return new WaitForFixedUpdate();
		}
		
		RealPlayEffect(effectId, m_CommonAsset[strName], targetObj, vPos, tm);
		yield return null;
	}
	
	/// <summary>
	/// vPos is an offset added to the target's world position, or used as the world position when
	/// there is no target. Before spawning, CheckHasEffect(nid, tm) is called on the target's
	/// EffectTimeMgr, or on the shared m_effectTimeMgr for effects with no target, and a true
	/// answer skips the spawn. The spawned object is parented to the target so it moves with it.
	/// </summary>
	void RealPlayEffect(int nid, GameObject EffectPre, GameObject targetObj, Vector3 vPos, float tm)
	{
		Vector3 vPosA = vPos;
		
		if(targetObj != null)
		{
			vPosA += targetObj.transform.position;
			
			EffectTimeMgr effectTimeMgr = targetObj.GetComponent<EffectTimeMgr>();
			if(effectTimeMgr != null)
			{
				if(effectTimeMgr.CheckHasEffect(nid, tm) == true)
				{
					return;
				}
			}
		
		}
		else
		{
			if(m_effectTimeMgr != null)
			{
				if(m_effectTimeMgr.CheckHasEffect(nid, tm) == true)
				{
					return;
				}
			}
		}

		GameObject effectObj = ObjectPool.poolHandle.CreateObject(EffectPre, vPosA, Quaternion.identity);
		if(targetObj != null)
		{
			effectObj.transform.parent = targetObj.transform;
		}
		
		MgrAddEffectTime(nid, targetObj, effectObj, tm);
	}
	
	/// <summary>
	/// Spawns without any CheckHasEffect test and registers the effect under nid + nvdiaEffID. The
	/// counter rises after each spawn and wraps from above 20000000 back to 10000000, so nid 5 is
	/// registered as 10000005, then 10000006, and so on.
	/// </summary>
	void RealAddAndPlayEffect_NVIDIA(int nid, GameObject EffectPre, GameObject targetObj, Vector3 vPos, float tm)
	{
		Vector3 vPosA = vPos;
		
		vPosA += targetObj.transform.position;
		
		GameObject effectObj = ObjectPool.poolHandle.CreateObject(EffectPre, vPosA, Quaternion.identity);
		if(effectObj != null && targetObj != null)
		{
			effectObj.transform.parent = targetObj.transform;
			
			MgrAddEffectTime(nid + nvdiaEffID, targetObj, effectObj, tm);
			nvdiaEffID++;
			
			if(nvdiaEffID > 20000000)
				nvdiaEffID = 10000000;
		}
		
	}
	
	private int nvdiaEffID = 10000000;

	/// <summary>
	/// An effect with a parent is tracked by an EffectTimeMgr that is added to that parent on first
	/// use. An effect without one goes to a single manager on a new GameObject named EffectTimeMgr,
	/// created on first use and kept in m_effectTimeMgr.
	/// </summary>
	void MgrAddEffectTime(int nid, GameObject parentObj, GameObject effectObj, float tm)
	{
		if(parentObj != null)
		{
			EffectTimeMgr effectTimeMgr = parentObj.GetComponent<EffectTimeMgr>();
			if(effectTimeMgr == null)
			{
				effectTimeMgr = parentObj.AddComponent("EffectTimeMgr") as EffectTimeMgr;
			}
			effectTimeMgr.AddEffectTime(nid, effectObj, tm);
		}
		else
		{
			if(m_effectTimeMgr == null)
			{
				GameObject mgrObj = new GameObject("EffectTimeMgr");
				m_effectTimeMgr = mgrObj.AddComponent("EffectTimeMgr") as EffectTimeMgr;
			}
			m_effectTimeMgr.AddEffectTime(nid, effectObj, tm);
		}
	}
		
	/// <summary>
	/// Checks only the key, so a holy asset that is still loading counts as present.
	/// </summary>
	public bool HasHolyAsset(int nid)
	{
		string strName = GenerateHolyName(nid);
		if(m_CommonAsset.ContainsKey(strName))
		{
			return true;
		}
		return false;
	}

	public void PrepareHolyAsset(int nid)
	{
		if(nid <= 0)
			return;	
		
		string strName = GenerateHolyName(nid);
		if(m_CommonAsset.ContainsKey(strName))
		{
			return;
		}
		
		ms_loadStatus++;
        m_CommonAsset.Add(strName, null);
		StartCoroutine(LoadAssetBundle(DontDeotroyInstance.m_Instance.GetHolyPath, strName));
	}

    public GameObject GetHolyPre(int nid)
    {
		GameObject holyObj = null;
		
		string strName = GenerateHolyName(nid);
	
		bool bFind = m_CommonAsset.TryGetValue(strName, out holyObj);
		if(bFind == true)
		{
			return holyObj;
		}
		
		return null;
    }
	
  /// <summary>
  /// nid 3 gives holy103.
  /// </summary>
  private string GenerateHolyName(int nID) {
    return "holy" + (100 + nID).ToString();
  }
}
