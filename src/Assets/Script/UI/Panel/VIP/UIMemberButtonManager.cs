/*
 * Each time it is enabled, it selects the system type. Only buttons of the matching type are
 * shown, and each category shows and refreshes itself only when its type matches.
 */
using UnityEngine;

public class UIMemberButtonManager : MonoBehaviour {
	private static UIMemberButtonManager mInstance;
	public MemberCategory memberSystemPanels;
	public MemberCategory memberGolfPanels;
	public static UIMemberButtonManager Instance{
		get { 
			return mInstance;
		}
	}
	void Awake(){
		mInstance = this;
	}
	void OnEnable(){
		SetShowButton(MEMBER_TYPE.MEMBER_SYSTEM);
	}
	public void SetShowButton(MEMBER_TYPE mt){
		Btn_Member[] btns = GetComponentsInChildren<Btn_Member>(); 
		foreach(Btn_Member btn in btns){
			btn.SetShow(btn.mType == mt);
		}
		memberSystemPanels.SetShow(mt);
		memberGolfPanels.SetShow(mt);
	}
}
