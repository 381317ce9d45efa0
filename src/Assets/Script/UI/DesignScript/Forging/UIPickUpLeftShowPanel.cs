/*
 * Keeps one instance of the forging screen's left-hand display reachable through a static field.
 * It refreshes its detail view when the multiplayer manager raises an item-detail event, and shows
 * an item's icon and colour in the hole sprite. Awake registers both the instance and the event
 * handler, and OnDestroy undoes both, so the handler is attached only while the object exists.
 */
using UnityEngine;
using Games.Item;
using Games.Pets;
using Games.GlobleDefine;
public class UIPickUpLeftShowPanel : MonoBehaviour 
{
	public GameObject LeftShow_Pickup_normal;
	public GameObject LeftShow_explain;
	public GameObject Data_NorDetail;
	
	public UISprite HoleItem;
	
	public UIWidget background;
	
	public static UIPickUpLeftShowPanel mInstance = null;
	
	public static UIPickUpLeftShowPanel Instance
	{
		get
		{
			return mInstance;
		}
	}
	void Awake()
	{
		mInstance = this;
	    MultiplayManager.Instance.onMPEvent += OnMPEventHandler;
	}
	
	void Start () 
	{
	    Initialize();
	}
	void OnDestroy()
	{
		MultiplayManager.Instance.onMPEvent -= OnMPEventHandler;
		mInstance = null;
	}
	void OnMPEventHandler(MPEventArgs args)
	{
	    MPETypes type = args.Type;
	    switch (type)
	    {
	        case MPETypes.ITEM_DETAIL:
	            {
		           // Both checks run, so when the inset-stone panel holds an equipped and an
		           // unequipped item, the second call's details are the ones left on screen.
		           if(Data_NorDetail.activeSelf && UIInsetStonePanel.Instance.kItem_equip!=null)
		           {
		           		Data_NorDetail.GetComponent<UIEquipProperty>().ShowItemDetails(UIInsetStonePanel.Instance.kItem_equip, false);
		           }
	               if (Data_NorDetail.activeSelf && UIInsetStonePanel.Instance.kItem_isnotequip != null)
	               {
	                   Data_NorDetail.GetComponent<UIEquipProperty>().ShowItemDetails(UIInsetStonePanel.Instance.kItem_isnotequip, false);
	               }
                   break;
	            }
	    }
	}
	/// <summary>
	/// Resets to the explanation view and hides the pickup and detail views; Start calls it once.
	/// </summary>
	public void Initialize()
	{
		LeftShow_Pickup_normal.SetActive(false);
		LeftShow_explain.SetActive(true);
		Data_NorDetail.SetActive(false);
	}
	public void AddItemToHole (InvGameItem item)
	{
		if (item != null)
		{
		HoleItem.atlas = item.baseItem.iconAtlas;
		HoleItem.spriteName = item.baseItem.iconName;
		HoleItem.MakePixelPerfect();
		background.color = item!=null ? item.ItemColor : Color.white;
		background.enabled = true;
		HoleItem.enabled = true;
		}
		else
		{
		// A null item hides both the icon and its background.
		background.enabled = false;
		HoleItem.enabled = false;
		}
	}
}
