/*
 * Animates an item dropped in the world. When it is enabled, the item moves to a random nearby
 * spot, then rises and falls under constant gravity in Update until it is back at its starting
 * height. On landing it turns its collider on and, unless it is gold (item id -1), shows a
 * floating name panel. After that, a trigger touch from the local master player asks the game to
 * pick up the drop. Gold is always picked up this way. Other items are picked up only when
 * auto-pick is on and the bag has room. Instances join the static s_DropItemSets list in Start and
 * leave it on disable or destroy.
 */
using UnityEngine;
using System.Collections.Generic;

public class DropItemInfo : MonoBehaviour
{
    public int m_ItemID { get; set; }       // 掉落的itemid，默认为-1，表示金元宝
	[HideInInspector]
    public InvGameItem PlayerThrownItem = null;       //玩家自己扔下的物品
	
	/// <summary>
	/// Vertical acceleration in units per second squared, added to m_Vy each frame while jumping.
	/// </summary>
	private const float m_Ay = -40f;

    /// <summary>
    /// Position written to the transform each frame while jumping; only its y changes after
    /// OnEnable.
    /// </summary>
    Vector3 m_pos0;

    /// <summary>
    /// Landing height: the y the object had when it was enabled.
    /// </summary>
    float m_Desty;

    /// <summary>
    /// Vertical speed; it starts between 5 and 6 and falls by 40 per second.
    /// </summary>
    float m_Vy;

	public int m_Level { get; set; }
	
	private GameObject m_namePanel;

    public Dictionary<int, int> m_Property = new Dictionary<int, int>();

    /// <summary>
    /// Shared across all drops, so other code can enumerate the drops currently registered.
    /// </summary>
    public static List<DropItemInfo> s_DropItemSets = new List<DropItemInfo>();
	
	public bool IsPlayerThrown { get; set; }
	
	public int m_Quality { get; set; }      // 物品品质（白绿蓝紫金）
			
	public int PlayerOwnerID { get; set; }	

	public string ItemName { get; set; }	
	
	public int m_nDropID { get; set; }		//掉落物

    /// <summary>
    /// Together with m_PosRand2, this bounds the random x and z offsets (-4 to 4) and the starting
    /// upward speed (5 to 6).
    /// </summary>
    private Vector3 m_PosRand1 = new Vector3(-4f, 5f, -4f);

    private Vector3 m_PosRand2 = new Vector3(4f, 6f, 4f);

    public bool m_jumping { get; set; }
	

    void OnEnable()
    {
        m_jumping = true;

        // The collider stays off while airborne so no trigger fires until the item lands.
        if (collider)
        {
            collider.enabled = false;
        }

        m_pos0 = transform.position;
        m_Desty = m_pos0.y;
        m_pos0.x += Random.Range(m_PosRand1.x, m_PosRand2.x);
        m_pos0.z += Random.Range(m_PosRand1.z, m_PosRand2.z);

        float dis = Vector3.Distance(m_pos0, transform.position);

        Vector3 dir = m_pos0 - transform.position;
        RaycastHit hit;

        // Casts from the current spot toward the offset target, limited to that distance and to
        // layer mask 2048. If something is hit, the item stops at the hit point instead of the
        // full offset.
        Physics.Raycast(transform.position, dir, out hit, dis, 2048);

        if (hit.collider)
        {
            m_pos0 = hit.point;

        }

        // The horizontal move happens at once; only the vertical motion is animated in Update.
        transform.position = m_pos0;
        
        m_Vy = Random.Range(m_PosRand1.y, m_PosRand2.y);

    }
    void OnDisable()
    {
        s_DropItemSets.Remove(this);

        if (m_namePanel != null)
        {
            // The name panel is handed back to ObjectPool rather than left behind.
            ObjectPool.poolHandle.DestroyObject(m_namePanel);
        }
    }
    void Update()
    {
        if (m_jumping)
        {
            // Worked case with a start speed of 5: the item peaks after 0.125 s about 0.31 units
            // up and returns to m_Desty after 0.25 s.
            m_Vy += Time.deltaTime * m_Ay;

            m_pos0.y += Time.deltaTime * m_Vy;

            if (m_pos0.y <= m_Desty)
            {
                // Clamps to the landing height so a large frame step cannot leave the item below
                // it.
                m_pos0.y = m_Desty;

                m_jumping = false;

				if(collider)
				{
					collider.enabled = true;
				}

                // 创建DropItemPanel
                CreateItemPanel();
            }

            transform.position = m_pos0;
        }
    }
	void Start ()
	{
        // Registration happens here; OnDisable and OnDestroy both remove the entry, and
        // List.Remove ignores a missing one.
        s_DropItemSets.Add(this);

        if (collider)
        {
            collider.enabled = false;
        }
	}

    void OnDestroy()
    {	
		s_DropItemSets.Remove(this);

        if (m_namePanel != null)
        {
            ObjectPool.poolHandle.DestroyObject(m_namePanel);
        }
    }

    void CreateItemPanel()
    {
        // Gold drops get no name panel.
        if (m_ItemID == -1)
        {
            return;
        }

        m_namePanel = GameLogicController.Instance.CreateItemPanel(transform);
        // The panel is parented under GameLogicController and labelled with the item name, the low
        // flag and the quality colour.
        m_namePanel.transform.parent = GameLogicController.Instance.transform;

        ShowName shweName = m_namePanel.GetComponent<ShowName>();
        if (shweName != null)
        {
            shweName.SetName(ItemName, true);
            shweName.SetIsLow(true);
            shweName.SetColorByQuality(m_Quality);
			
        }
		
	}
	
    void OnTriggerEnter(Collider other)
    {
        // Contacts are ignored until the item has landed.
        if(m_jumping)
        {
            return;
        }
		
		if(m_ItemID == -1) //如果是金币
		{
			if (other.CompareTag("Player"))
			{	
				PlayerController pc = other.gameObject.GetComponent<PlayerController>();
				// Gold is requested by drop id for the local master player only, with no owner or
				// bag check, and a pickup effect is spawned at the drop.
				if(pc && pc.m_bIsMaster)
				{			
					Game.Instance.RequestPickUpItem(m_nDropID);
					
					#region 创建掉落物品动效
					GameObject obj =AssetHolder.Instance.GetDropObject(19);
					 if(obj != null)
					  {	
						ObjectPool.poolHandle.CreateObject(obj, transform.position, Quaternion.identity, -1f);
					  }	
					# endregion
				}
			}	
		}
		else if(GameUISettings.mAutoPick ==1 && Hero.MyHero.GameMapId !=401)
		{                                                                                 
			// Non-gold items need auto-pick set to 1, a map other than 401, and the local master
			// player who owns the drop.
			if (other.CompareTag("Player"))
			{
				PlayerController pc = other.gameObject.GetComponent<PlayerController>();
				if(pc && pc.m_bIsMaster && PlayerOwnerID == Hero.MyHero.MPActorID)
				{
					InvGameItem item = null;
					
					// A local item is built from the id only to test bag space first; the server
					// request is sent only if TryPickupDropItem succeeds.
					item = InvGameItem.createNewItem(m_ItemID, 0, false);
					 
				    if (item != null)
				    {
						// On failure a red backpack-full message shows for 2 seconds and the drop
						// stays in the world.
						if (!Hero.MyHero.TryPickupDropItem(item))
				      		GameUITextLog.Instance.PushTextShow(GameConfig.GetString("BACKPACK_FULL"), GameUITextLog.SYSTEM_RED, 2.0f);
                        else
                        {
					  		Game.Instance.RequestPickUpItem(m_nDropID);
					  
						  	#region 创建掉落物品动效
						  	GameObject obj =AssetHolder.Instance.GetDropObject(19);
						   	if(obj != null)
						   {
								ObjectPool.poolHandle.CreateObject(obj, transform.position, Quaternion.identity, -1f);
						  	}	
						  	# endregion
                        }
				   }		
				}
			}
		}
    }
}
