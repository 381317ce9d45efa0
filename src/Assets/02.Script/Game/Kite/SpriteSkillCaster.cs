/*
 * Tracks skill cooldowns for the local hero and turns skill casts into server messages and local
 * buff changes. RequestCastSkill only checks that the skill exists and is off cooldown, then sends
 * a request. HeroCastSkill records the cooldown end time and runs RealCastSkill. RealCastSkill
 * either gathers targets inside a shape around the hero and sends them in one attack message, or
 * adds a buff to self, enemies or same-group units in range. The only state is the cooldown
 * dictionary on the single lazily created instance. Every target scan walks Health.m_AllHealths
 * and measures distance on the x-z plane.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SpriteSkillCaster
{
    /// <summary>
    /// Created on first read, so every caller shares one cooldown table until ClearData empties it.
    /// </summary>
    public static SpriteSkillCaster Instance
    {
        get
        {
            if (m_Instance == null)
            {
                m_Instance = new SpriteSkillCaster();
            }
            return m_Instance;
        }
    }

    /// <summary>
    /// Drops all cooldown entries, so every skill counts as ready afterward.
    /// </summary>
    public void ClearData()
    {
        m_SkillCDs.Clear();
    }

    /// <summary>
    /// Stores an absolute end time in Time.time seconds and overwrites any earlier entry for the
    /// same ID.
    /// </summary>
    void AddSkillCD(int nSkID, float tm)
    {
        m_SkillCDs[nSkID] = tm;
    }

    /// <summary>
    /// A skill with no entry is never in cooldown, and because the comparison is strict it is ready
    /// again at exactly its end time.
    /// </summary>
    public bool IsInCD(int nSkID)
    {
        if (m_SkillCDs.ContainsKey(nSkID) && Time.time < m_SkillCDs[nSkID])
        {
            return true;
        }

        return false;
    }

    public float GetSkillLeftCD(int nSkID)
    {
        if (m_SkillCDs.ContainsKey(nSkID))
        {
            // Example: end time 12.5 at Time.time 10 gives fRlt -2.5, so 2.5 seconds are returned;
            // once the end time has passed the result is 0.
            float fRlt = Time.time - m_SkillCDs[nSkID];
            if (fRlt >= 0)
            {
                return 0;
            }
            return -fRlt;
        }

        return 0;
    }

    public bool RequestCastSkill(int nSkillID)
    {
        // Unknown IDs are refused before any cooldown check or message.
        SkillData sd = GameConfig.Instance.SkillDB.GetSkillByID(nSkillID);
        if (sd == null)
        {
            return false;
        }
        if (IsInCD(nSkillID))
        {
            return false;
        }
        // The request carries a fixed code under key 244 and the skill ID under key 8, sent as
        // operation 177. No cooldown is started here.
        Dictionary<byte, object> dict = new Dictionary<byte, object>();

        dict.Add((byte)244, (byte)22);
        dict.Add((byte)8, nSkillID);
        Game.Instance.SendToServer(177, dict, true);
        return true;
    }

    public void HeroCastSkill(int nSkillID)
    {
        // m_ColdDown is divided by 1000 before being added to Time.time, so a value of 1500 makes
        // the skill ready 1.5 seconds from now.
        SkillData skData = GameConfig.Instance.SkillDB.GetSkillByID(nSkillID);
        if (skData == null)
        {
            return;
        }
        //技能cd
        AddSkillCD(nSkillID, Time.time + (float)(skData.m_ColdDown) / 1000);

        // The cooldown is already stored at this point, so it holds even if RealCastSkill returns
        // early because there is no hero controller.
        RealCastSkill(skData);
    }

    private void RealCastSkill(SkillData skData)
    {
        if (Hero.MyHero.heroController == null)
        {
            return;
        }
        // The damage and buff branches are independent, so a skill with both a damage value and a
        // buff does both.
        if (skData.m_DmgValue > 0) //攻击型
        {
            CheckHitted(skData.m_DmgRangeType, skData.m_DmgRange, skData.m_FanCos, 0, skData);
        }
        // Target types other than 1, 2 and 3 apply no buff. The enemy and team branches reuse
        // m_DmgRange as their radius.
        if (skData.m_BuffId > 0) //增 减益
        {
            //自己增益
            if (skData.m_TargetType == 2)
            {
                PefromBuffToSelf(skData.m_BuffId, skData.m_BuffTime);
            }
            //敌方减益
            else if (skData.m_TargetType == 1)
            {
                BuffEnemy(skData.m_BuffId, skData.m_BuffTime, skData.m_DmgRange);
            }
            //队伍增益
            else if (skData.m_TargetType == 3)
            {
                PerformBuffToTeam(skData.m_BuffId, skData.m_BuffTime, skData.m_DmgRange);
            }
        }
    }

    /// <summary>
    /// Every shape filters candidates through PlayerCheckTarget and widens reach by the target's
    /// m_mai.m_BodyR, or 0 without m_mai. Targets lacking m_myRoleData are hit-tested but never
    /// reported. All hits go out in one message.
    /// </summary>
    private void CheckHitted(int nType, float nDist, float nFanDegree, int nShouji, SkillData skData)
    {
        int i;
        int nBodyR = 0;
        Transform tfHero = Hero.MyHero.heroController.transform;
        Health hpSelf = Hero.MyHero.heroController.gameObject.GetComponent<Health>();
        List<int> ListIDTags = new List<int>();
        if (nType == 1)//扇
        {
            Vector3 vSelfForward = tfHero.forward;
            float fAngle = 0;
            Vector3 vTagForward = Vector3.zero;
            for (i = 0; i < Health.m_AllHealths.Count; i++)
            {
                if (false == AttackTargetCheck.PlayerCheckTarget(hpSelf, Health.m_AllHealths[i]))
                    continue;
                if (Health.m_AllHealths[i].m_mai != null)
                {
                    nBodyR = Health.m_AllHealths[i].m_mai.m_BodyR;
                }
                else
                {
                    nBodyR = 0;
                }

                // Fan shape: nFanDegree is compared against a dot product of unit vectors, so it
                // acts as a cosine. For example, 0.5 keeps targets within about 60 degrees either
                // side of facing. Both vectors keep their y component.
                if (DistOf2D(tfHero.position, Health.m_AllHealths[i].transform.position) <= nDist + nBodyR)
                {
                    vTagForward = (Health.m_AllHealths[i].transform.position - tfHero.position).normalized;
                    fAngle = Vector3.Dot(vSelfForward, vTagForward);  
                    if(fAngle < nFanDegree)
                    {
                        continue;
                    }
                    if (Health.m_AllHealths[i].m_myRoleData != null)
                        ListIDTags.Add(Health.m_AllHealths[i].m_myRoleData.RoleID);
                }
            }
        }
        else if (nType == 2)//球
        {
            // Sphere shape: only the widened distance matters, and direction is ignored.
            for (i = 0; i < Health.m_AllHealths.Count; i++)
            {
                if (false == AttackTargetCheck.PlayerCheckTarget(hpSelf, Health.m_AllHealths[i]))
                    continue;
                if (Health.m_AllHealths[i].m_mai != null)
                {
                    nBodyR = Health.m_AllHealths[i].m_mai.m_BodyR;
                }
                else
                {
                    nBodyR = 0;
                }

                if (DistOf2D(tfHero.position, Health.m_AllHealths[i].transform.position) <= nDist + nBodyR)
                {
                    if (Health.m_AllHealths[i].m_myRoleData != null)
                        ListIDTags.Add(Health.m_AllHealths[i].m_myRoleData.RoleID);
                }
            }
        }
        else if (nType == 3)//矩形
        {
            // Rectangle shape: the strip runs along the hero's facing. Targets behind the hero,
            // with a negative dot, are skipped.
            Vector3 vForwardSelf = tfHero.forward;
            //归一化
            vForwardSelf.Normalize();

            float fDotDegree = 0;

            Vector3 vecSelf2Target = Vector3.zero;

            for (i = 0; i < Health.m_AllHealths.Count; i++)
            {
                if (false == AttackTargetCheck.PlayerCheckTarget(hpSelf, Health.m_AllHealths[i]))
                    continue;
                if (Health.m_AllHealths[i].m_mai != null)
                {
                    nBodyR = Health.m_AllHealths[i].m_mai.m_BodyR;
                }
                else
                {
                    nBodyR = 0;
                }


                vecSelf2Target = Health.m_AllHealths[i].transform.position - tfHero.position;
                //归一化
                vecSelf2Target.Normalize();

                fDotDegree = Vector3.Dot(vForwardSelf, vecSelf2Target); //判断是否在我前进180度方向

                if (fDotDegree < 0)
                {
                    continue;
                }

                float fselfdist = DistOf2D(tfHero.position, Health.m_AllHealths[i].transform.position);
                // Splits the flat distance into a part along facing and a sideways part. Example:
                // distance 5 and dot 0.6 give 3 along and 4 across. With m_FanCos 6 as the full
                // width and body radius 1, 4*2 = 8 is at most 8, so the target is hit.
                float ffdist = fselfdist * fDotDegree; // 三角形相邻边长度
                if (ffdist > nDist + nBodyR)
                {
                    continue;
                }
                float fcendist = Mathf.Sqrt(fselfdist * fselfdist - ffdist * ffdist);
                if (fcendist * 2 <= skData.m_FanCos + nBodyR*2)
                {
                    if (Health.m_AllHealths[i].m_myRoleData != null)
                        ListIDTags.Add(Health.m_AllHealths[i].m_myRoleData.RoleID);
                }
            }

        }
        else
        {
            // Any other type uses a fixed 0.7 cosine, about 45 degrees either side, within the
            // widened distance.
            Vector3 vSelfForward = tfHero.forward;
            float fAngle = 0;
            Vector3 vTagPos = Vector3.zero;
            for (i = 0; i < Health.m_AllHealths.Count; i++)
            {
                if (false == AttackTargetCheck.PlayerCheckTarget(hpSelf, Health.m_AllHealths[i]))
                    continue;

                if (Health.m_AllHealths[i].m_mai != null)
                {
                    nBodyR = Health.m_AllHealths[i].m_mai.m_BodyR;
                }
                else
                {
                    nBodyR = 0;
                }

                if (DistOf2D(tfHero.position, Health.m_AllHealths[i].transform.position) <= nDist + nBodyR)
                {
                    vTagPos = (Health.m_AllHealths[i].transform.position - tfHero.position).normalized;
                    fAngle = Vector3.Dot(vSelfForward, vTagPos);

                    if (fAngle >= 0.7f)
                    {
                        if(Health.m_AllHealths[i].m_myRoleData!=null)
                            ListIDTags.Add(Health.m_AllHealths[i].m_myRoleData.RoleID);
                    }
                }
            }
        }
        // Nothing is sent when no target qualified.
        if (ListIDTags.Count > 0)
        {
            NetSendAttackEvent(ListIDTags, skData.m_Id, nShouji);
        }
    }

    /// <summary>
    /// The buff source is the hero's own role ID. Nothing happens if the hero has no
    /// BuffController.
    /// </summary>
    private void PefromBuffToSelf(int nBuffID, float tm)
    {
        BuffController bfCtrl = Hero.MyHero.heroController.gameObject.GetComponent<BuffController>();
        if (bfCtrl != null)
        {
            bfCtrl.AddBuff(nBuffID, tm, Hero.MyHero.myRoleData.RoleID);
        }
    }


    private void PerformBuffToTeam(int nBuffID, float tm, float nRange)
    {
        Transform myTrans = Hero.MyHero.heroController.transform;
        Health health = Hero.MyHero.heroController.gameObject.GetComponent<Health>();
        // A hero in EPG_GROUPALL buffs only itself, since every unit would otherwise count as a
        // teammate.
        if (health.m_Group == eHealthGroup.EPG_GROUPALL)
        {
            PefromBuffToSelf(nBuffID, tm);
            return;
        }
        for (int i = 0; i < Health.m_AllHealths.Count; i++)
        {
            // Inactive or dead units are skipped. If the hero's own Health is in the list, the
            // hero is buffed too, because its distance is 0.
            if (!Health.m_AllHealths[i].gameObject.activeSelf || Health.m_AllHealths[i].isDead)
            {
                continue;
            }
            if (Health.m_AllHealths[i].m_Group != health.m_Group)
            {
                continue;
            }
            // Team range adds no body radius, unlike the enemy and attack checks.
            if (DistOf2D(myTrans.position, Health.m_AllHealths[i].transform.position) <= nRange)
            {
                BuffController mybfCtrl = Health.m_AllHealths[i].gameObject.GetComponent<BuffController>();
                if (mybfCtrl)
                {
                    mybfCtrl.AddBuff(nBuffID, tm, Hero.MyHero.myRoleData.RoleID);
                }
            }

        }
    }
    /// <summary>
    /// Uses the same target filter as attacks and widens the radius by each target's body radius.
    /// </summary>
    private void BuffEnemy(int nBuffID, float tm, float nRange)
    {
        Transform myTrans = Hero.MyHero.heroController.transform;
        Health health = Hero.MyHero.heroController.gameObject.GetComponent<Health>();

        int nBodyR = 0;

        for (int i = 0; i < Health.m_AllHealths.Count; i++)
        {
            if (false == AttackTargetCheck.PlayerCheckTarget(health, Health.m_AllHealths[i]))
                continue;
            if (Health.m_AllHealths[i].m_mai != null)
            {
                nBodyR = Health.m_AllHealths[i].m_mai.m_BodyR;
            }
            else
            {
                nBodyR = 0;
            }

            if (DistOf2D(myTrans.position, Health.m_AllHealths[i].transform.position) <= nBodyR + nRange)
            {
                BuffController mybfCtrl = Health.m_AllHealths[i].gameObject.GetComponent<BuffController>();
                if (mybfCtrl)
                {
                    mybfCtrl.AddBuff(nBuffID, tm, Hero.MyHero.myRoleData.RoleID);
                }
            }

        }
    }

    //技能目标
    private void NetSendAttackEvent(List<int> taglist, int nskillid, int nshouji)
    {
        // Checked again so that an empty list never produces a message.
        if (taglist.Count > 0)
        {
            Dictionary<byte, object> dict = new Dictionary<byte, object>();
            dict.Add((byte)244, (byte)10);
            Hashtable dtTable = new Hashtable();
            dtTable.Add((byte)1, Hero.MyHero.myRoleData.RoleID);
            dtTable.Add((byte)2, nskillid);
            dtTable.Add((byte)5, nshouji);

            // Target role IDs become keys with their list index as value. Hashtable.Add throws on
            // a repeated role ID.
            Hashtable Hashdt = new Hashtable();
            for (int i = 0; i < taglist.Count; i++)
            {
                Hashdt.Add(taglist[i], i);
            }
            dtTable.Add((byte)3, Hashdt);
            // The target table goes under key 3 of the inner table, beside attacker, skill and
            // nShouji. The inner table is sent under key 245 as operation 177.
            dict.Add((byte)245, dtTable);
            Game.Instance.SendToServer(177, dict, true);
        }

    }


    /// <summary>
    /// Height is ignored. For example, (0,5,0) and (3,0,4) are 5 apart.
    /// </summary>
    float DistOf2D(Vector3 p1, Vector3 p2)
    {
        float fdx = p1.x - p2.x;
        float fdy = p1.z - p2.z;
        return Mathf.Sqrt(fdx * fdx + fdy * fdy);
    }

    /// <summary>
    /// Maps skill ID to the Time.time at which the skill becomes ready again.
    /// </summary>
    Dictionary<int, float> m_SkillCDs = new Dictionary<int, float>();

    private static SpriteSkillCaster m_Instance;
}
