/*
 * Keeps a client-side registry of room objects keyed by id, each holding its map region, an active
 * flag, a type byte and its scene GameObject. Network handlers call in here to add objects, move
 * them between regions, apply damage, HP and speed changes, and remove them. When an inactive
 * object sits in a region the hero is around, its details are requested through RoomObjectMsg.
 * When an active object falls outside that area, its GameObject is hidden or returned to the pool
 * and it is marked inactive. A change to the hero's own region reruns that pass over every entry.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using ExitGames.Client.Photon;
using Hashtable = System.Collections.Hashtable;

public class RoomObjectController {
	//--------------------------------------------------------------------------
	private static RoomObjectController m_Instance;
	/// <summary>
	/// The sync handler is attached here, so Instance must be read once before MultiplayManager
	/// starts raising sync events. Nothing in this class detaches it, and Clear leaves it attached.
	/// </summary>
	private RoomObjectController()
	{
		MultiplayManager.Instance.onSyncEvent += ObjectSyncEvent;
	}
	
	public static RoomObjectController Instance
	{
	 	get 
		{
            // Created lazily, so the first caller of Instance also pays for the event
            // subscription.
            if (m_Instance == null)
            {
                m_Instance = new RoomObjectController();
            }
	  		return m_Instance;
		}
	}

	/// <summary>
	/// Entries stay here while inactive. Only ObjectRemove and ObjectInvalid remove a single entry,
	/// and Clear removes them all.
	/// </summary>
	private Dictionary<int, RoomObject> m_RoomObjList = new Dictionary<int, RoomObject>();

	/// <summary>
	/// Returns null for an unknown id rather than throwing.
	/// </summary>
	public RoomObject GetRoomObject(int nId)
	{
		if(m_RoomObjList.ContainsKey(nId))
		{
			return m_RoomObjList[nId];
		}
		return null;
	}

	//场景中活着的召唤怪数量 (RegionManager放置召唤怪时把模型编号存在MapRegionID)
	public int GetSummonCount(int nAssetId)
	{
		// Only active entries are counted. For example, three entries with MapRegionID 5, two of
		// them active, give 2 for nAssetId 5.
		int nCount = 0;
		foreach (RoomObject obj in m_RoomObjList.Values)
		{
			if (obj.m_Active && obj.MapRegionID == nAssetId)
			{
				nCount++;
			}
		}
		return nCount;
	}

	public void Clear()
	{
		// Drops every entry without hiding or pooling their GameObjects.
		m_RoomObjList.Clear();
	}

	//放置对象
	public void Add(int nId,int nRegion, bool act = false)
	{
		// For a known id only the region is updated; the existing active flag and type are kept
		// and act is ignored.
		if(m_RoomObjList.ContainsKey(nId))
		{
			m_RoomObjList[nId].MapRegionID = nRegion;
            return;
		}
        RoomObject obj = new RoomObject();
        obj.ObjectID = nId;
        obj.MapRegionID = nRegion;
        obj.m_Active = act;
        m_RoomObjList.Add(nId, obj);
	}

	/// <summary>
    /// 自己的角色信息
	/// </summary>
	/// <param name="nId"></param>
	/// <param name="nRegion"></param>
	/// <param name="nGroup"></param>
	public void HeroRoomObjectInfo(int nId,int nRegion,int nGroup)
	{
		// Works whether or not the hero was already registered: both branches end with an entry
		// under nId that the lines below then force to active and type 1.
		if(m_RoomObjList.ContainsKey(nId))
		{
			m_RoomObjList[nId].MapRegionID = nRegion;
		}	
		else
        {
            RoomObject obj = new RoomObject();
            obj.ObjectID = nId;
            obj.MapRegionID = nRegion;
            m_RoomObjList.Add(nId, obj);

		}
		// Type 1 is the value ObjectRemove and DestoryPlayerGameObject test for players, so the
		// hero is handled there as a player.
		m_RoomObjList[nId].m_Active = true;
		m_RoomObjList[nId].ObjectType = 1;
		m_RoomObjList[nId].m_gameObject= Hero.MyHero.heroController.gameObject;

		//自己所在的区域ID
		Hero.MyHero.m_SceneMapRegion = nRegion;
        //自己的阵营
        Hero.MyHero.m_MyGroup = (eHealthGroup)nGroup;
		// The group is copied into the Player record and the Health component as well, so all
		// three agree.
		Player p = MultiplayManager.Instance.GetPlayerByID(nId);
		if(p != null)
		{
			p.PGroup = nGroup;
		}
		Health hh = Hero.MyHero.heroController.gameObject.GetComponent<Health>();
		if(hh != null)
		{
			hh.m_Group = (eHealthGroup)nGroup;
		}
        // Only the Domination mode tints the hero, and only for groups 2 and 3; any other group
        // leaves the colour unchanged.
        if (Hero.MyHero.GetGameMapType() == (byte)eGameType.eGT_PVP_Domination)
        {
            if (nGroup == 2)     //红色队
            {
                Tools.SetGuangqColor(Color.red, Hero.MyHero.heroController.gameObject);
            }
            else if (nGroup == 3)    //蓝色队
            {
                Tools.SetGuangqColor(Color.blue, Hero.MyHero.heroController.gameObject);
            }
        }
	}

    /// <summary>
    /// 加载一个对象
    /// </summary>
    /// <param name="obj"></param>
    public void Add(RoomObject obj)
    { 
        // A known id is replaced by the passed object with whatever m_Active it carries. Only a
        // new id is forced inactive, so its details are requested later by the region passes.
        if (m_RoomObjList.ContainsKey(obj.ObjectID))
        {
            m_RoomObjList[obj.ObjectID] = obj;
        }
        else
        {
            obj.m_Active = false;
            m_RoomObjList[obj.ObjectID] = obj;
        }
    }
	public void RefreshObject_ex()
	{		
		// The flags are not changed here, so calling this again before details arrive requests the
		// same objects again.
		foreach(RoomObject obj in m_RoomObjList.Values)
		{
			if( !obj.m_Active&& Hero.MyHero.IsArroundRegion(obj.MapRegionID))
			{
				RoomObjectMsg.Instance.RequreObjectDetail_EX(obj.ObjectID);
			}
		}
	}
    //为对象分配分区
    public void ObjectRegionChange(int nid,int nregion)
    {
        // An unknown id is first added as inactive, so if it lands near the hero the branch below
        // requests its details at once.
        if (!m_RoomObjList.ContainsKey(nid))
        {
            Add(nid, nregion);
        }
        if (Hero.MyHero.IsArroundRegion(nregion))
        {
            if (!m_RoomObjList[nid].m_Active )//是否需要请求对象的详细信息
            {
                RoomObjectMsg.Instance.RequreObjectDetail_EX(nid);
            }
            m_RoomObjList[nid].MapRegionID = nregion;
        }
        else//角色屏蔽相应的对象
        {
            // Only active objects need hiding. Players are just deactivated and stay attached to
            // the entry, while monsters and NPCs are reported to RegionManager and handed back to
            // the pool.
            if (m_RoomObjList[nid].m_Active)
            {
                if (m_RoomObjList[nid].m_gameObject)
                {
                    if (m_RoomObjList[nid].ObjectType == (byte)ROOMOBJ_TYPE.OBJ_TYPE_PLAYER)  // 角色
                    {
                        m_RoomObjList[nid].m_gameObject.SetActive(false);
                    }
                    else
                    {
                        if (m_RoomObjList[nid].ObjectType == (byte)ROOMOBJ_TYPE.OBJ_TYPE_MONSTER && RegionManager.Instance != null)
                        {
                            RegionManager.Instance.OnMonsterRemove(nid);
                        }
                        else if (m_RoomObjList[nid].ObjectType == (byte)ROOMOBJ_TYPE.OBJ_TYPE_NPC && RegionManager.Instance != null)
                        {
                            RegionManager.Instance.OnNPCRemove(nid);
                        }
                        ObjectPool.poolHandle.DestroyObject(m_RoomObjList[nid].m_gameObject);
                    }
                }
                // The flag is cleared even when there was no GameObject, so the object is
                // requested again once it comes back into range.
                m_RoomObjList[nid].m_Active = false;
            }
            m_RoomObjList[nid].MapRegionID = nregion;
        }
    }

    public void ObjectChangeRegionLocal(int objId, int newRg)
    {
        // Unknown ids and moves within the same region return early, so a region change is
        // broadcast only when the region really changes.
        if (!m_RoomObjList.ContainsKey(objId))
        {
            return;
        }
        if (m_RoomObjList[objId].MapRegionID == newRg)
        {
            return;
        }
        m_RoomObjList[objId].MapRegionID = newRg;
        // For the hero, the local show and hide pass runs before the new region is broadcast.
        if (objId == Hero.MyHero.myRoleData.RoleID)
        {
            OnHeroRegionChange(objId,newRg);
        }
        //广播区域
        RoomObjectMsg.Instance.SendRegionChange(objId, newRg);
    }

    /// <summary>
    /// 当英雄的区域改变时调用
    /// </summary>
    /// <param name="newRg"></param>
    public void OnHeroRegionChange(int heroId, int newRg)
    {
        //更新remote角色显示
        Hero.MyHero.m_SceneMapRegion = newRg;
        // The hero's own entry is skipped. Nearby inactive objects are requested, nearby active
        // ones are left alone, and distant active ones are hidden.
        foreach (RoomObject obj in m_RoomObjList.Values)
        {
			if( obj.ObjectID==heroId )
			{continue;}
			
            if (Hero.MyHero.IsArroundRegion(obj.MapRegionID))
            {
                if (!obj.m_Active)//是否需要请求对象的详细信息
                {
					RoomObjectMsg.Instance.RequreObjectDetail_EX(obj.ObjectID);
                    continue;
                }
            }
			else
			{
				if(obj.m_Active )
				{
					// The flag is cleared before the GameObject is handled, so even an entry with
					// no GameObject is requested again when it returns to range.
					obj.m_Active = false;
					if(obj.m_gameObject != null)
					{
                        if (obj.ObjectType == (byte)ROOMOBJ_TYPE.OBJ_TYPE_PLAYER)
						{
							obj.m_gameObject.SetActive(false);
						}
						else
						{
                            if (obj.ObjectType == (byte)ROOMOBJ_TYPE.OBJ_TYPE_MONSTER && RegionManager.Instance != null)
                            {
                                RegionManager.Instance.OnMonsterRemove(obj.ObjectID);
                            }
                            else if (obj.ObjectType == (byte)ROOMOBJ_TYPE.OBJ_TYPE_NPC && RegionManager.Instance != null)
                            {
                                RegionManager.Instance.OnNPCRemove(obj.ObjectID);
                            }
                            ObjectPool.poolHandle.DestroyObject(obj.m_gameObject);
						}
					}
				}
			}
        }

    }
	public void ObjectNew(int nid,int nregion)
	{
		// A duplicate id is ignored entirely, including its region, unlike Add, which updates the
		// region of a known id.
		if(!m_RoomObjList.ContainsKey(nid))
		{
			Add(nid,nregion);
			if(Hero.MyHero.IsArroundRegion(nregion))
			{
				RoomObjectMsg.Instance.RequreObjectDetail_EX(nid);
			}
		}
	}
		
	public void ObjectActive(int nid)
	{
		// Unknown ids are ignored.
		if(m_RoomObjList.ContainsKey(nid))
		{
			m_RoomObjList[nid].m_Active = true;
		}		
	}	
	public GameObject GetObjectGameObject(int nid)
	{
		if(m_RoomObjList.ContainsKey(nid))
		{
			return m_RoomObjList[nid].m_gameObject;
		}
		return null;
	}	

	//初始化对象类型
	public void ObjectGameObject(int nid ,GameObject obj,ROOMOBJ_TYPE tp )
	{
		// The type and GameObject are stored only for a known id, but the HUD status and NPC event
		// below still run for an unknown one.
		if(m_RoomObjList.ContainsKey(nid))
		{
			m_RoomObjList[nid].ObjectType = (byte)tp;
			m_RoomObjList[nid].m_gameObject = obj;
		}
		if(nid == Hero.MyHero.myRoleData.RoleID && Hero.MyHero.GetGameMapType()== (byte)eGameType.eGT_PVP_Survival )
		{
			if (null != GameUIHUD.Instance)
			{
				GameUIHUD.Instance.SetCurStatue(GameUIHUD.E_UISTATUS.E_PVPINROOM);
			}
		}

        // Each NPC registration raises the gameplay-start event, whatever the game type.
        if (tp == ROOMOBJ_TYPE.OBJ_TYPE_NPC)
        {
            MultiplayManager.Instance.AddNewEvent(MPETypes.SURVIVAL_GAMEPLAY_START);
        }
	}
	public void ObjectBeDamage(int nid ,int nAttacker , int nvalue,byte btype ,int nshouji,byte bDie,int nLeft=0)
	{
		// Damage is dropped for unknown, inactive or hidden objects, and also when there is no
		// GameObject or Health component.
		if(!m_RoomObjList.ContainsKey(nid) )
		{
			Debug.Log("ObjectBeDamage no object key "+nid);
			return;
		}
		if(!m_RoomObjList[nid].m_Active)
		{
			return;
		}
		if( m_RoomObjList[nid].m_gameObject != null )
		{
			if(!m_RoomObjList[nid].m_gameObject.activeSelf)
			{
				return;
			}
			Health s = m_RoomObjList[nid].m_gameObject.GetComponent<Health>();
			if(s)
			{
				// btype 2 becomes damage type 1 and btype 1 becomes 2; any other value gives 0.
				int nDmgType = 0;
				if(btype == 2)
				{
					nDmgType = 1;
				}
				else if(btype == 1)
				{
					nDmgType = 2;
				}
				// Damage numbers are shown only when the local hero is the attacker.
				bool bShowNum = nAttacker == Hero.MyHero.myRoleData.RoleID;

                // This is null when the attacker is not in the registry or has no GameObject.
                s.m_Attacker = GetObjectGameObject(nAttacker);
				s.OnNetDamage(nvalue,nshouji,nDmgType,bShowNum,true,nLeft);
				// Death is applied after the damage, so the hit is still processed first.
				if(bDie == 1)
					s.Die(true,bShowNum);			
			}
		}
	}

	public void ObjectHealText(int nObjID,int nVal,bool AddOrLose)
	{
		// Only the hero's HP is changed, and other ids are ignored. With AddOrLose false a value
		// of 30 becomes -30.
		if(nObjID == Hero.MyHero.myRoleData.RoleID)
		{
			if( !AddOrLose )
			{
				nVal = -nVal;
			}
			Hero.MyHero.SetHPWithEffect(nVal,false);
		}
	}

	//rommObject从列表中移除
	public void ObjectRemove(int nid)
	{
		if(m_RoomObjList.ContainsKey(nid))
		{
			// A type 1 player leaves MultiplayManager even when it has no GameObject.
			if(m_RoomObjList[nid].ObjectType == 1)
			{
				MultiplayManager.Instance.LeavePlayer(nid);
			}
			if(m_RoomObjList[nid].m_gameObject != null)
			{
				// Players are destroyed outright, not pooled, and any kite registered for the same
				// id in KiteDatas is destroyed immediately and unregistered.
				if( m_RoomObjList[nid].ObjectType == 1 )
				{
					m_RoomObjList[nid].m_gameObject.SetActive(false);
                    UnityEngine.Object.Destroy(m_RoomObjList[nid].m_gameObject);
					m_RoomObjList[nid].m_gameObject = null;
					if (KiteDatas.Kite_RoleID_list.ContainsKey(nid) && (null != KiteDatas.Kite_RoleID_list[nid]))
					{
                        UnityEngine.Object.DestroyImmediate(KiteDatas.Kite_RoleID_list[nid].gameObject);
                        KiteDatas.Kite_RoleID_list.Remove(nid);
					}
				}
				else
				{
                    if (m_RoomObjList[nid].ObjectType == (byte)ROOMOBJ_TYPE.OBJ_TYPE_MONSTER && RegionManager.Instance != null)
                    {
                        RegionManager.Instance.OnMonsterRemove(nid);
                    }
                    else if (m_RoomObjList[nid].ObjectType == (byte)ROOMOBJ_TYPE.OBJ_TYPE_NPC && RegionManager.Instance != null)
                    {
                        RegionManager.Instance.OnNPCRemove(nid);
                    }
                    ObjectPool.poolHandle.DestroyObject(m_RoomObjList[nid].m_gameObject);
				}
			}
			// The entry is removed for every type once the id is known.
			m_RoomObjList.Remove(nid);
		}	
	}

	//销毁场景中所有的其它角色
	public void DestoryPlayerGameObject()
	{
		// The loop walks a snapshot of the keys. Entries and their flags stay in place; only the
		// GameObject of each type 1 entry is destroyed and its reference cleared.
		int[] mKeyArray = new int[m_RoomObjList.Count];
		m_RoomObjList.Keys.CopyTo(mKeyArray, 0);
		foreach(int key in mKeyArray)
		{
			if(m_RoomObjList.ContainsKey(key))
			{
				if(m_RoomObjList[key].ObjectType == 1 && m_RoomObjList[key].m_gameObject != null)
				{
					m_RoomObjList[key].m_gameObject.SetActive(false);
					UnityEngine.Object.Destroy(m_RoomObjList[key].m_gameObject);
					m_RoomObjList[key].m_gameObject = null;
				}
			}
		}
	}
	//client invalid的对象 
	public void ObjectInvalid(int nid)
	{
		if(m_RoomObjList.ContainsKey(nid))
		{		
			// The player and trap branches do nothing, so those entries are only dropped from the
			// registry by the removal below.
			if(m_RoomObjList[nid].ObjectType == (byte)ROOMOBJ_TYPE.OBJ_TYPE_PLAYER)
			{
			
			}
            else if (m_RoomObjList[nid].ObjectType == (byte)ROOMOBJ_TYPE.OBJ_TYPE_MONSTER)
			{
				if(m_RoomObjList[nid].m_gameObject != null)
				{
					// A monster with Health dies through ImmediateDie(1); without Health it is
					// only hidden. Its GameObject is not returned to the pool here.
					Health h = m_RoomObjList[nid].m_gameObject.GetComponent<Health>();
					if(h)
					{	
						h.ImmediateDie(1);
					}
					else
					{
						m_RoomObjList[nid].m_gameObject.SetActive(false);
					}

                    if (RegionManager.Instance != null)
                    {
                        RegionManager.Instance.OnMonsterRemove(nid);
                    }
				}
			}
            else if (m_RoomObjList[nid].ObjectType == (byte)ROOMOBJ_TYPE.OBJ_TYPE_TRP)
			{
				
			}
			// The entry is removed whatever its type.
			m_RoomObjList.Remove(nid);
		}	
	}


	//对象改变位置
	public void ObjectNewPos(int objId, float fx,float fz, int rg)
	{
		if(m_RoomObjList.ContainsKey(objId))
		{
			// The z coordinate is kept in PositionY. The transform keeps its own y and only x and
			// z are overwritten.
			m_RoomObjList[objId].PositionX = fx;
			m_RoomObjList[objId].PositionY = fz;
            m_RoomObjList[objId].MapRegionID = rg;

            // Unlike ObjectChangeRegionLocal, the rescan runs even when the region is unchanged,
            // and nothing is broadcast.
            if (objId == Hero.MyHero.myRoleData.RoleID)
            {
                OnHeroRegionChange(objId,rg);
            }
			if(m_RoomObjList[objId].m_gameObject != null)
			{
				Vector3 p = m_RoomObjList[objId].m_gameObject.transform.position;
				p.x = fx;
				p.z = fz;				
				m_RoomObjList[objId].m_gameObject.transform.position = p;
			}
		}
	}
	
	//对象拾取物品
	public void ObjectDropItemOwner(int objId)
	{
		if(m_RoomObjList.ContainsKey(objId))
		{
			// Only type 1 entries with a PlayerController play the effect; any other entry is
			// ignored.
			if(m_RoomObjList[objId].ObjectType != 1)
			{
				return;
			}
			if(m_RoomObjList[objId].m_gameObject!= null)
			{			
				PlayerController obj = m_RoomObjList[objId].m_gameObject.GetComponent<PlayerController>();
				if(obj)
				{
					AssetHolder.Instance.PlayEffectOnObject(obj.gameObject, 332, Vector3.zero, 90f);
				}
			}
		}
	}
	
	//设置对象是否是主场景
	public void MonsterMaster(int nMstId , bool bMaster )
	{
		if(m_RoomObjList.ContainsKey(nMstId) )
		{
			if(m_RoomObjList[nMstId].m_gameObject != null )
			{
				// Hidden monsters are skipped, so the master flag is not set while they are out of
				// view.
				if(!m_RoomObjList[nMstId].m_gameObject.activeSelf)
				{
					return;
				}
				MonsterAI m = m_RoomObjList[nMstId].m_gameObject.GetComponent<MonsterAI>();
				if( m != null )
				{
					m.m_bIsMasterMonster  = bMaster;
				}						
			}
		}	
	}
	
	//制定对象死亡
	public void ImmediateDie( int nObjId ,int nshow )
	{
		if(m_RoomObjList.ContainsKey(nObjId) )
		{
			if(m_RoomObjList[nObjId].m_gameObject != null )
			{
				// As in the other handlers, objects that are hidden or have no GameObject are
				// skipped.
				if(!m_RoomObjList[nObjId].m_gameObject.activeSelf)
				{
					return;
				}
				Health s = m_RoomObjList[nObjId].m_gameObject.GetComponent<Health>();
				if(s)
				{
					s.ImmediateDie(nshow);						
				}						
			}
		}	
	}
	
	//房间里其它玩家广播的事件(254 发送者, 245 数据)交给他的身体
	void ObjectSyncEvent(EventData eventData)
	{
		// Events without a sender id, or whose sender has no PlayerController in the registry, are
		// dropped.
		if (!eventData.Parameters.ContainsKey(254))
			return;
		GameObject obj = GetObjectGameObject((int)eventData[254]);
		PlayerController pc = obj != null ? obj.GetComponent<PlayerController>() : null;
		if (pc == null)
			return;
		// The payload is cast to a Hashtable whose inner keys are bytes, so the lookups below cast
		// their keys to byte.
		Hashtable ht = (Hashtable)eventData[245];
		switch ((E_EV_TYPE)eventData.Code)
		{
		case E_EV_TYPE.EV_MOVE: pc.m_Motor.NetGetInfo((float[])ht[(byte)46]); break;
		case E_EV_TYPE.EV_PLAYER_SKILL: pc.SkillInput(ht); break;
		case E_EV_TYPE.EV_PLAYER_DIRINPUT: pc.NetDirInput((bool)ht[(byte)76]); break;
		case E_EV_TYPE.EV_PLAYER_AUTOWAY: pc.NetGetFindWay(ht); break;
		case E_EV_TYPE.EV_PLAYER_AUTOWAYSTOP: pc.NetGetStopFindWay(); break;
		case E_EV_TYPE.EV_PLAYER_BUFF_ADD: pc.NetGetAddBuff(ht); break;
		case E_EV_TYPE.EV_PLAYER_BUFF_REMOVE: pc.NetGetRemoveBuff(ht); break;
		case E_EV_TYPE.EV_PLAYER_NORMALHIT: pc.NetGetNormalHit(); break;
		case E_EV_TYPE.EV_PLAYER_CANCLELASER: pc.GetNetCancleLaser(); break;
		// Any other code is passed to RegionManager along with the sender's controller, and is
		// dropped when RegionManager.Instance is null.
		default:
			if (RegionManager.Instance != null)
				RegionManager.Instance.ProcMonsterNetMsg(eventData.Code, pc, ht);
			break;
		}
	}

	//设置对象当前实际的hp
	public void NetGetHp( int nObjId , int nHp )
	{
		if(m_RoomObjList.ContainsKey(nObjId) )
		{
			if(m_RoomObjList[nObjId].m_gameObject != null )
			{
				if(!m_RoomObjList[nObjId].m_gameObject.activeSelf)
				{
					return;
				}
				Health s = m_RoomObjList[nObjId].m_gameObject.GetComponent<Health>();
				if(s)
				{
					// The stored health is overwritten directly, without the damage path or its
					// effects.
					s.realHealth = nHp;						
				}						
			}
		}	
	}

    public void ObjectNewMoveSpeed(int nObjId, float fSpeed)
    {
        if (m_RoomObjList.ContainsKey(nObjId))
        {
            if (m_RoomObjList[nObjId].m_gameObject != null)
            {
                if (!m_RoomObjList[nObjId].m_gameObject.activeSelf)
                {
                    return;
                }
				// Player motors get both the backup and the walking speed. Only when there is no
				// motor is a MonsterAI's navigation speed used.
				CharacterMovementMotor m = m_RoomObjList[nObjId].m_gameObject.GetComponent<CharacterMovementMotor>();
				if (m != null)
				{
				    m.m_SpeedBackup = fSpeed;
                    m.walkingSpeed = fSpeed;
				}
				else
				{
					MonsterAI h = m_RoomObjList[nObjId].m_gameObject.GetComponent<MonsterAI>();
                    if (h != null)
                    {
                        h.Nav_Speed(fSpeed);
                    }
				}
            }
        }
    }

    public void ObjectNewAttackSpeed(int nObjId, int fSpeed)
    {
        if (!m_RoomObjList.ContainsKey(nObjId))
	    { return; }
        if (m_RoomObjList[nObjId].m_gameObject != null)
        {
            if (!m_RoomObjList[nObjId].m_gameObject.activeSelf)
            {
                return;
            }
            // The hero or Player record is updated only when the object has an active GameObject,
            // because the checks above return first.
            if (nObjId == Hero.MyHero.myRoleData.RoleID)
            {
                Hero.MyHero.AtkSpeed = fSpeed;
            }
            else
            {
                Player p = MultiplayManager.Instance.GetPlayerByID(nObjId);
                if (p != null)
                {
                    p.NetAttackSpeed = fSpeed;
                }
            }
            PlayerController m = m_RoomObjList[nObjId].m_gameObject.GetComponent<PlayerController>();
            if (m != null)
            {
                m.ChageRateOfAtkspeed(fSpeed, true);
            }
            else
            {
                MonsterAI h = m_RoomObjList[nObjId].m_gameObject.GetComponent<MonsterAI>();
                if (h != null)
                {
                    h.ChageRateOfAtkspeed(fSpeed, true);
                }
            }
        }
    }

    public void ObjectNewGuildProtect(int nObjId, int nVal)
    {
        // No registry entry is needed here, and both the hero field and the Player record can be
        // set for the same id.
        if (nObjId == Hero.MyHero.myRoleData.RoleID)
        {
            Hero.MyHero.Guild_Protect = nVal;
        }
        Player p = MultiplayManager.Instance.GetPlayerByID(nObjId);
        if (p != null)
        {
            p.GuildProtect = nVal;
        }
    }

}
