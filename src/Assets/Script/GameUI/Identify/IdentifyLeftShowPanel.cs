/*
 * Switches the identify screen's left panel between an explanation, the selected item's details
 * and an identify layout. Initialize resets it to the explanation, and SetShow always starts from
 * that reset. Item-detail events from MultiplayManager, subscribed in Start and removed in
 * OnDestroy, redraw the details.
 */
using UnityEngine;

public class IdentifyLeftShowPanel : MonoBehaviour 
{
	
	public enum LeftPanelType
	{
		normal,
		identify,
	}
	
	public GameObject explain;
	public GameObject nomalData;
	public GameObject AllData;
	public GameObject Grids;
	public UILabel Identify_Data;
	public UIPanel panel_2;
	
	public static IdentifyLeftShowPanel mInstance;
	public static IdentifyLeftShowPanel Instace
	{
		get{return mInstance;}
	}
	
	void Awake()
	{
		mInstance = this;
	}
	// Use this for initialization
	void Start () 
	{
		Initialize ();
		MultiplayManager.Instance.onMPEvent += OnMPEventHandler;
	}
	
	void OnDestroy()
	{
		MultiplayManager.Instance.onMPEvent -= OnMPEventHandler;
		mInstance = null;
	}
	
	void OnMPEventHandler(MPEventArgs args)
	{
		switch (args.Type)
		{
		case MPETypes.ITEM_DETAIL:

			// Redraws only while the details view is active and UIEnhancePanel has a selected
			// item; events that arrive on other views are ignored.
			if(nomalData.activeSelf == true && UIEnhancePanel.Instance.kItem != null)
			{
				AllData.GetComponent<UIEquipProperty>().ShowItemDetails(UIEnhancePanel.Instance.kItem,false);
				Grids.GetComponent<UIDetailDisableTween>().DisableTween(UIEnhancePanel.Instance.kItem);
				Grids.GetComponent<UITable>().repositionNow = true;
			}
			break;
		}
	}
	
	public void SetShow(LeftPanelType type)
	{
		Initialize();
		switch(type)
		{
		case LeftPanelType.normal:
			AllData.GetComponent<UIEquipProperty>().ShowItemDetails(UIEnhancePanel.Instance.kItem,false);
			nomalData.SetActive(true);
			explain.SetActive(false);
			Identify_Data.enabled = false;
			// The details view sets the clip range's y to -180 and places the panel at (0, 5, 0).
			Vector4 clipRange = panel_2.clipRange;
			clipRange.y = -180f;
			panel_2.clipRange = clipRange;
			panel_2.transform.localPosition = new Vector3(0f,5f,0f);
			break;
		case LeftPanelType.identify:
			// The identify layout hides both the details and the explanation that Initialize just
			// showed.
			nomalData.SetActive(false);
			explain.SetActive(false);
			break;
		}		
	}
	
	public void Initialize()
	{
		explain.SetActive(true);
		Identify_Data.enabled = false;
		nomalData.SetActive(false);
		Grids.GetComponent<UIDetailDisableTween>().DisableTween(null);
		Grids.GetComponent<UITable>().repositionNow = true;
	}
}
