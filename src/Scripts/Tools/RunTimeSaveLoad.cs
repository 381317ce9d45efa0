/*
 * Tool that copies the local transforms of a hierarchy to a static clipboard and applies them
 * back, in the editor as well as in play mode. Ticking Save walks the hierarchy depth first and
 * stores each transform's position, rotation and scale. Each entry is keyed by a
 * CryptHelper.UserMd5 hash of the transform's dotted full path plus its sibling index, and the map
 * is published as s_clipboarddata. Ticking Recover walks this object's hierarchy the same way and
 * applies every entry that matches. Non-root objects whose names contain Clone are skipped
 * together with their subtrees.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One saved transform holds its local position, rotation and scale plus the path key and its hash;
/// nID records the instance ID at save time and is not read when loading.
/// </summary>
[System.Serializable]
public class EDATA
{
	public int nID;
	public string strName;
	public string strMD5;
	public Vector3 pos;
	public Quaternion rot;
	public Vector3 scale;
}



[ExecuteInEditMode]
public class RunTimeSaveLoad : MonoBehaviour
{
	public bool Save = false;
	public bool Recover = false;
	
	public Dictionary<string, EDATA> m_saveData = new Dictionary<string, EDATA>();
	public Dictionary<string, EDATA> m_loadData = new Dictionary<string, EDATA>();
	
	/// <summary>
	/// Static, so the copy outlives this component. Because keys include the path up to the scene
	/// root, only transforms with the same path and sibling indices match.
	/// </summary>
	public static Dictionary<string, EDATA> s_clipboarddata;
	public static string s_curclipboardName;
	void Update()
	{
		if (Save)
		{
			Save = false;
			m_saveData.Clear();
			
			Debug.Log("Start save : "+gameObject.name);
			
			num =  0;
			int totalNum = StartSaveFrom(gameObject.transform , true , 0);
			s_curclipboardName = gameObject.name;
			s_clipboarddata = m_saveData;
			
			Debug.Log("Save finish Count:"+totalNum );
		}
		
	
		if( Recover )
		{
			Recover = false;
			
			// m_loadData becomes the clipboard dictionary itself, not a copy.
			m_loadData = s_clipboarddata;
			num =  0;
			
			
			Debug.Log("Start load : "+s_curclipboardName);
			
			int totalNum = StartLoad(gameObject.transform  , true ,0);
			Debug.Log("load finish"+totalNum );
		}
	}
	
	private int num = 0;

	public EDATA  GetData(  Transform trans , int nNumID )
	{
		EDATA ret = new EDATA();
		ret.nID = trans.GetInstanceID();
		ret.pos = trans.localPosition;
		ret.scale = trans.localScale;
		ret.rot = trans.localRotation;

		// For a third child Arm under Body under the scene root Hero, the key is Hero.Body.Arm2;
		// the walked root itself always uses index 0.
		ret.strName = GetFullName(trans) + nNumID.ToString();
		ret.strMD5 = CryptHelper.UserMd5(ret.strName);

		return ret;
	}
	
	public int StartSaveFrom( Transform trans , bool isRoot = false , int nNumID = 0)
	{
		int nNum = 0;
		if (trans.name.Contains("Clone") && !isRoot)
			return nNum;

		for (int i = 0; i < trans.childCount; i++)
		{
			Transform child = trans.GetChild(i);
			nNum += StartSaveFrom(child , false , i);
		}
		EDATA data = GetData(  trans , nNumID );
		// Assignment rather than Add, so a key that repeats is overwritten by the later transform,
		// and a parent is written after its children.
		m_saveData[data.strMD5] = data;
		// Counts this transform plus every saved descendant; skipped Clone subtrees add 0.
		return nNum + 1;
	}
	
	public int StartLoad(Transform trans , bool isRoot = false , int nNumID = 0)
	{
		int nNum = 0;
		
		if (trans.name.Contains("Clone") && !isRoot)
			return nNum;

		for (int i = 0; i < trans.childCount; i++)
		{
			Transform child = trans.GetChild(i);
			nNum += StartLoad( child , false , i);
		}
		
		string strName = GetFullName( trans ) + nNumID.ToString();
		string md5 = CryptHelper.UserMd5( strName );
		
		if (m_loadData.ContainsKey(md5))
		{
			EDATA data = m_loadData[md5];
			
			trans.localPosition = data.pos;
			trans.localRotation = data.rot;
			trans.localScale = data.scale;
			// Only matched transforms are counted; an unmatched one is logged and adds nothing,
			// though its matched children still count.
			return nNum + 1;
		}
		Debug.Log("load fail="+strName);
		return nNum;
	}
	
	public string GetFullName( Transform trans )
	{
		string strName = trans.name;
		
		for (; trans.parent != null; trans = trans.parent)
		{
			strName = trans.parent.name + "." + strName;
		}
		return strName;
	}
	
}
