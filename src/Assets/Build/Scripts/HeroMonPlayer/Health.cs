/*
 * Tracks hit points, defense, dodge, damage-absorb shields and death for a player, monster or NPC,
 * and keeps them in step with the network and the UI. For the local master player, HP reads and
 * writes go through Hero.MyHero; for every other entity they go through the mHealth field. Network
 * damage enters through OnNetDamage, which updates HP and then notifies the controllers, effects,
 * signals and hate table. Death is reached through Die, HeroDie, ImmediateDie or a timed
 * CheckTimeToDieByGod call, and each of them sets the shared dead flag and fires dieSignals. Start
 * must run before the master-player branches work, because it sets m_IsMasterPlayer, and it also
 * registers the instance in the static m_AllHealths list, which OnDestroy later leaves.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;

public class Health : MonoBehaviour
{
    public Transform damageEffectTransform = null;        //  受击特效挂点
    /// <summary>
    /// Used for HP only when this is not the master player; realHealth reads Hero.MyHero.HP instead
    /// for the master player.
    /// </summary>
    public int mHealth = 1;
    public int maxHealth = 1;
    public bool IsEndMonster { get; set; }            // is endMonster or not
    private bool dead = false;           // is fall on the ground or not
    public int MonsterType { get; set; }  //monster or npc
    public bool Invincible { get; set; }

    public SignalSender dieSignals;
    public SignalSender damageSignals;
    public Transform trExpPos;
    public Transform HpLostPos;
    public GameObject m_BloodObj = null;
    public bool m_bShowDmgEffectImm = true;
    public bool m_DieCanMoveBack = false;       //monster die can move back

    /// <summary>
    /// Set in Start from RoleData.IsMaster, and only when a PlayerController is present; until then
    /// every property falls back to the local fields.
    /// </summary>
    private bool m_IsMasterPlayer = false;

    public HateControl m_hateControl = null;

    public eHealthGroup m_Group { get; set; }


    /// <summary>
    /// Holds every live instance: Start adds it and OnDestroy removes it, so a component destroyed
    /// before Start never enters the list.
    /// </summary>
    public static List<Health> m_AllHealths = new List<Health>();

    #region 防御
    private int mDefPower = 0;
    /// <summary>
    /// Multiplier on defense, starting at 1.0; ChangeRateOfDef adds percent steps, so +25 turns 1.0
    /// into 1.25.
    /// </summary>
    private float m_RateDef = 1.0f;
    #endregion

    #region 躲闪
    private int m_DodgeRate = 0;            // %dodge rate
    private float m_RateDodge = 1.0f;
    #endregion

    public bool GodInvincible = false;
    public float m_TimeToDieByGod = 0.0f;

    [HideInInspector]
    public MonsterAI m_mai = null;

    #region 吸收
    private List<AbsorbInfo> m_AbsorbList = new List<AbsorbInfo>();
    /// <summary>
    /// Kept in the range 0 to 99 by AddDeDmgVal and reset to 0 in Start.
    /// </summary>
    private int m_DeDmgVal = 0;             //减低伤害值
    #endregion

    private BuffController m_BuffController = null;

    private int m_RecoveVal = 0;            //回血值
    private float m_RecoveTime = 0.0f;      //回血时间

    [HideInInspector]
    public PlayerController m_plCtrl = null;

    public int m_DropRuleId = 0;        //personal build drop id
    public NetTrigger m_NetTrigger = null;

    public int m_AbsorbEffectId = 0;
    public int m_DropLevel = 0;          //drop according to this level

    public int m_DieEffectId = 0;
    public RoleData m_myRoleData = null;
    private bool m_NeedSendNet = false;
    /// <summary>
    /// Last HP and max HP sent by RefreshNetSendHP, compared each tick so that only changes are
    /// sent.
    /// </summary>
    float m_oldSendHP = 0;
    float m_oldSendMaxHP = 0;

    /// <summary>
    /// Passed to the hate table as the damage source in OnNetDamage.
    /// </summary>
    public GameObject m_Attacker { get; set; }           //damage 导致你死亡的单位

    #region Health

    public int realHealth
    {
        get
        {
            if (m_IsMasterPlayer)
                return (int)Hero.MyHero.HP;
            else
                return mHealth;
        }
        // For a non-master end monster, each write also pushes the new fraction to the boss HP
        // line, so boss HP bars follow every change.
        set
        {
			if (m_IsMasterPlayer)
				Hero.MyHero.HP = value;
            else
            {
                mHealth = value;
                if (IsEndMonster)
                    Hero.MyHero.BossHPLine = normalizedHealth();
            }
        }
    }

    public bool isDead
    {
        get
        {
            return dead;
        }
    }

    public int GetMonsterHP
    {
        get
        {
            return mHealth;
        }
    }

    public int MaxHP
    {
        get
        {
            if (m_IsMasterPlayer)
                return Hero.MyHero.MaxHP;
            else
                return maxHealth;
        }
        // Writing max HP also refills current HP to that value, so any caller that wants a lower
        // current HP must set realHealth afterwards, as NetGetHp does.
        set
        {
            maxHealth = value;

            realHealth = value;
        }
    }

    public int DropID { get; set; }

    public int MonsterLevel { get; set; }

    public int MonsterExp { get; set; }

    public int DefPower
    {
        get
        {
            // Base defense times m_RateDef, truncated to int; for example, 200 base at rate 1.25
            // gives 250.
            if (m_IsMasterPlayer)
                return (int)((float)Hero.MyHero.AttrData.GetHeroDefPower() * m_RateDef);
            else
                return (int)((float)mDefPower * m_RateDef);
        }
        set { mDefPower = value; }
    }

    public int DodgeRate
    {
        get
        {
            if (m_IsMasterPlayer)
            {
                // The hero's dodge is scaled by m_RateDodge, then talent 34 reshapes it through
                // WaterRule while HP is full, and talent 35 reshapes it while TestHPLower(30)
                // holds; both can apply in turn.
                int rate = (int)((float)Hero.MyHero.AttrData.GetHeroDodgeRate() * m_RateDodge);

                if (Hero.MyHero.TalentValue[34] != 0 && Hero.MyHero.HP == Hero.MyHero.MaxHP)
                {
                    rate = Hero.WaterRule(rate, Hero.MyHero.TalentValue[34]);
                }
                if (Hero.MyHero.TalentValue[35] != 0 && Hero.MyHero.TestHPLower(30))
                {
                    rate = Hero.WaterRule(rate, Hero.MyHero.TalentValue[35]);
                }

                return rate;
            }
            else
                return (int)((float)m_DodgeRate * m_RateDodge);
        }
        set { m_DodgeRate = value; }
    }
    #endregion

    /// <summary>
    /// Asks AssetHolder to load the death effect early, so that Die can usually find the prefab
    /// without waiting.
    /// </summary>
    public void Awake()
    {
        if (this.m_DieEffectId > 0 && AssetHolder.Instance != null)
            AssetHolder.Instance.PrepareESAsset(this.m_DieEffectId);
    }

	// Use this for initialization
	public void Start ()
    {
        // Clears recovery timers, the network flag and damage reduction, so that a reused object
        // does not carry state from a previous life.
        if (m_RecoveTime > 0)
            m_RecoveTime = 0;

        if (m_NeedSendNet)
            m_NeedSendNet = false;

        if (m_RecoverRateBack)
            m_RecoverRateBack = false;

        if (m_RecoveRateTime > 0.0f)
            m_RecoveRateTime = 0.0f;

        m_DeDmgVal = 0;

        // Effects spawn at this transform, so it falls back to the object's own transform when
        // none is assigned.
        if (damageEffectTransform == null)
            damageEffectTransform = transform;
        m_myRoleData = this.gameObject.GetComponent<RoleData>();
        if (m_myRoleData)
        {
            m_plCtrl = this.gameObject.GetComponent<PlayerController>();
            if (m_plCtrl != null)
            {
                m_IsMasterPlayer = m_myRoleData.IsMaster;

                // Group 0 counts as unset, and the player check runs before the monster check, so
                // an object with both components becomes a player.
                if (this.m_Group == 0)
                    this.m_Group = eHealthGroup.EPG_PLAYER;

                if(m_BloodObj != null)
                {
                    if(m_IsMasterPlayer)
                    {
                        m_BloodObj.SetActive(false);
                    }
                    else
                    {
                        if(Hero.MyHero.IsShowPlayerBloodGameMap())
                        {
                            m_BloodObj.SetActive(true);
                        }
                        else
                        {
                            m_BloodObj.SetActive(false);
                        }
                    }
                }
            }
        }

        m_mai = (MonsterAI)this.gameObject.GetComponent(typeof(MonsterAI));
        if (m_mai!= null)
        {
            if (this.m_Group == 0)
                this.m_Group = eHealthGroup.EPG_MONSTER;
        }

        m_BuffController = this.gameObject.GetComponent<BuffController>();

        if (m_DropRuleId > 0)
            DropID = m_DropRuleId;


        // HP sync polling runs once per second, starting after one second, only for the master
        // player in a team outside a public zone.
        if (m_IsMasterPlayer && PublicZoneController.Instance == null && Hero.MyHero.GetHeroTeam() != null)
        {
            InvokeRepeating("RefreshNetSendHP", 1, 1);
        }

        m_AllHealths.Add(this);
	}

    void OnDestroy()
    {
        m_AllHealths.Remove(this);
    }

    void OnEnable()
    {
        if (m_BloodObj != null)
        {
            m_BloodObj.SetActive(true);
        }
        // Cancels before rescheduling, so enabling the object again restarts the forced-death
        // timer instead of stacking a second one.
        if (m_TimeToDieByGod != 0.0f)
        {
            CancelInvoke("CheckTimeToDieByGod");
            Invoke("CheckTimeToDieByGod", m_TimeToDieByGod);
        }
    }

    public void Update()
    {
		if (dead)
			return;

        // Only the master player is found dead by polling, because its HP lives in Hero.MyHero and
        // can change elsewhere; other entities die through the explicit death methods.
        if (m_IsMasterPlayer && !dead && realHealth <= 0)
        {
            dead = true;
            if (dieSignals != null)
                dieSignals.SendSignals(this);
            return;
        }
    }

    public void RefreshNetSendHP()
    {
        if (m_IsMasterPlayer && PublicZoneController.Instance == null && Hero.MyHero.GetHeroTeam() != null)
        {
            // The float fields compare with the int properties after conversion; for example, HP
            // 80 after 90 triggers one SendMyHp, and a second unchanged tick sends nothing.
            if (m_oldSendHP != realHealth || m_oldSendMaxHP != MaxHP)
            {
                usePhoton.mInstance.SendMyHp(Hero.MyHero.myRoleData.RoleID);
                m_oldSendHP = realHealth;
                m_oldSendMaxHP = MaxHP;
            }
        }
    }

    private void NetSendMonsterHP()
    {
        // Wraps the monster id, max HP and current HP, each under a byte key, inside a nested
        // Hashtable, tags the outer dictionary with the monster-HP event type, and sends it to the
        // server; m_mai must be set.
        Dictionary<byte, object> hash = new Dictionary<byte, object>();
        hash.Add((byte)244, E_EV_TYPE.EV_MONSTER_HP_EX);
        System.Collections.Hashtable ht = new System.Collections.Hashtable();
        ht.Add((byte)85, m_mai.m_nMonsterID);
        ht.Add((byte)115, MaxHP);
        ht.Add((byte)81, realHealth);
        hash.Add((byte)245, ht);
        Game.Instance.SendToServer(253, hash, true);
    }

    public void NetGetHp(int nHP, int nMaxHP)
    {
        // Max HP is set first because its setter refills HP; the following line then replaces the
        // refill with the server value.
        MaxHP = nMaxHP;
        realHealth = nHP;
    }

    public bool onDodge()
    {
        // The roll is 0 to 99 and succeeds when it is at or below the rate, so rate 0 still
        // succeeds on a roll of 0, and 99 or more always succeeds.
        int nVal = UnityEngine.Random.Range(0, 100);
        if (nVal <= DodgeRate)
        {
            return true;
        }

        return false;
    }

    public void OnDamage(int amount, int hitType = 0, int beAttackType = 0, bool isCombo = true)
    {
    }

    public void OnNetDamage(int CurHp, int hitType = 0, int beAttackType = 0, bool bAttackerIsMaster = false, bool isCombo = true, int nLeft = 0)
    {
        // The flash plays for every non-dodge hit, even on a dead target, before the dead check
        // returns.
        if (beAttackType != 1)
        {
            HitFlash hf = (HitFlash)transform.GetComponent("HitFlash");
            if (hf)
            {
                if (bAttackerIsMaster)
                {
                    hf.Active(0, 0);
                }
                else
                {
                    hf.Active(1, 1);     
                }
            }
        }

        if (dead)
            return;

        // beAttackType 1 is a dodge: no HP changes, only the dodge event for the master player or
        // a zero "lost" text for a hit landed by the master player.
        if (1 == beAttackType)
        {
            if (m_IsMasterPlayer)
            {
                Hero.MyHero.BoardCastHeroEvent(Hero.E_HERO_EVENT.ONDODGE);
            }
            else
            {
                if (GameLogicController.Instance != null && bAttackerIsMaster)
                {
                    if (HpLostPos != null)
                    {
                        GameObject textPre = ObjectPool.poolHandle.CreateObject(GameLogicController.Instance.TextStylePre, HpLostPos.position, HpLostPos.rotation, -1.0f);
                        if (textPre != null)
                        {
                            ExpEffect effectex = (ExpEffect)textPre.transform.GetComponent<ExpEffect>();
                            if (effectex != null)
                                effectex.SetLost(0, beAttackType);
                        }
                    }
                }                
            }

            return;
        }


        // CurHp is used as the damage amount here, not as the remaining HP.
        int hp = CurHp;
        
        if (m_IsMasterPlayer)
        {
            // beAttackType 2 marks a critical hit for the master player's HP effect, and the
            // master player's HP changes only through SetHPWithEffect.
            bool iscri = 2 == beAttackType;
            Hero.MyHero.SetHPWithEffect(-hp, iscri);

            Hero.MyHero.HitFromEnemy();

            Hero.MyHero.IncAmountOfInflicted(hp);
        }
        else if (bAttackerIsMaster)
        {
            if (isCombo && hp > 0)
                Hero.MyHero.IncComboCount();

            Hero.MyHero.IncAmountOfDamage(hp);

            if (GameLogicController.Instance != null)
            {
                if (HpLostPos != null)
                {
                    GameObject textPre = ObjectPool.poolHandle.CreateObject(GameLogicController.Instance.TextStylePre, HpLostPos.position, HpLostPos.rotation, -1.0f);
                    if (textPre != null)
                    {
                        ExpEffect effectex = (ExpEffect)textPre.transform.GetComponent<ExpEffect>();
                        if (effectex != null)
                            effectex.SetLost(hp, beAttackType);
                    }
                }
            }
           
        }

        if (!m_IsMasterPlayer)
        {
            // A positive nLeft is taken as the authoritative remaining HP; otherwise damage is
            // subtracted. At 100 HP with 30 damage, nLeft 0 gives 70 and nLeft 55 gives 55.
            if (nLeft > 0)
                realHealth = nLeft;
            else
                realHealth -= CurHp;
        }

        if (realHealth < 0)
            realHealth = 0;

        if (m_plCtrl)
            m_plCtrl.BeHitted();

        if (m_mai)
            m_mai.HpLost(hp);

        // Effects, damage signals and hate run only for positive damage, and hate is added only
        // while the target is still alive.
        if (hitType > 0 && hp > 0)
            ShowShoujiEffect(hitType);

        if (damageSignals != null && hp > 0)
            damageSignals.SendSignals(this);

        if (realHealth > 0 && m_hateControl != null && hp > 0)
            m_hateControl.AddHateByDmg(m_Attacker, hp);
    }

    //玩家复活
    public void Revive()
    {
        // Clears invincibility along with death and refills HP to max.
        dead = false;
        Invincible = false;
        realHealth = MaxHP;
    }

    public void HeroDie()
    {
        // Ignores the master player and anything already dead, so repeated calls fire dieSignals
        // once.
        if (!m_IsMasterPlayer && !dead)
        {
            realHealth = 0;
            dead = true;
            if (dieSignals != null)
                dieSignals.SendSignals(this);
        }
    }

    public void Die(bool dieAni, bool isMasterAttack)
    {
        if (m_TimeToDieByGod != 0.0f)
            CancelInvoke("CheckTimeToDieByGod");

        // Objects on layer 8 take the player death path, which skips the sound, the effect and the
        // end-of-game handling below.
        if (this.gameObject.layer == 8)
        {
            PlayerDie();
            return;
        }



        // An inactive object returns here before dead is set, so it stays alive for later checks.
        if (!this.gameObject.activeSelf)
            return;

        realHealth = 0;
        dead = true;
        if (dead && MonsterType != 0)
        {
            Vector3 pos = this.transform.position;
            pos.y = 0;
            Vector3 vec1 = Hero.MyHero.heroController.transform.position;
            vec1.y = 0;
            float dis = Vector3.Distance(pos, vec1);
            // Volume fades with distance on the ground plane from the hero: 10 units gives
            // (25-10)/25 = 0.6, and 25 units or more plays nothing; the death sound reads m_mai,
            // so typed monsters need a MonsterAI.
            float fTemp = (25.0f - dis) / 25.0f;
            if (SoundControlManager.Instance && fTemp > 0.0f)
                SoundControlManager.Instance.PlaySound(GameConfig.Instance.MonsterNameDB.GetDeadSoundByID((int)m_mai.m_MonsterType), fTemp);
        }

        // dieSignals fire only on this animated path; ImmediateDie with nshow other than 1 kills
        // without them.
        if (dieAni)
        {
            if (dieSignals != null)
                dieSignals.SendSignals(this);

            if (this.m_DieEffectId > 0)
            {
                GameObject EsPre = AssetHolder.Instance.GetESPre(this.m_DieEffectId);
                if (EsPre != null)
                {
                    GameObject eftObj = ObjectPool.poolHandle.CreateObject(EsPre, this.transform.position, Quaternion.identity, 1.0f);
                    if (eftObj)
                    {
                        ParticleSystem psss = eftObj.GetComponentInChildren<ParticleSystem>();
                        if (psss)
                            psss.Play();
                    }
                }
            }

            if (this.m_DieCanMoveBack && this.m_mai)
                this.m_mai.ResetDieMoveForce(false);
        }

        if (m_BloodObj != null)
        {
            m_BloodObj.SetActive(false);
        }

        // Killing the end monster outside survival and Nian modes ends the level, disables the
        // other monsters and marks the boss as dead for the region manager.
        if (IsEndMonster && SurvivalController.Instance == null && NianController.Instance == null)
        {
            GameObject _obj = GameObject.Find("GameEndMgr");
            if (_obj)
            {

                GameEnd _sc = _obj.GetComponent<GameEnd>();
                if (_sc)
                {
                    _sc.OnMsgGameEnd();
                }
            }

            // 杀死其他小怪
            MonsterAI.DisableNotBossMonsters();

            if (RegionManager.Instance != null)
                RegionManager.Instance.BossDead = true;
        }

        if (Hero.MyHero.heroController != null)
            Hero.MyHero.heroController.ClearTarget(this.gameObject);

        if (m_NetTrigger)
            m_NetTrigger.OnUnlock();
    }

    private IEnumerator ShowDamageEffect(int nid)
    {
        // Polls once per fixed update until the prefab loads, giving up after 181 waits, when the
        // counter passes 180.
        short nCount = 0;
        while (AssetHolder.Instance.GetESPre(nid) == null)
        {
            if (nCount > 180)
                yield break;

            nCount++;
            yield return new WaitForFixedUpdate();
        }

        GameObject EsPre = AssetHolder.Instance.GetESPre(nid);
        if (EsPre != null)
        {
            GameObject eftObj = ObjectPool.poolHandle.CreateObject(EsPre, damageEffectTransform.position, Quaternion.identity, 1.0f);
            if (eftObj != null)
            {
                eftObj.SetActive(true);
                ParticleSystem psss = eftObj.GetComponentInChildren<ParticleSystem>();
                if (psss)
                    psss.Play();
            }
        }

        yield return null;
    }

	//怪物血条
	public float normalizedHealth()
    {
        // Divides by the maxHealth field rather than MaxHP; for example, 30 of 120 gives 0.25.
        return realHealth / (float)maxHealth;
    }

    private void DoDropItem()
    {
    }

    private void PlayerDie()
    {
        if (!dead)
        {
            // Only the master player has HP zeroed here; other players keep their current HP value
            // while being marked dead.
            if (m_IsMasterPlayer)
                realHealth = 0;
            dead = true;
            if (dieSignals != null)
                dieSignals.SendSignals(this);
        }
    }

    private void SendDieEvent()
    {
    }
	
    public void ResetHealth()
    {
        realHealth = MaxHP;
    }

    #region MONSTER Absorb

    public void AddDeDmgVal(int val)
    {
        // Accumulates and clamps to 0 to 99; for example, 90 plus 20 stores 99, and -5 from 0
        // stores 0.
        m_DeDmgVal += val;
        if (m_DeDmgVal < 0)
            m_DeDmgVal = 0;
        else if (m_DeDmgVal >= 100)
            m_DeDmgVal = 99;
    }

    #endregion

    #region other interface

    public void AddAbsorb(BuffInfo bi, int nVal)
    {
        int nTemp = nVal;
        // Buff 4 is reshaped by talent 42 before storing.
        if (bi.m_Id == 4 && Hero.MyHero.TalentValue[42] != 0)
        {
            nTemp = Hero.WaterRule(nVal, Hero.MyHero.TalentValue[42]);
        }

        // Holds one entry per buff id: adding again replaces the shield value instead of adding to
        // it.
        foreach (AbsorbInfo ai in m_AbsorbList)
        {
            if (ai.m_BuffInf.m_Id == bi.m_Id)
            {
                ai.m_Val = nTemp;
                return;
            }            
        }

        AbsorbInfo temp = new AbsorbInfo();
        temp.m_BuffInf = bi;
        temp.m_Val = nTemp;
        m_AbsorbList.Add(temp);
    }

    public void RemoveAbsorb(BuffInfo bi)
    {
        // Removal happens only when a BuffController was found in Start.
        if (m_BuffController)
        {
            for (int i = 0; i < m_AbsorbList.Count; ++i)
            {
                if (m_AbsorbList[i].m_BuffInf.m_Id == bi.m_Id)
                {
                    m_AbsorbList.Remove(m_AbsorbList[i]);
                }
            }
        }
    }

    private int DealAbsorb(int nVal)
    {
        // Shields are used newest first, from the end of the list. Shields [50, 30] against 70
        // damage use up the 30 (removed, OnAbsorbOver called), leave 40, then cut the 50 to 10 and
        // return 0. Going backwards keeps the lower indexes valid after each removal.
        for (int i = m_AbsorbList.Count - 1; i >= 0; --i)
        {
            if (m_AbsorbList[i].m_Val > nVal) // 吸收掉对应伤害的值,并返回0
            {
                m_AbsorbList[i].m_Val -= nVal;
                if (m_AbsorbEffectId > 0) { ShowShoujiEffect(m_AbsorbEffectId); }
                return 0;
            }
            else if (m_AbsorbList[i].m_Val == nVal)
            {
                m_AbsorbList[i].m_Val = 0;
                if (m_BuffController)
                {
                    m_BuffController.OnAbsorbOver(m_AbsorbList[i].m_BuffInf);
                }                
                m_AbsorbList.Remove(m_AbsorbList[i]);
                if (m_AbsorbEffectId > 0) { ShowShoujiEffect(m_AbsorbEffectId); }
                return 0;
            }
            else // 伤害值比吸收值高，移除吸收并继续吸收
            {
                nVal -= m_AbsorbList[i].m_Val;
                m_AbsorbList[i].m_Val = 0;
                if (m_BuffController)
                {
                    m_BuffController.OnAbsorbOver(m_AbsorbList[i].m_BuffInf);
                }
                m_AbsorbList.Remove(m_AbsorbList[i]);
            }
        }

        // Damage left after every shield is spent; an empty list returns the input unchanged.
        return nVal;
    }

    public void ChangeRateOfDef(int nVal)
    {
        if (nVal != 0)
        {
            m_RateDef += ((float)nVal / 100.0f);
        }
    }

    public void ChangeRateOfDodge(int nVal)
    {
        if (nVal != 0)
        {
            m_RateDodge += ((float)nVal / 100.0f);
        }
    }

    public void ChangeRecove(int nVal)
    {
        // Recovery amounts add up, and a nonzero total schedules the next tick one second ahead,
        // while a zero total clears the timer.
        m_RecoveVal += nVal;
        if (m_RecoveVal != 0)
            m_RecoveTime = Time.time + 1.0f;
        else
            m_RecoveTime = 0.0f;
    }

    public void AddHealth(int val)
    {
        // Clamped to max HP; for the master player, SetHPWithEffect then receives the requested
        // val, not the clamped gain.
        realHealth += val;
        if (realHealth > MaxHP)
            realHealth = MaxHP;
        if (m_IsMasterPlayer)
        {
            Hero.MyHero.SetHPWithEffect((int)val, false);
        }
    }

    public void AddHealthByRate(int val)
    {
        // Integer percent of max HP: 10 on 250 gives 25, and 3 on 50 gives 1 because 150/100
        // truncates.
        int nVal = (MaxHP * val) / 100;

        realHealth += nVal;
        if (realHealth > MaxHP)
            realHealth = MaxHP;
        if (m_IsMasterPlayer)
        {
            Hero.MyHero.SetHPWithEffect(nVal, false);
        }
    }

    public void ShowShoujiEffect(int nid)
    {
        if (nid <= 0)
            return;

        // Spawns the effect at once when its prefab is cached; otherwise it requests loading and
        // lets the ShowDamageEffect coroutine spawn it once the prefab is ready.
        GameObject EsPre = AssetHolder.Instance.GetESPre(nid);
        if (EsPre != null)
        {
            GameObject eftObj = ObjectPool.poolHandle.CreateObject(EsPre, damageEffectTransform.position, Quaternion.identity, 1.0f);
            if (eftObj != null)
            {
                eftObj.SetActive(true);
                ParticleSystem psss = eftObj.GetComponentInChildren<ParticleSystem>();
                if (psss)
                    psss.Play();
            }
        }
        else
        {
            AssetHolder.Instance.PrepareESAsset(nid);
            StartCoroutine(ShowDamageEffect(nid));            
        }
    }
    #endregion
    public void RecoverRateOfBack()
    {
    }

    int m_RecoveRateVal = 0;            //回血值
    float m_RecoveRateTime = 0.0f;      //回血时间
    public void ChangeRecoveRate(int nVal)
    {
        // Same accumulate-and-schedule rule as ChangeRecove, kept in separate fields.
        m_RecoveRateVal += nVal;
        if (m_RecoveRateVal != 0)
            m_RecoveRateTime = Time.time + 1.0f;
        else
            m_RecoveRateTime = 0.0f;
    }

    public void ImmediateDie(int nshow)
    {
        realHealth = 0;
        // An nshow of 1 takes the animated path, with signals, death effect and move-back; any
        // other value kills silently.
        Die(nshow == 1, false);
    }

    public void CheckTimeToDieByGod()
    {
        // Called by the timer started in OnEnable, after m_TimeToDieByGod seconds.
        Die(true, false);
    }

    bool m_RecoverRateBack = false;
    public void NetSendNewHp()
    {
    }
}
