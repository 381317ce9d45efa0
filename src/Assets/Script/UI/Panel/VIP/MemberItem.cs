/*
 * Shows one VIP membership row: a title and effect labels from config, and a countdown. While open
 * and started, it checks every 0.1 seconds and shows the time left in its largest non-zero unit.
 * It copies its text and data to the row with the same index in the paired gift category. At
 * expiry it either moves the end time forward for auto-buy or marks the row closed and stops.
 * Refresh must come before the other calls, because it sets memberCategory, which item and
 * infoLoad read.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class MemberItem : MonoBehaviour {
	public Color enableColor;
	public Color disbleColor;
	public UILabel serverTitle;
	public UITable table;
	public GameObject label;
	[HideInInspector]
	public MemberCategory memberCategory;
	public ButtonOpenMemberEvent btn_open;
	public UILabel timeCount;
	public JPVIPInfo data;
	private float m_frameTime;
	private bool m_start;
	private bool m_end;
	private MemberItem _item;
	/// <summary>
	/// Looks up the partner row with the same index in goft and caches it once found. A null result
	/// is tried again on the next read.
	/// </summary>
	private MemberItem item{
		get{
			if(_item == null && memberCategory.goft != null){
				_item = memberCategory.goft.GetInfo(this);
				return _item;
			}else{
				return _item;
			}
		}
	}
	public int number{
		get{
			// The key array for this index, minus one. A five-key array gives 4.
			return UIJPVIPData.Instance.vipGolts[(int)data.m_nIdx].Length - 1;
		}
	}
	public TimeSpan timeLeft {
		get {
			// No end time counts as zero time left, so an open row takes the expiry path.
			if(data.m_EndTime == DateTime.MinValue){
				return new TimeSpan(0,0,0,0);
			}
			return data.m_EndTime.Subtract(DateTime.Now);
		}
	}
	private void StartUp(){
		// IsInvoking() with no argument checks for any pending invoke on this component, so the
		// repeat is never scheduled twice.
		if(!IsInvoking()){
			InvokeRepeating("UpdateTime",0,0.1f);
		}
	}
	private void Cancel(){
		CancelInvoke("UpdateTime");
	}
	void UpdateTime(){
		// The timer only acts once m_start has been set by ResetSet or refreshData.
		if(m_start && data.m_bOpen){
			if(timeLeft.TotalSeconds > 0){
				int day = timeLeft.Days;
				int hour = timeLeft.Hours;
				int min = timeLeft.Minutes;
				int sec = timeLeft.Seconds;
				string dayTimeStr = string.Format("{0:D2}:",day);
				string hourTimeStr = string.Format("{0:D2}:",hour);
				string minTimeStr = string.Format("{0:D2}:",min);
				string secTimeStr = string.Format("{0:D2}",sec);
				// Uses the largest non-zero unit. For 0 days, 3 hours and 20 minutes, the value is
				// 3 with "AU_HOUR".
				int value = day > 0 ? day : hour > 0 ? hour : min > 0 ? min : sec;
				string accertT = day > 0 ? "AU_DAY" : hour > 0 ? "AU_HOUR" : min > 0 ? "AU_MIN" : "AU_SEC";
				string accert = string.Format(GameConfig.GetString(accertT),value);
				timeCount.text = string.Format(GameConfig.GetString("JPVIP_TIME_LEFT"),accert);
				if(item != null){
					item.timeCount.text = timeCount.text;
					item.data = data;
					item.btn_open.SetDisable();
				}
			}else{
				if(data.m_bAutoBuy){
					// Auto-buy moves the end time 10 seconds ahead and keeps polling instead of
					// closing.
					data.m_EndTime = DateTime.Now.AddSeconds(10);
					return;
				}
				data.m_bOpen = false;
				if(!data.m_bOpen){
					timeCount.text = GameConfig.GetString("JPVIP_NOT_OPEN");
					if(item != null){
						item.timeCount.text = timeCount.text;
						item.data = data;
					}
				}
				btn_open.SetDisable();
				if(item != null){
					item.btn_open.SetDisable();
				}
				Cancel();
				m_start = false;
				m_end = true;
			}
		}
	}
	public void Refresh(JPVIPInfo data,MemberCategory memberCategory){
		int index = data.m_nIdx;
		this.data = data;
		this.memberCategory = memberCategory;
		// Only system rows start the timer here. Gift rows are driven by their partner.
		if(memberCategory.mType == MEMBER_TYPE.MEMBER_SYSTEM && data.m_bOpen){
			StartUp();
		}
		//初始加载
		infoLoad();
		if(!data.m_bOpen){
			timeCount.text = GameConfig.GetString("JPVIP_NOT_OPEN");
			if(item != null){
				item.timeCount.text = timeCount.text;
			}
		}else{
			ResetSet();
		}
		btn_open.SetDisable();
	}
	private void infoLoad(){
		int index = data.m_nIdx;
		Dictionary<int,JPVIPConfigData> datas = memberCategory.mType == MEMBER_TYPE.MEMBER_SYSTEM ? JPVIPConfig.m_Datas : JPVIPGiftConfig.m_Datas;
		serverTitle.text = datas[index].m_name;
		// Effect labels are added only while the table has exactly one child, so a later refresh
		// finds the added labels and adds no more.
		if(table.transform.childCount == 1){
			List<JPVIPEffect> effects = datas[index].effects;
			foreach(JPVIPEffect effect in effects){
				refreshLabel(effect.m_EffectText);
			}
			table.Reposition();
		}
	}
	private void refreshLabel(string text){
		GameObject child = NGUITools.AddChild(table.gameObject,label);
		child.GetComponentInChildren<UILabel>().text = text;
		child.transform.localScale = Vector3.one;
	}
	/// <summary>
	/// Value is ignored. The call only marks the countdown as started.
	/// </summary>
	public void SetTimeLeft(float Value){
		ResetSet();
	}
	public void refreshData(JPVIPInfo data){
		this.data = data;
		// Stores this row again under its index in the category.
		memberCategory.SetInfo(this);
		if(data.m_bOpen){
			m_start = true;
			StartUp();
		}
		btn_open.SetDisable();
	}
	public void ResetSet(){
		m_start = true;
	}
}
