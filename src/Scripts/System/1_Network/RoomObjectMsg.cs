/*
 * Routes room-scene network traffic to game systems. ProcessOperationResponse handles replies to
 * this client's requests, choosing a handler by a sub-code stored in the parameters.
 * ProcessEventData handles events pushed by the server, choosing by the event code itself. Most
 * handlers unbox fixed keys from the payload and pass them to RoomObjectController, the local Hero
 * or UI singletons. An object-info response resets the controller and registers the room's object
 * ids; each object-detail response then builds one player, monster, drop item or NPC. The request
 * methods at the end send object-detail and region-change messages to the server.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Engine;
using Engine.Utility;
using Engine.Source.Connection;
using ExitGames.Client.Photon;
using Resource;
using Hashtable = System.Collections.Hashtable;

public class RoomObjectMsg
{
    /// <summary>
    /// Holds the shared instance, which is created on the first read of Instance and reused after
    /// that.
    /// </summary>
    private static RoomObjectMsg m_Instance = null;

    public RoomObjectMsg()
    {
    }

    public static RoomObjectMsg Instance
    {
        get
        {
            if (m_Instance == null)
            {
                m_Instance = new RoomObjectMsg();
            }
            return m_Instance;
        }
    }

    /// <summary>
    /// 消息回调处理分发器注册处
    /// </summary>
    /// <param name="operationResponse"></param>
    public void ProcessOperationResponse(OperationResponse operationResponse)
    {
        // The sub-code is unboxed as a byte, so the server must send it as a boxed byte; any other
        // boxed type throws InvalidCastException before dispatch.
        byte SubCode = (byte)operationResponse.Parameters[GameActorOperationCode.SubOperationCode];
        switch (SubCode)
        {
            case (byte)ROOM_C_S_SUBOPEAR_TYPE.ERCS_OBJECT_INFO:
                OnRoomObject_ObjectInfoResponse_new(operationResponse);
                break;
            case (byte)ROOM_C_S_SUBOPEAR_TYPE.ERCS_OBJECTDETAIL:
                //处理所有类型的对象
                OnRoomObject_ObjectDetailResponse(operationResponse);
                break;
            case (byte)ROOM_C_S_SUBOPEAR_TYPE.ERCS_USESKILL:
                //使用技能回应
                OnPlayerUseSkillResponse(operationResponse);
                break;
            case (byte)ROOM_C_S_SUBOPEAR_TYPE.ERCS_OBJECT_REMOVE:
                OnObjectRemove(operationResponse);
                break;
            case (byte)ROOM_C_S_SUBOPEAR_TYPE.ERCS_PICK_UP_ITEM_ON_PROTECT:
                OnItemPickUpOnProtect(operationResponse);
                break;
            case (byte)ROOM_C_S_SUBOPEAR_TYPE.ERCS_GUILDPVP_STARTTIME:
                OnReviveTimeResponse(operationResponse);
                break;
            case (byte)ROOM_C_S_SUBOPEAR_TYPE.ERCS_KICK:
                OnKickOut(operationResponse);
                break;
            // ERCS_CHEAT and any unlisted sub-code are accepted and dropped without effect.
            case (byte)ROOM_C_S_SUBOPEAR_TYPE.ERCS_CHEAT:
                break;
            default:
                break;
        }
    }

    private void OnKickOut(OperationResponse operationResponse)
    {
        // The kick result arrives as a byte under DataTable and is cast to ROOM_KICK_RLT; values
        // outside the four handled cases do nothing.
        byte nRe = (byte)operationResponse.Parameters[GameActorOperationCode.DataTable];

        switch ((ROOM_KICK_RLT)nRe)
        {
            case ROOM_KICK_RLT.ERKR_BEKICK:
                // Being kicked posts a chat line, while the NOPLAYER and NOSELF results open modal
                // OK boxes instead.
                GameUIHUDChatBox.Instance.ShowAA(GameConfig.GetString("GUILDR_K_BEKICK"), (int)ChatType.FB_Total, string.Empty, string.Empty, 0);
                break;
            case ROOM_KICK_RLT.ERKR_NOPLAYER:
                GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("GUILDR_K_NOPLAYER"));
                break;
            case ROOM_KICK_RLT.ERKR_NOSELF:
                GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("GUILDR_K_NOSELF"));
                break;
            case ROOM_KICK_RLT.ERKR_SUCCED:
                // A successful kick only refreshes the waiting-room list when that UI currently
                // exists.
                if (UIGuildInWaiting.Instance)
                {
                    UIGuildInWaiting.Instance.RefreshPlayerInRoom();
                }
                break;
        }
    }

    private void OnReviveTimeResponse(OperationResponse operationResponse)
    {
        int leftTime = (int)operationResponse.Parameters[GameActorOperationCode.ItemUniqueID];
        // Converts the relative countdown into an absolute Time.time deadline. For example, at
        // Time.time 120.5 with leftTime 10, the hero stores 130.5, so later code can compare
        // directly against Time.time.
        Hero.MyHero.ReviveLeftTime = Time.time + leftTime;
    }

    private void OnItemPickUpOnProtect(OperationResponse operationResponse)
    {
        // Only logs the result code; no game state changes for this response.
        int nRes = (int)operationResponse.Parameters[GameActorOperationCode.ItemUniqueID];
        Debug.Log("Pick Up Item On Protected " + nRes);
    }

    private void OnObjectRemove(OperationResponse operationResponse)
    {
        int nObjID = (int)operationResponse.Parameters[GameActorOperationCode.DataTable];
        // Marks the object invalid in the controller, whereas OnRemoveObject_EX calls ObjectRemove
        // for the event form.
        RoomObjectController.Instance.ObjectInvalid(nObjID);
    }

    private void OnPlayerUseSkillResponse(OperationResponse operationResponse)
    {
        //使用技能返回冷却时间回应          
        int nReturnCode = operationResponse.ReturnCode;

        // A return code of zero is the success path; any other code is treated as a rejected cast
        // and stops the hero's current action.
        if (nReturnCode == 0)
        {
            Hashtable retValue = (Hashtable)operationResponse.Parameters[GameActorOperationCode.DataTable];

            // The skill id is required. The MP value under key 4 and the HP value under key 15 are
            // optional and overwrite the hero's stats only when present.
            int nSkillID = (int)retValue[(byte)ROOM_SKILL_C_S.REQ_C_S_SKILL_SKILLID];

            if (retValue.ContainsKey((byte)4))
            {
                int curMP = (int)retValue[(byte)4];
                Hero.MyHero.MP = curMP;               
            }

            if (retValue.ContainsKey((byte)15))
            {
                Hero.MyHero.HP = (int)retValue[(byte)15];
            }

            // The cooldown restarts only while the hero has a controller; without one, the stat
            // updates above still apply.
            if (Hero.MyHero.heroController)
            {
                Hero.MyHero.SkillNewCD(nSkillID);
            }    
        }
        else
        {               
            if (Hero.MyHero.heroController)
            {
                Hero.MyHero.heroController.StopAction();
            } 
        }
    }

    //    下面是事件处理

    public void ProcessEventData(EventData eventData)
    {
        // Unlike responses, events are dispatched on EventData.Code itself, compared against the
        // same ROOM_C_S_SUBOPEAR_TYPE values; unknown codes are ignored.
        switch (eventData.Code)
        {
            case (byte)ROOM_C_S_SUBOPEAR_TYPE.ERCS_DAMAGE_NEW:
                OnDamage_EX(eventData);
                break;
            case (byte)ROOM_C_S_SUBOPEAR_TYPE.ERCS_OBJECT_REMOVE_NEW:
                OnRemoveObject_EX(eventData);
                break;
            case (byte)ROOM_C_S_SUBOPEAR_TYPE.ERCS_DROPITEM_OWNER:
                OnDropItemOwner_EX(eventData);
                break;
            case (byte)ROOM_C_S_SUBOPEAR_TYPE.ERCS_OBJECT_REGIONCHANGE:
                OnRegionChange(eventData);
                break;
            case (byte)ROOM_C_S_SUBOPEAR_TYPE.ERCS_DIRECT_KILL:
                OnImmediateDie_EX(eventData);
                break;
            case (byte)ROOM_C_S_SUBOPEAR_TYPE.ERCS_HPCHANGE:
                OnHpChange_EX(eventData);
                break;
            case (byte)ROOM_C_S_SUBOPEAR_TYPE.ERCS_OTHER_REVIVE:
                OnPlayerRevive(eventData);
                break;
            case (byte)ROOM_C_S_SUBOPEAR_TYPE.ERCS_CAN_START_NEW:
                OnStartState(eventData);
                break;
            case (byte)ROOM_C_S_SUBOPEAR_TYPE.ERCS_LEADER_CHANGE:
                OnLeaderChange(eventData);
                break;
            case (byte)ROOM_C_S_SUBOPEAR_TYPE.ERCS_MOVESPEED_CHANGE:
                OnPlayerMoveSpeedChange(eventData);
                break;
            case (byte)ROOM_C_S_SUBOPEAR_TYPE.ERCS_EX_ATTACKSPEED_CHANGE:
                OnPlayerAttackSpeedChange(eventData);
                break;
            case (byte)ROOM_C_S_SUBOPEAR_TYPE.ERCS_EX_GUILDPROTECT_CHANGE:
                OnPlayerGuildProtectChange(eventData);
                break;
            case (byte)ROOM_C_S_SUBOPEAR_TYPE.ERCS_SPRITECAST_SKILL:
                OnSpriteCastSkill(eventData);
                break;
            case (byte)ROOM_C_S_SUBOPEAR_TYPE.ERCS_CHANGDE_MP:
                OnMpChange(eventData);
                break;
            default:
                break;
        }
    }

    private void OnDamage_EX(EventData eventData)
    {
        // Payload layout: key 1 is the attacker id, key 5 the action id, key 4 a table mapping
        // each target id to that target's info, and key 6 a heal amount read after the loop.
        int attackerId = (int)eventData[(byte)1];
        int actionId = (int)eventData[(byte)5];
        Hashtable targets = (Hashtable)eventData[(byte)4];

        if (targets != null)
        {
            foreach (DictionaryEntry target in targets)
            {
                int targetId = (int)target.Key;
                Hashtable info = (Hashtable)target.Value;

                // A target entry without an info table is skipped, but the remaining targets are
                // still processed.
                if (info == null)
                {
                    continue;
                }

                // Per-target key 1 chooses the handling; damage types other than 0, 1, 2 and 3 are
                // ignored.
                byte damageType = (byte)info[(byte)1];

                // Type 3 applies damage to the target, then applies the required back damage under
                // key 3 to the attacker. The back damage uses swapped ids, damage type 0 and flag
                // 0.
                if (damageType == 3)
                {
                    byte flag = 0;
                    int damage = (int)info[(byte)4];
                    if (info.ContainsKey((byte)5))
                    {
                        flag = (byte)info[(byte)5];
                    }
                    RoomObjectController.Instance.ObjectBeDamage(targetId, attackerId, damage, 0, actionId, flag, 0);

                    int backDamage = (int)info[(byte)3];
                    RoomObjectController.Instance.ObjectBeDamage(attackerId, targetId, backDamage, 0, actionId, 0, 0);
                }
                else if (damageType == 0 || damageType == 1)
                {
                    byte flag = 0;
                    int damage = (int)info[(byte)4];
                    if (info.ContainsKey((byte)5))
                    {
                        flag = (byte)info[(byte)5];
                    }

                    // The extra value under key 2 defaults to 0 when absent and is passed along
                    // with the target's damage.
                    int extra = 0;
                    if (info.ContainsKey((byte)2))
                    {
                        extra = (int)info[(byte)2];
                    }
                    RoomObjectController.Instance.ObjectBeDamage(targetId, attackerId, damage, damageType, actionId, flag, extra);

                    // For types 0 and 1, back damage is optional and carries its own flag from key
                    // 6, defaulting to 0; it is applied after the target's damage.
                    if (info.ContainsKey((byte)3))
                    {
                        int backDamage = (int)info[(byte)3];
                        flag = 0;
                        if (info.ContainsKey((byte)6))
                        {
                            flag = (byte)info[(byte)6];
                        }
                        RoomObjectController.Instance.ObjectBeDamage(attackerId, targetId, backDamage, 0, actionId, flag, 0);
                    }

                    // Only this client's own hits on a world-boss map feed the world-boss tally,
                    // and they count the damage dealt to the target, not the back damage.
                    if (attackerId == Hero.MyHero.myRoleData.RoleID && Hero.MyHero.GetGameMapType() == (int)MapType.GM_WORLDBOSS)
                    {
                        WorldBossMsgHandler.Instance.SelfDamage(damage);
                    }
                }
                else if (damageType == 2)
                {
                    // Type 2 reports a hit with zero damage and keeps the type, so the controller
                    // can react without an amount.
                    RoomObjectController.Instance.ObjectBeDamage(targetId, attackerId, 0, damageType, actionId, 0, 0);
                }
            }
        }

        // The heal is read even when there are no targets. A value of 0 or less shows nothing; a
        // positive value shows heal text on the attacker.
        int heal = (int)eventData[(byte)6];
        if (heal > 0)
        {
            RoomObjectController.Instance.ObjectHealText(attackerId, heal, true);
        }
    }

    private void OnRemoveObject_EX(EventData eventData)
    {
        int objId = (int)eventData[GameActorOperationCode.ObjectUniqueID];
        RoomObjectController.Instance.ObjectRemove(objId);
    }

    private void OnDropItemOwner_EX(EventData eventData)
    {
        int objId = (int)eventData[GameActorOperationCode.ObjectUniqueID];
        RoomObjectController.Instance.ObjectDropItemOwner(objId);
    }

    private void OnRegionChange(EventData eventData)
    {
        int objId = (int)eventData[GameActorOperationCode.ObjectUniqueID];
        // The region arrives under key 3, the same key SendRegionChange uses for outgoing region
        // numbers.
        int region = (int)eventData[(byte)3];
        RoomObjectController.Instance.ObjectRegionChange(objId, region);
    }

    private void OnImmediateDie_EX(EventData eventData)
    {
        int objId = (int)eventData[GameActorOperationCode.ObjectUniqueID];
        // The killer id arrives under key 17 and is passed with the victim's id.
        int killerId = (int)eventData[(byte)17];
        RoomObjectController.Instance.ImmediateDie(objId, killerId);
    }

    private void OnHpChange_EX(EventData eventData)
    {
        int objId = (int)eventData[GameActorOperationCode.ObjectUniqueID];
        // The HP value under key 16 is passed to the controller exactly as received.
        int hp = (int)eventData[(byte)16];
        RoomObjectController.Instance.NetGetHp(objId, hp);
    }

    private void OnPlayerRevive(EventData eventData)
    {
        int objId = (int)eventData[GameActorOperationCode.ObjectUniqueID];
        // A revive event is handled by removing the object through the same call that
        // OnRemoveObject_EX uses.
        RoomObjectController.Instance.ObjectRemove(objId);
    }

    private void OnStartState(EventData eventData)
    {
        // The event payload is not read; this handler only posts the can-start hint to chat.
        GameUIHUDChatBox.Instance.ShowAA(GameConfig.GetString("CHATHINT_CANSTART"), (int)ChatType.FB_Total, string.Empty, string.Empty, 0);
    }

    private void OnLeaderChange(EventData eventData)
    {
        int otherId = (int)eventData[GameActorOperationCode.ObjectUniqueID];
        int newId = (int)eventData[GameActorOperationCode.NewLeaderId];

        // The old leader is cleared before the new one is set. When both ids are the same, for
        // example 42 and 42, the hero or player ends with a leader flag of 1 rather than 0.
        if (otherId == Hero.MyHero.myRoleData.RoleID)
        {            
            Hero.MyHero.HeroLeader = 0;
        }

        // Players missing from MultiplayManager are skipped here; the hero's own flag is tracked
        // separately in HeroLeader.
        Player otherPlayer = MultiplayManager.Instance.GetPlayerByID(otherId);

        if (otherPlayer != null)
        {
            otherPlayer.IsLeader = 0;
        }

        var player = MultiplayManager.Instance.GetPlayerByID(newId);

        if (newId == Hero.MyHero.myRoleData.RoleID)
        {
            Hero.MyHero.HeroLeader = 1;
        }

        // The chat announcement is posted only when the new leader is found in MultiplayManager.
        if (player != null)
        {
            player.IsLeader = 1;
            var str = string.Format(GameConfig.GetString("CHATHINT_LEADER"), Tools.GetFriendColorName(player.PlayerName));
            GameUIHUDChatBox.Instance.ShowAA(str,(int)ChatType.FB_Total, string.Empty, string.Empty, 0);
        }

        //队长变化 刷新 房间内玩家信息        
        if (Hero.MyHero.GetGameMapType() == (int)MapType.GM_PVPFIELD_MAP)
        {
            GameUIPVPInRoom.Instance.Refresh();
        }         
    }

    private void OnPlayerMoveSpeedChange(EventData eventData)
    {
        int objId = (int)eventData[GameActorOperationCode.ObjectUniqueID];
        float speed = (float)eventData[(byte)19];

        // Move-speed changes for this client's own hero are ignored here; only other objects
        // receive the new speed.
        if (objId != Hero.MyHero.myRoleData.RoleID)
        {
            RoomObjectController.Instance.ObjectNewMoveSpeed(objId, speed);
        }
    }

    private void OnPlayerAttackSpeedChange(EventData eventData)
    {
        int objId = (int)eventData[GameActorOperationCode.ObjectUniqueID];
        // Attack speed arrives as an int under key 24 and applies to every object, including the
        // own hero, unlike move speed.
        int attackSpeed = (int)eventData[(byte)24];
        RoomObjectController.Instance.ObjectNewAttackSpeed(objId, attackSpeed);
    }

    private void OnPlayerGuildProtectChange(EventData eventData)
    {
        int objId = (int)eventData[GameActorOperationCode.ObjectUniqueID];
        // The guild-protect value arrives as an int under key 25.
        int protect = (int)eventData[(byte)25];
        RoomObjectController.Instance.ObjectNewGuildProtect(objId, protect);
    }

    private void OnSpriteCastSkill(EventData eventData)
    {
        int objId = (int)eventData[GameActorOperationCode.ObjectUniqueID];
        int skillId = (int)eventData[(byte)8];

        // The own hero also casts through SpriteSkillCaster; every cast, the hero's included, is
        // passed to KiteDatas.
        if (objId == Hero.MyHero.myRoleData.RoleID)
        {
            SpriteSkillCaster.Instance.HeroCastSkill(skillId);
        }
        KiteDatas.Instance.OnKiteCastSkill(objId, skillId);
    }

    private void OnMpChange(EventData eventData)
    {
        int objId = (int)eventData[(byte)1];
        int value = (int)eventData[(byte)6];

        // The value is passed unchanged in both branches: positive values use the true flag, and
        // zero or negative values use false.
        if (value > 0)
        {
            RoomObjectController.Instance.ObjectHealText(objId, value, true);
        }
        else
        {
            RoomObjectController.Instance.ObjectHealText(objId, value, false);
        }
    }

    /// <summary>
    /// 根据服务器应答创建对象
    /// </summary>
    /// <param name="gc">服务器传递过来的结构</param>
    void OnRoomObject_ObjectInfoResponse_new(OperationResponse gc)
    {
        // Clearing first means the controller holds only the objects listed in this response, with
        // nothing left over from an earlier room.
        RoomObjectController.Instance.Clear();

        // Total, CurTotal and SceneReEnter are required ints and are passed together to
        // HeroRoomObjectInfo below.
        int totalPlayer = (int)gc.Parameters[GameActorOperationCode.Total];
        int curPlayer = (int)gc.Parameters[GameActorOperationCode.CurTotal];
        int reEnter = (int)gc.Parameters[GameActorOperationCode.SceneReEnter];
        // Rules are cleared unconditionally, so a response without a rule list leaves the hero
        // with no rules rather than the previous room's.
        Hero.MyHero.ClearRoomRule();
        if (gc.Parameters.ContainsKey((byte)ROOM_C_S_BASE.REQ_RS_RULE_LIST))
        {
            Hashtable ruleList = (Hashtable) gc.Parameters[(byte)ROOM_C_S_BASE.REQ_RS_RULE_LIST];
            if (ruleList != null)
            {
                Hero.MyHero.SetRoomRule(ruleList);
            }            
        }

        RoomObjectController.Instance.HeroRoomObjectInfo(totalPlayer, curPlayer, reEnter);

        // ObjectInfo maps object ids to int values. Each entry is added with false as the third
        // argument, and RefreshObject_ex runs only when the table is present.
        Hashtable roomObjInfo = (Hashtable)gc.Parameters[GameActorOperationCode.ObjectInfo];

        int nCount = 0;

        if (roomObjInfo != null)
        {
            foreach (DictionaryEntry objInfo in roomObjInfo)
            {
                RoomObjectController.Instance.Add((int)objInfo.Key, (int)objInfo.Value,false);
                nCount++;
            }
            RoomObjectController.Instance.RefreshObject_ex();
        }
    }

    /// <summary>
    /// 创建单个对象详细
    /// </summary>
    /// <param name="gc">服务器传递过来的结构</param>
    void OnRoomObject_ObjectDetailResponse(OperationResponse gc)
    {
        int nObjID = (int)gc.Parameters[GameActorOperationCode.ObjectUniqueID];

        // The type is unboxed as a byte and then converted to the enum, so the server must send it
        // as a byte.
        ROOMOBJ_TYPE nType = (ROOMOBJ_TYPE) (byte)gc.Parameters[GameActorOperationCode.ObjectType];

        float px       = (float)gc.Parameters[GameActorOperationCode.PositionX];
        float pz       = (float)gc.Parameters[GameActorOperationCode.PositionZ];

        Hashtable roleContent = (Hashtable)gc.Parameters[GameActorOperationCode.ObjectInfo];   

        switch (nType)
        {
            case ROOMOBJ_TYPE.OBJ_TYPE_PLAYER:
                {
                    // The group is read only for players; other object types never look it up.
                    int ngroup    = (int)gc.Parameters[GameActorOperationCode.UintGroup];
                    GetPlayerDetail(nObjID, roleContent, px, pz,ngroup);                
                    break;
                }
            case ROOMOBJ_TYPE.OBJ_TYPE_MONSTER:
                GetMonsterDetail(nObjID, roleContent, px, pz);
                break;
            case ROOMOBJ_TYPE.OBJ_TYPE_DROPITEM:
                GetDropItemDetail(nObjID, roleContent, px, pz);
                break;
            case ROOMOBJ_TYPE.OBJ_TYPE_NPC:
                GetNpcDetail(nObjID, roleContent, px, pz);
                break;
            // For an unknown type nothing is created, and the object is not marked active.
            default:
                break;
        }
    }

    /// <summary>
    /// 应用服务器返回值创建玩家
    /// </summary>
    /// <param name="nObjID"></param> 对象唯一ID
    /// <param name="roleContent"></param> 服务器传过来的数据
    /// <param name="px"></param>
    /// <param name="pz"></param>    
    private void GetPlayerDetail(int nObjID, Hashtable roleContent, float px, float pz,int ngroup)
    {
        // The object is marked active before any field is parsed.
        RoomObjectController.Instance.ObjectActive(nObjID);

        // Required fields are unboxed directly. A missing key makes the Hashtable return null,
        // which throws when unboxed to a value type. Optional fields are checked with ContainsKey
        // and given defaults.
        Player player = new Player(nObjID);

        player.PosX = px;
        player.PosZ = pz;

        player.PGroup = ngroup;
        player.AllocPos = true;
        player.myRoleData.RoleType = (int)roleContent[(byte)PlayerPropertityType.PROP_TYPE];
        player.PlayerName = roleContent[(byte)PlayerPropertityType.PROP_NAME].ToString();

        int gId = (int)roleContent[(byte)PlayerPropertityType.GuildID_EX];
        // GuildID_EX selects a guild purview entry whose name becomes the display name; with no
        // entry, the display name is empty.
        GuildPurviewDate DataPurview = GameConfig.Instance.GuildPurview.GetPurviewDate(gId);

        if (DataPurview != null)
        {
            player.PlayerNameShow = DataPurview.m_Name;
        }
        else
        {
            player.PlayerNameShow = string.Empty;
        }

        player.myRoleData.Sex = (int)roleContent[(byte)PlayerPropertityType.PROPERTITY_SEX];
        player.CurHp = (int)roleContent[(byte)PlayerPropertityType.PROPERTITY_CURHP];
        player.MaxHp = (int)roleContent[(byte)PlayerPropertityType.PROPERTITY_MAXHP];

        // When the level key is absent, the level keeps whatever value Player starts with.
        if (roleContent.ContainsKey((byte)PlayerPropertityType.PROPERTITY_LEVEL))
        {
            player.myRoleData.Level = (int)roleContent[(byte)PlayerPropertityType.PROPERTITY_LEVEL];
        }

        if (roleContent.ContainsKey((byte)PlayerPropertityType.PROP_POS_MOVE))
        {
            // Any nonzero moving flag counts as moving.
            player.IsMove = (int)roleContent[(byte)PlayerPropertityType.PROP_POS_MOVE] == 0 ? false : true;
        }
        else
        {
            player.IsMove = false;
        }

        int nLeader = 0;
        if(roleContent.ContainsKey((byte)PlayerPropertityType.PROP_LEADER))
        {
            nLeader = (int)roleContent[(byte)PlayerPropertityType.PROP_LEADER];
        }
        player.IsLeader = nLeader;

        int equipScore = 0;
        if (roleContent.ContainsKey((byte)PlayerPropertityType.PROP_EQUIP_SCORE))
        {
            equipScore = (int)roleContent[(byte)PlayerPropertityType.PROP_EQUIP_SCORE];
        }
        player.EquipGS = equipScore;

        // The guild post is read only together with the guild name; when the name is present, the
        // post is also required.
        if (roleContent.ContainsKey((byte)PlayerPropertityType.PROPERTITY_GUILD_NAME))
        {
            player.GuildName = (string)roleContent[(byte)PlayerPropertityType.PROPERTITY_GUILD_NAME];
            player.GuildPost = (int)roleContent[(byte)PlayerPropertityType.PROPERTITY_GUILD_POST];
        }
        else
        {
            player.GuildName = string.Empty;
            player.GuildPost = 0;
        }
        if (roleContent.ContainsKey((byte)PlayerPropertityType.MOVE_SPEED))
        {
            player.NetMoveSpeed = (float)roleContent[(byte)PlayerPropertityType.MOVE_SPEED];
        }
        else
        {
            player.NetMoveSpeed = 0.0f;
        }

        // Attack speed defaults to 100 when absent, so the attack-speed step at the end still runs
        // for such players.
        if (roleContent.ContainsKey((byte)PlayerPropertityType.AttackSpeed))
        {
            player.NetAttackSpeed = (int)roleContent[(byte)PlayerPropertityType.AttackSpeed];
        }
        else
        {
            player.NetAttackSpeed = 100;
        }

        // The sprite is shown only when the follow byte is exactly 1; both sprite fields stay
        // untouched when no sprite level is sent.
        if (roleContent.ContainsKey((byte)PlayerPropertityType.PROP_SPRITE_LEVEL))
        {
            player.m_SpriteLevel = (int)roleContent[(byte)PlayerPropertityType.PROP_SPRITE_LEVEL];
            player.m_SpriteShow = ((byte)roleContent[(byte)PlayerPropertityType.PROP_ROOM_FOLLOW_SPRITE]) == 1;
        }
        // This table is looked up with int keys, while roleContent uses byte keys. A boxed int and
        // a boxed byte are different Hashtable keys, so the dress table must be keyed by int.
        Hashtable dressinghash = (Hashtable)roleContent[(byte)PlayerPropertityType.PROP_DRESS];
        player.myRoleData.DressingModels[(int)Equipment.EQUIP_WEAPON] = (int)dressinghash[(int)PlayerPropertityType.PROPERTITY_DRESSING_ARMS];
        player.myRoleData.DressingModels[(int)Equipment.EQUIP_CHEST] = (int)dressinghash[(int)PlayerPropertityType.PROPERTITY_DRESSING_CHEST];
        player.myRoleData.DressingModels[(int)Equipment.EQUIP_HEAD] = (int)dressinghash[(int)PlayerPropertityType.PROPERTITY_DRESSING_BACK];
        player.myRoleData.DressingModels[(int)Equipment.EQUIP_LEG] = (int)dressinghash[(int)PlayerPropertityType.PROPERTITY_DRESSING_HANDS];
        player.myRoleData.DressingModels[(int)Equipment.EQUIP_FOOT] = (int)dressinghash[(int)PlayerPropertityType.PROPERTITY_DRESSING_HAT];
        player.myRoleData.DressingModels[(int)Equipment.EQUIP_HANG] = (int)dressinghash[(int)PlayerPropertityType.PROPERTITY_DRESSING_BELT];
        player.myRoleData.DressingModels[(int)Equipment.EQUIP_WING] = (int)dressinghash[(int)PlayerPropertityType.PROPERTITY_DRESSING_WINGS];
        player.myRoleData.DressingModels[(int)Equipment.EQUIP_CLOAK] = (int)dressinghash[(int)PlayerPropertityType.PROPERTITY_DRESSING_CLOAK];

        //GM等级
        player.nGMLevel = (int)roleContent[(byte)PlayerPropertityType.GMLEVEL];

        // GuildID starts at 0, so players sent without the key have no guild id.
        player.GuildID = 0;

        if (roleContent.ContainsKey((byte)PlayerPropertityType.GuildID))
        {
            player.GuildID = (int)roleContent[(byte)PlayerPropertityType.GuildID];
        }

        player.GuildProtect = (int)roleContent[(byte)PlayerPropertityType.GuildProtectTime];

        GameObject objHero = RoomObjectController.Instance.GetObjectGameObject(nObjID);

        //是否已经存在Human
        if (objHero == null || nObjID == Hero.MyHero.myRoleData.RoleID)
        {
            MultiplayManager.Instance.AddPlayer(player);
            if (Hero.MyHero.GetGameMapType() == (int)MapType.GM_PVPFIELD_MAP)
            {
                PVPMsgHandler.Instance.NewPlayerEnter(nObjID);
            }
            return;
        }

        // Otherwise the existing GameObject is reactivated and refreshed from the parsed data;
        // this path does not call AddPlayer.
        objHero.SetActive(true);

        //筑基堂变色
        if (Hero.MyHero.GetGameMapType() == (int)MapType.GM_GUILDPK)
        {
            // Colouring applies only on guild-PK maps and only to the red and blue groups.
            if (player.PGroup == (int)PGroup.GROUP_RED)
            {
                Tools.SetGuangqColor(Color.red, objHero);
            }
            else if (player.PGroup == (int)PGroup.GROUP_BLUE)
            {
                Tools.SetGuangqColor(Color.blue, objHero);
            }
        }

        Health health = objHero.GetComponent<Health>();

        if (health != null)
        {
            health.maxHealth = player.MaxHp;
            health.realHealth = player.CurHp;
            // The group int is cast directly to eHealthGroup, so the two enums must share their
            // numbering.
            health.m_Group = (eHealthGroup)player.PGroup;
        }

        PlayerDress PlayerDress = objHero.GetComponent<PlayerDress>();

        if (PlayerDress)
        {
            PlayerDress.ChangeDressingItems(player.myRoleData.DressingModels);
        }

        //是否移动
        if (player.IsMove == true)
        {
            PlayerController PlayerControl = objHero.GetComponent<PlayerController>();
            PlayerControl.NetGetMovePos();
        }
         
        // A speed of 0, the default when the key is absent, leaves the motor's walking speed and
        // its backup unchanged.
        if (player.NetMoveSpeed > 0.0f)
        {
            CharacterMovementMotor PlayerMotor = objHero.GetComponent<CharacterMovementMotor>();
            if (PlayerMotor != null)
            {
                PlayerMotor.m_SpeedBackup = player.NetMoveSpeed;
                PlayerMotor.walkingSpeed = player.NetMoveSpeed;
            }
        }
              
        if (player.NetAttackSpeed > 0)
        {
            PlayerController pc = objHero.GetComponent<PlayerController>();
            if (pc != null)
            {
                // Uses the server's attack speed, which is 100 when none was sent.
                pc.ChageRateOfAtkspeed(player.NetAttackSpeed,true);
            }
        }
    }

    /// <summary>
    /// 应用服务器返回值创建怪物
    /// </summary>
    /// <param name="nObjID"></param>
    /// <param name="roleContent"></param>
    /// <param name="px"></param>
    /// <param name="pz"></param>
    private void GetMonsterDetail(int nObjID, Hashtable roleContent, float px, float pz)
    {
        RoomObjectController.Instance.ObjectActive(nObjID);
        // When RegionManager is missing, the object is still marked active but no monster is
        // created.
        if (RegionManager.Instance != null)
        {
            int monsterID = (int)roleContent[(byte)MonsterPropertityType.MONSTER_ID];
            int level = (int)roleContent[(byte)MonsterPropertityType.MONSTER_LEVEL];
            bool isBoss = (bool)(roleContent[(byte)MonsterPropertityType.MONSTER_BOSS]);
            int hp = (int)(roleContent[(byte)MonsterPropertityType.MONSTER_HP]);
            int maxHp = (int)(roleContent[(byte)MonsterPropertityType.MONSTER_MAXHP]);
            int mp = (int)(roleContent[(byte)MonsterPropertityType.MONSTER_MP]);
            int iprestige = (int)(roleContent[(byte)MonsterPropertityType.MONSTER_PRESTIGE]);
            int dwArtisanshipMax = (int)(roleContent[(byte)MonsterPropertityType.MONSTER_ARTISANSHIP_BASE]);
            // The target id is read with a PlayerPropertityType key; the monster counts as
            // belonging to this client when it equals the own RoleID.
            int targetId        = (int)(roleContent[(byte)PlayerPropertityType.PROP_TARGETID]);
            int shifouzhanji     = 0;
            int tempscaler       = 0;
            // The master id and the scaler are optional and default to 0.
            if (roleContent.ContainsKey((byte)PlayerPropertityType.PROP_MASTERID))
            {
                shifouzhanji    = (int)(roleContent[(byte)PlayerPropertityType.PROP_MASTERID]);
            }
            if (roleContent.ContainsKey((byte)PlayerPropertityType.PROP_SCALER))
            {
                tempscaler = (int)(roleContent[(byte)PlayerPropertityType.PROP_SCALER]);
            }


            bool belongme = false;
            if (targetId == Hero.MyHero.myRoleData.RoleID)
            {
                belongme = true;
            }
            // The monster is placed at the server's x and z with y fixed at 0.
            RegionManager.Instance.CreateMonster(belongme, monsterID, level, isBoss, hp, maxHp, mp, new Vector3(px, 0.0f, pz),iprestige,dwArtisanshipMax,shifouzhanji, tempscaler);
        }  
    }

    private void GetDropItemDetail(int nObjID, Hashtable roleContent, float px, float pz)
    {
        RoomObjectController.Instance.ObjectActive(nObjID);

        int itemID  = (int)roleContent[(byte)DropItemPropertityType.DROP_ITEM_ID];
        // The spawn position comes from the owner-position fields in the table, with y fixed at 0
        // in the call below.
        float fdirx = (float)roleContent[(byte)DropItemPropertityType.DROP_OWNERPOSX];
        float fdirz = (float)roleContent[(byte)DropItemPropertityType.DROP_OWNERPOSZ];
        int nCount  = (int)roleContent[(byte)DropItemPropertityType.DROP_COUNT];
        int nOwner  = 0;

        // A drop without an owner key gets owner 0.
        if (roleContent.ContainsKey((byte)DropItemPropertityType.DROP_OWNER))
        {
            nOwner = (int)roleContent[(byte)DropItemPropertityType.DROP_OWNER];
        }

        ItemBase item = GameConfig.Instance.ItemDatabase.FindItemByID(itemID);

        // For an unknown item id no drop object is created, though the object was already marked
        // active.
        if (item != null)
        {
            // The drop type is chosen from the item type: type 101 gives 2, type 100 gives 3, and
            // any other type gives 1.
            int nDropType = 1;
            if (item.type == 101)
            {
                nDropType = 2;
            }
            else if (item.type == 100)
            {
                nDropType = 3;
            }

            GameObject Drop = DropRuleManager.CreateDropItem(item, new Vector3(fdirx, 0.0f, fdirz), nCount, nDropType, nObjID);
            
            // Registers the new GameObject with the controller under this object id, so later
            // events such as owner changes and removals can find it.
            RoomObjectController.Instance.ObjectGameObject(nObjID, Drop, ROOMOBJ_TYPE.OBJ_TYPE_DROPITEM);

            DropItemInfo dropInfo = Drop.GetComponent<DropItemInfo>();

            if (dropInfo)
            {
                // Stores the owner on the drop, if it carries a DropItemInfo.
                dropInfo.PlayerOwnerID = nOwner;
            }
        }
    }

    private void GetNpcDetail(int nObjID, Hashtable roleContent, float px, float pz)
    {
        RoomObjectController.Instance.ObjectActive(nObjID);

        if (RegionManager.Instance != null)
        {
            int npcID    = (int)roleContent[(byte)NPCPropertityType.NPC_ID];
            int characterID = (int)roleContent[(byte)NPCPropertityType.NPC_CHARACTERID];
            int level = (int)roleContent[(byte)NPCPropertityType.NPC_LEVEL];
            int exp       = (int)roleContent[(byte)NPCPropertityType.NPC_EXP];
            int direction = (int)roleContent[(byte)NPCPropertityType.NPC_DIRECTION];
            int mode = (int)roleContent[(byte)NPCPropertityType.NPC_MODE];

            // The NPC is placed at the server's x and z with y fixed at 0, facing the sent
            // direction.
            RegionManager.Instance.CreateNPC(npcID, characterID, level, exp, new Vector3(px, 0.0f, pz), direction,mode);
        }
    }

    /// <summary>
    /// 请求获取对象详细
    /// </summary>
    /// <param name="nid"></param> 对象ID
    public void RequreObjectDetail_EX(int nid)
    {
        // This variant puts the sub-code and the object id directly into the top-level parameters
        // of the RoomSceneAction operation.
        Dictionary<byte, object> UnRequestToS = new Dictionary<byte, object>();

        UnRequestToS.Add(GameActorOperationCode.SubOperationCode, (byte)ROOM_C_S_SUBOPEAR_TYPE.ERCS_OBJECTDETAIL);
        UnRequestToS.Add(GameActorOperationCode.ObjectUniqueID, nid);

        Game.Instance.SendToServer((byte)OperationCode.RoomSceneAction, UnRequestToS, true);
    }

    /// <summary>
    /// 请求获取对象详细
    /// </summary>
    /// <param name="nid"></param> 对象ID
    public void RequreObjectDetail(int nid)
    {
        int nTemp = (int)ROOM_OBJECT_C_S.REQ_RS_OBJECTID;

        Dictionary<byte, object> UnRequestToS = new Dictionary<byte, object>();

        UnRequestToS.Add(GameActorOperationCode.SubOperationCode, (byte)ROOM_C_S_SUBOPEAR_TYPE.ERCS_OBJECTDETAIL);

        Hashtable RequestCS = new Hashtable();

        RequestCS.Add(nTemp, nid);

        Game.Instance.SendToServer((byte)OperationCode.RoomSceneAction, UnRequestToS, true);
    }

    /// <summary>
    /// 把角色数据发送给服务器
    /// </summary>
    /// <param name="oid"></param>
    /// <param name="newRegion"></param>
    public void SendRegionChange(int oid, int newRegion)
    {
        // Unlike the detail request, the object id and region are nested in a Hashtable under
        // DataTable. The byte-typed locals make the keys boxed bytes (2 and 3) rather than ints.
        byte nTemp1 = 2;
        byte nTemp2 = 3;

        Dictionary<byte, object> UnRequestToS = new Dictionary<byte, object>();

        UnRequestToS.Add(GameActorOperationCode.SubOperationCode, (byte)ROOM_C_S_SUBOPEAR_TYPE.ERCS_OBJECT_REGIONCHANGE);

        Hashtable RequestCS = new Hashtable();

        RequestCS.Add(nTemp1, oid);
        RequestCS.Add(nTemp2, newRegion);

        UnRequestToS.Add(GameActorOperationCode.DataTable, RequestCS);

        Game.Instance.SendToServer((byte)OperationCode.RoomSceneAction, UnRequestToS, true);
    }

   
}
