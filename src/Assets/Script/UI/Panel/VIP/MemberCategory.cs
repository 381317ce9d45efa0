/*
 * Builds four member rows, indexed 1 to 4, from the JPVIP info data and keeps them in itemsManager
 * by index. goft points to a paired category whose rows are found by the same index. SetShow turns
 * a category on only when its type matches, and refreshes it.
 */
using UnityEngine;
using System.Collections.Generic;

public class MemberCategory : MonoBehaviour {
	public MEMBER_TYPE mType;	
	public GameObject itemPrefab;
	public UITable table;
	public MemberCategory goft;
	public Dictionary<int,MemberItem> itemsManager = new Dictionary<int, MemberItem>();
	
	public void Refresh(){
		// An empty table means this is the first refresh, so the rows are created. Later calls
		// only update data.
		if(table.transform.childCount <= 0){
			for (int i = 1; i <= 4; i++) {
				GameObject go = NGUITools.AddChild(table.gameObject, itemPrefab);
				MemberItem item = go.GetComponent<MemberItem>();
				// If an index has no server info, a blank info with only its index set is used
				// instead.
				JPVIPInfo data = JPVIPNetMsg.Instance.m_Infos.ContainsKey(i)?JPVIPNetMsg.Instance.m_Infos[i]:null;
				if(data == null){
					data = new JPVIPInfo();
					data.m_nIdx = i;
				}
				item.btn_open.mType = mType;
				item.Refresh(data,this);
				itemsManager.Add(i,item);
			}
			table.Reposition();
			// The zero-delay Invoke runs reset on a later frame, which moves the table back to its
			// origin after layout.
			Invoke("reset",0);
		}else{
			// Only system categories take fresh data. Gift rows keep what they were built with.
			if(mType == MEMBER_TYPE.MEMBER_SYSTEM){
				for (int i = 1; i <= 4; i++) {
					JPVIPInfo data = JPVIPNetMsg.Instance.m_Infos.ContainsKey(i)?JPVIPNetMsg.Instance.m_Infos[i]:null;
					if(data != null){
						itemsManager[i].refreshData(data);
					}
				}
			}
		}
	}
	void reset(){
		table.transform.localPosition = Vector3.zero;
	}
	/// <summary>
	/// The indexer adds a new key or replaces the existing one. Nothing is stored until the first
	/// build has filled the dictionary.
	/// </summary>
	public void  SetInfo (MemberItem item){
		if(itemsManager != null && itemsManager.Count > 0){
			itemsManager[item.data.m_nIdx] = item;
		}
	}
	public MemberItem GetInfo(MemberItem item){
		return GetDictInfo(item.data.m_nIdx);
	}
	public MemberItem GetGiftInfo(int m_nIdx){
		if(goft == null){
			return null;
		}
		return GetDictInfo(goft.itemsManager,m_nIdx);
	}
	public MemberItem GetDictInfo(int m_nIdx){
		return GetDictInfo(itemsManager,m_nIdx);
	}
	private MemberItem GetDictInfo(Dictionary<int,MemberItem> itemsManager,int m_nIdx){
		// Returns null only when the dictionary is empty. An index that is missing from a filled
		// dictionary throws KeyNotFoundException.
		if(itemsManager != null && itemsManager.Count > 0){
			return itemsManager[m_nIdx];
		}
		return null;
	}
	public void SetShow(MEMBER_TYPE mt){
		bool b = mType == mt;
		gameObject.SetActive(b);
		if(b){
			Refresh();
		}
	}
}
