/*
 * Client side of the survival mode. It receives survival events pushed through MultiplayManager
 * and turns them into status changes, HUD countdowns, hero reward and skill data, and tower
 * invulnerability. Awake subscribes ProcessEventData and publishes the static Instance, and
 * OnDestroy undoes both. ProcessOpSurvival switches on the subtype byte in Value1 and reads the
 * other parameters each subtype needs. m_curStatus changes only through these events and is read
 * by DoDie. Of the public design fields, only TowerRoleID is used here, to preload the tower
 * asset.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

/// <summary>
/// ExecuteInEditMode makes Awake, Start and OnDestroy run in the editor as well, so the
/// subscription and Instance are set there too.
/// </summary>
[ExecuteInEditMode]
public class SurvivalController : MonoBehaviour
{
    private static SurvivalController mInstance;
    public static SurvivalController Instance { get { return mInstance; } }

    public enum STATUS
    {
        NONE = 0,
        START = 1,
        IDLE = 2,
        READYMONSTER = 3,
        GAMEPLAY = 4,
        REWARD = 5,
        GAMEOVER = 6,
        GAMEENDING = 7,
    }

    /// <summary>
    /// Stays NONE until the first status-changing event; SURVIVAL_INIT does not change it, while
    /// NEXTWAVE sets IDLE.
    /// </summary>
    STATUS m_curStatus = STATUS.NONE;

    [HideInInspector]
    public int CurWave = 0;



    public float TimeToStart;
    public float TimeToNextWave;
    public float TimeForReward;
    public float TimeGameplayMonsterDead;

    public Transform[] SpawnPositions;

    public int MonsterTypeOfWave;
    public int MonsterCountEachType;

    public Transform TowerPosition;
    public int TowerRoleID;

    public int LevelPerWave;
    public int WaveCountForIndexIncrease;
    public int SkItemBaseID;
    public MonsterSet[] monsterSets;
    public int[] Sk1CD;
    public int[] Sk2CD;
    public int[] Sk3CD;

    //Client
    int m_tmpSec;
    string m_tmpCountDown;
    /// <summary>
    /// Room-object uid of the tower, set by SURVIVAL_INIT and optionally refreshed by
    /// SURVIVAL_GAMEPLAY; GetTowerNPC resolves it.
    /// </summary>
    int uidOfTowerNPC;

    void Awake()
    {
        MultiplayManager.Instance.onSyncEvent += ProcessEventData;
        mInstance = this;
    }
    void OnDestroy()
    {
        MultiplayManager.Instance.onSyncEvent -= ProcessEventData;
        mInstance = null;
    }

    void Start()
    {
        if (Game.Instance.IsNetGame)
        {
            // In a networked game the controller removes itself on any map that is not a survival
            // map; offline it always stays.
            if (Hero.MyHero.CurrentMapInfo == null || Hero.MyHero.CurrentMapInfo.MapType != (int)MAP_TYPE.MAP_SURVIVAL)
            {
                Destroy(this);
                return;
            }
        }

        m_curStatus = STATUS.NONE;

        if(AssetHolder.Instance != null)
        {
            AssetHolder.Instance.PrepareMonsterAsset(TowerRoleID);
        }

        // Calls LogicUpdate by name once per second, starting one second after Start.
        InvokeRepeating("LogicUpdate", 1.0f, 1.0f);
    }


    void LogicUpdate()
    {
        if (m_curStatus == STATUS.GAMEPLAY)
        {
            
        }
    }

    /// <summary>
    /// Returns null when there is no RoomObjectController; otherwise the lookup result for the
    /// stored uid is returned.
    /// </summary>
    public GameObject GetTowerNPC()
    {
        if (RoomObjectController.Instance != null)
            return RoomObjectController.Instance.GetObjectGameObject(uidOfTowerNPC);
        return null;
    }

    /// <summary>
    /// Only the survival event code is handled; every other sync event passes through untouched.
    /// </summary>
    void ProcessEventData(ExitGames.Client.Photon.EventData eventData)
    {
        var parameters = eventData.Parameters;
        switch (eventData.Code)
        {
            case GameLogicConstant.EventSurvival:
                ProcessOpSurvival(parameters);
                break;
        }
    }

    public void ProcessOpSurvival(Dictionary<byte, object> evData)
    {
        // Values are unboxed with exact casts, so the sent type must match. Value3 is a float for
        // INIT, NEXTWAVE and TOWER_GOD but an int for REWARD, and a mismatch throws
        // InvalidCastException.
        byte type = (byte)evData[(byte)global::ParameterCode.Value1];
        switch (type)
        {
            case GameLogicConstant.SURVIVAL_INIT:
                float sec = (float)evData[(byte)global::ParameterCode.Value3];
                // The float seconds are truncated for the HUD, so 9.8 shows a 9-second countdown.
                HUDSurvival.Instance.DoHUDStartCountDown((int)sec);
                uidOfTowerNPC = (int)evData[(byte)global::ParameterCode.Value5];
                Hero.MyHero.SurvivalSkItemBaseID = (int)evData[(byte)global::ParameterCode.Value14];
                break;
            case GameLogicConstant.SURVIVAL_NEXTWAVE:
                float nextSec = (float)evData[(byte)global::ParameterCode.Value3];
                CurWave = (int)evData[(byte)global::ParameterCode.Value4];
                // A new wave stops any reward-wait countdown still running before the next-wave
                // countdown starts.
                HUDSurvival.Instance.StopHUDWaitRewardCountDown();
                HUDSurvival.Instance.DoHUDNextWaveCountDown(CurWave, (int)nextSec);
                m_curStatus = STATUS.IDLE;
                break;
            case GameLogicConstant.SURVIVAL_GAMEPLAY:
                HUDSurvival.Instance.m_info.gameObject.SetActive(false);
                m_curStatus = STATUS.GAMEPLAY;
                // Value5 and Value14 are optional here and only overwrite the values from INIT
                // when present.
                if (evData.ContainsKey((byte)ParameterCode.Value4))
                {
                }
                if (evData.ContainsKey((byte)ParameterCode.Value5))
                {
                    uidOfTowerNPC = (int)evData[(byte)global::ParameterCode.Value5];
                }
                if (evData.ContainsKey((byte)ParameterCode.Value14))
                {
                    Hero.MyHero.SurvivalSkItemBaseID = (int)evData[(byte)global::ParameterCode.Value14];
                }
                MultiplayManager.Instance.AddNewEvent(MPETypes.SURVIVAL_GAMEPLAY_START);
                break;
            case GameLogicConstant.SURVIVAL_GAMEOVER:
                m_curStatus = STATUS.GAMEOVER;
                GameUIHUD.Instance.SetCurStatue(GameUIHUD.E_UISTATUS.E_SURVIVALGAMEOVER);
                break;
            case GameLogicConstant.SURVIVAL_GAMEENDING:
                m_curStatus = STATUS.GAMEENDING;
                GameUIHUD.Instance.SetCurStatue(GameUIHUD.E_UISTATUS.E_SURVIVALWIN);
                break;
            case GameLogicConstant.SURVIVAL_REWARD:
                m_curStatus = STATUS.REWARD;
                // Both item lists are rebuilt on every reward event. Value6 (the current wave) is
                // required, and the next-wave list stays empty when Value15 is missing.
                Hero.MyHero.SurvivalCurWaveItems.Clear();
                Hashtable itemTable = (Hashtable)evData[(byte)ParameterCode.Value6];
                foreach (System.Collections.DictionaryEntry keyPairValue in itemTable)
                {
                    // Each hashtable entry maps an item id to a stack count, so {1001: 3} becomes
                    // one item of id 1001 with CountOfStack 3.
                    var curItem = InvGameItem.createNewItem((int)keyPairValue.Key, 0, true);
                    curItem.CountOfStack = (int)keyPairValue.Value;
                    Hero.MyHero.SurvivalCurWaveItems.Add(curItem);
                }

                Hero.MyHero.SurvivalNextWaveItems.Clear();
                if (evData.ContainsKey((byte)ParameterCode.Value15))
                {
                    itemTable = (Hashtable)evData[(byte)ParameterCode.Value15];
                    foreach (System.Collections.DictionaryEntry keyPairValue in itemTable)
                    {
                        var curItem = InvGameItem.createNewItem((int)keyPairValue.Key, 0, true);
                        curItem.CountOfStack = (int)keyPairValue.Value;
                        Hero.MyHero.SurvivalNextWaveItems.Add(curItem);
                    }
                }

                GameUISurvivalAward.Instance.SetShow(true);

                //安装服务器代码设计，当前波数奖励分发倒计时结束时通知服务器
                int timer = (int)evData[(byte)ParameterCode.Value3];
                HUDSurvival.Instance.DoHUDWaitRewardCountDown(timer);

                break;
            case GameLogicConstant.SURVIVAL_REWARD_ADDMONEY:
                // 客户端先不处理
                break;
            case GameLogicConstant.SURVIVAL_SK:
                var sk1Level = (int)evData[(byte)ParameterCode.Value7];
                var sk1CD = (int)evData[(byte)ParameterCode.Value8];

                var sk2Level = (int)evData[(byte)ParameterCode.Value9];
                var sk2CD = (int)evData[(byte)ParameterCode.Value10];

                var sk3Level = (int)evData[(byte)ParameterCode.Value11];
                var sk3CD = (int)evData[(byte)ParameterCode.Value12];

                // All three slots are overwritten, so SurvivalSkills must already hold at least
                // three entries. Listeners are notified afterwards through SURVIVAL_SKILL_INFO.
                Hero.MyHero.SurvivalSkills[0] = new Hero.SurvivalSkillBase(sk1Level, sk1CD);
                Hero.MyHero.SurvivalSkills[1] = new Hero.SurvivalSkillBase(sk2Level, sk2CD);
                Hero.MyHero.SurvivalSkills[2] = new Hero.SurvivalSkillBase(sk3Level, sk3CD);

                MultiplayManager.Instance.AddNewEvent(MPETypes.SURVIVAL_SKILL_INFO);
                break;
            case GameLogicConstant.SURVIVAL_SK1CD:
            case GameLogicConstant.SURVIVAL_SK2CD:
            case GameLogicConstant.SURVIVAL_SK3CD:
                // The three cooldown subtypes share this handler. The skill index 0, 1 or 2
                // travels in UID, and the Value13 cooldown is the single parameter.
                var cdEx = (int)evData[(byte)ParameterCode.Value13];
                MPEventArgs mpEventArgs = new MPEventArgs();
                mpEventArgs.Type = MPETypes.SURVIVAL_SKILL_CD;
                if (type == GameLogicConstant.SURVIVAL_SK1CD)
                {
                    mpEventArgs.UID = 0;
                }
                else if (type == GameLogicConstant.SURVIVAL_SK2CD)
                {
                    mpEventArgs.UID = 1;
                }
                else if (type == GameLogicConstant.SURVIVAL_SK3CD)
                {
                    mpEventArgs.UID = 2;
                }
                mpEventArgs.Params.Add(cdEx);
                MultiplayManager.Instance.AddNewEvent(mpEventArgs);
                break;
            case GameLogicConstant.SURVIVAL_TOWER_GOD:
                var timeGod = (float)evData[(byte)global::ParameterCode.Value3];
                MultiplayManager.Instance.AddNewEvent(MPETypes.SURVIVAL_TOWER_GOD, (int)timeGod);
                // The TOWER_GOD notification is queued before the tower lookup, so listeners
                // receive it even when the tower object is missing.
                var go = Instance.GetTowerNPC();
                if (go == null) return;
                var health = go.GetComponent(typeof(Health)) as Health;
                if (health!= null)
                {
                    // Invulnerability stays on until a SURVIVAL_TOWER_GODEND event clears it;
                    // nothing here times it out.
                    health.GodInvincible = true;
                }
                break;
            case GameLogicConstant.SURVIVAL_TOWER_GODEND:
                var go2 = Instance.GetTowerNPC();
                if (go2 == null) return;
                var health2 = go2.GetComponent(typeof(Health)) as Health;
                if (health2 != null)
                {
                    health2.GodInvincible = false;
                }
                break;
            default:
                break;
        }
    }


    /// <summary>
    /// The death screen is suppressed once the game has reached a win or game-over state, so those
    /// result screens are not replaced.
    /// </summary>
    public void DoDie()
    {
        if (m_curStatus != STATUS.GAMEENDING && m_curStatus != STATUS.GAMEOVER)
        GameUIHUD.Instance.SetCurStatue(GameUIHUD.E_UISTATUS.E_DEATH);
    }



    /// <summary>
    /// Outgoing requests; any resulting survival events come back through ProcessEventData.
    /// </summary>
    public void SendServerIsRewardFinish()
    {
        Game.Instance.RequestSurvivalRoom(CODE_SURVIVAL_ROOM_TYPE.FINISH_REWARD);
    }

    public void SendServerGetReward()
    {
        Game.Instance.RequestSurvivalRoom(CODE_SURVIVAL_ROOM_TYPE.GET_REWARD);
    }
}
