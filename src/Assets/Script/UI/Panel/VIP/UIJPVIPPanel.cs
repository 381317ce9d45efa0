/*
 * Registers itself as the shared panel in Awake and hides its root in Start. It refreshes its
 * member category only while that root is shown.
 */
using UnityEngine;
public class UIJPVIPPanel : MonoBehaviour {
	private static UIJPVIPPanel mInstance;
	public GameObject UIRoot;
	public MemberCategory info;
	public static UIJPVIPPanel Instance {
		get {
			return mInstance;
		}
	}
	void Awake(){
		mInstance = this;
	}
	
	void Start () {
		UIRoot.SetActive(false);
	}
	
	public  void SetShow(bool b){
		if(UIRoot.activeSelf != b)
		{
			UIRoot.SetActive(b);
		}
	}

	public void RefreshSystemUI()
	{
		if(UIRoot.activeSelf ){
			info.Refresh();
		}
	}
}
