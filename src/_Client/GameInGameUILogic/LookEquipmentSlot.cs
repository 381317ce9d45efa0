/*
 * Shows one equipment slot of the viewed role and, when clicked, requests that item's details. On
 * enable it reads its slot's item ID and redraws only if that ID changed. GameUILook's mType
 * decides which request a click sends.
 */
using UnityEngine;
using System.Collections.Generic;

public class LookEquipmentSlot : MonoBehaviour {
	
	/// <summary>
	/// Each slot's Awake overwrites this, so Instance is whichever slot woke last.
	/// </summary>
	private static LookEquipmentSlot mInstance = null;
	public EQUIP_PART slot;
	public bool m_bLock = false;
	public UISprite icon;
	public UISprite background;
	
    /// <summary>
    /// Holds the last shown ID; starting at 0 means an ID of 0 triggers no redraw, so the
    /// background stays hidden as Awake left it.
    /// </summary>
    private int ItemUid = 0;
	public bool needShowButton = true;

	public static LookEquipmentSlot Instance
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
		background.enabled = false;
	}

	void OnDestroy()
	{
		mInstance = null;
	}

	void OnClick ()
	{
		if(GameUILook.Instance && GameUILook.Instance.mType == MPETypes.ROLE_LOOK)
		{
			Game.Instance.RequestRoleItemLook(Hero.MyHero.m_RoleLookInfo.RoleID, (int)slot);
		}
        else if (GameUILook.Instance && GameUILook.Instance.mType == MPETypes.ROLE_LADDER_INFO)
        {
            RequestLadderLook(Hero.MyHero.m_RoleLookInfo.RoleID, (int)slot);
        }
		
	}

    /// <summary>
    /// The ladder view sends server message 160 with the role ID and slot under keys 104 and 105.
    /// </summary>
    private void RequestLadderLook(int nRoleID, int nSlot)
    {
        Dictionary<byte, object> sendParams = new Dictionary<byte, object>();

        sendParams.Add((byte)104, nRoleID);
        sendParams.Add((byte)105, nSlot);

        Game.Instance.SendToServer(160, sendParams, true);
    }
	
	private int observedUid 
	{ 
		get { return Hero.MyHero.m_RoleLookInfo.Equipment[(int)slot]; }
	}
	void OnEnable()
	{
		updateItem();
	}
	
	void updateItem()
	{
		if (ItemUid != observedUid)
		{
            ItemUid = observedUid;
			ItemBase item = GameConfig.Instance.ItemDatabase .FindItemByID ( ItemUid );

			if (icon != null)
            {
				// A missing item or missing icon data hides the icon, while the background depends
				// only on whether the item exists and is coloured by quality.
				if(item == null || item.iconAtlas == null || item.iconName == null)
				{
					icon.enabled = false;
				}
				else
				{
						icon.atlas = item.iconAtlas;
						icon.spriteName = item.iconName;
						icon.enabled = true;
						icon.MakePixelPerfect();
					
				}
			}
			if (background != null)
			{
				if (item == null)
				{
					background.enabled = false;
				}
				else
				{
					background.color = Tools.GetColorByQuality( item.quality );
					background.enabled = true;
				}
			}
		}
	}
	
}
