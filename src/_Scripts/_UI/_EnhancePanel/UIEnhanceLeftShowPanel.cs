/*
 * A singleton left panel of the enhance UI that switches between a normal view and an
 * after-enhance view. Start resets it, shows Explain and subscribes to MultiplayManager events;
 * OnDestroy unsubscribes and clears the instance. On ITEM_DETAIL it refreshes the item's
 * properties and grid tweens, but only when the normal detail is visible and the enhance panel
 * holds an item. Each SetShow runs Initialize first, so both views are hidden before the chosen
 * one is activated.
 */
using UnityEngine;

public class UIEnhanceLeftShowPanel : MonoBehaviour {
	[HideInInspector]
	public LeftPanelType leftpaneltype;
	
	public enum LeftPanelType
	{
		normal, // the box initial
		enhance, // after enhance 
	}
	
	public GameObject Data_Normal;
	public GameObject Data_Enhance;
	public GameObject Data_NorDetail;
	public GameObject Data_EnhDetail;
	public GameObject Grids;
	public GameObject Explain;
	public UIPanel panel_1;
	
	public static UIEnhanceLeftShowPanel mInstance;
	public static UIEnhanceLeftShowPanel Instance
	{
		get
		{
			return mInstance;
		}
	}
	
	// Use this for initialization
	void Awake () 
	{
		mInstance = this;
	}
	
	
	void Start()
	{
		Initialize();
		
		Explain.SetActive(true);
		
		MultiplayManager.Instance.onMPEvent += OnMPEventHandler;
	}
	
    void OnMPEventHandler(MPEventArgs args) {
        
		MPETypes type = args.Type;

       
		switch(type) {

		case MPETypes.ITEM_DETAIL:
				if(Data_NorDetail.activeSelf && UIEnhancePanel.Instance.kItem != null)
				{
					Data_NorDetail.GetComponent<UIEquipProperty>().ShowItemDetails(UIEnhancePanel.Instance.kItem, false);
					Grids.GetComponent<UIDetailDisableTween>().DisableTween(UIEnhancePanel.Instance.kItem);
					// The table lays out its rows again after the detail content changes.
					Grids.GetComponent<UITable>().repositionNow = true;
				}
				
			break;
		default:
			break;
		}
			
	}
	
	void OnDestroy()
	{
		// Without this, later events would reach the destroyed panel through the singleton
		// manager.
		MultiplayManager.Instance.onMPEvent -= OnMPEventHandler;
		mInstance = null;
	}
	
	// 根据type来设置Panel的注册位置和状态
	public void SetShow(LeftPanelType type)
	{
		Initialize();
		
		switch(type)
		{
			case LeftPanelType.normal:
			Data_Normal.SetActive(true);
			
			// 重新注册panel中的原点地点
			Vector4 clipRang = panel_1.clipRange;
			// The normal view resets the clip origin and panel position to fixed values each time
			// it is shown.
			clipRang.y = -180f;
			panel_1.clipRange = clipRang;
			 
			panel_1.transform.localPosition = new Vector3(0,5, 0);
			
			break;
			
			case LeftPanelType.enhance:
			Data_Enhance.SetActive(true);
			break;
		}
	}
	
	// 原始化数据
	private void Initialize()
	{
		// Passing null empties the enhance hole before the views are reset.
		UIEnhancePanel.Instance.AddEnhanceItemToHole(null);
		
		Data_Enhance.SetActive(false);
		Data_Normal.SetActive(false);
		
		Grids.GetComponent<UIDetailDisableTween>().DisableTween(null);
		Grids.GetComponent<UITable>().repositionNow = true;
	}
	
}
