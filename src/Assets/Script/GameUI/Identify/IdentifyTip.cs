/*
 * Holds the identify detail label, and refreshTip switches UIEnhancePanel into its Identify
 * status.
 */
using UnityEngine;

public class IdentifyTip : MonoBehaviour 
{
	public static IdentifyTip mInstance;
	public static IdentifyTip Instace
	{
		get{return mInstance;}
	}
	public UILabel Identify_detail;
	
	void Awake()
	{
		mInstance = this;
	}
	public void refreshTip()
	{
		UIEnhancePanel.Instance.SetStatus(UIEnhancePanel.UIEnhance_Status.Identify);
	}
}
