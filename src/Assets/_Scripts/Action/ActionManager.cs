/*
 * Runs configured actions for the local hero and keeps the shared list of cooldowns they start.
 * PlayAction looks up an action, performs its type-specific checks or effects, then starts the
 * action's cooldown through StartCD, which shortens the time by the hero's VIP medicine-cooldown
 * power. UpdateCD must be called regularly, because it is what flips each ActionCD to finished.
 * The query methods read that flag, or the remaining milliseconds, by cooldown ID, and ID 0 means
 * no cooldown. All state lives in one lazily created instance.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class ActionManager
{
    /// <summary>
    /// Holds at most one ActionCD per cooldown ID, since StartCD reuses an existing entry. Entries
    /// are removed only by CleanCD.
    /// </summary>
    List<ActionCD> m_cdList = new List<ActionCD>();



    static ActionManager mInstance = null;
    public static ActionManager Instance
    {
        get
        {
            CreateInstance();
            return mInstance;
        }
    }

    public static void CreateInstance()
    {
        if (mInstance == null)
        {
            mInstance = new ActionManager();
        }
    }
    public void CleanCD()
    {
        m_cdList.Clear();
    }


    float ActionTime = 0;
    public void UpdateCD()
    {
        if (m_cdList.Count <= 0) 
            return;
        ActionTime = Time.time;

        for (int i = 0; i < m_cdList.Count; i++ )
        {
            // Finished entries are skipped. A restarted cooldown becomes unfinished again through
            // StartCooldown.
            if (m_cdList[i].IsFinished == false)
                m_cdList[i].Update(ActionTime);
        }
    }

    public bool IsCooldownFinished(int cdID)
    {
        if(cdID == 0) return true;

        foreach(ActionCD ac in m_cdList)
        {
            if (ac.cdID == cdID)
                return ac.IsFinished;
        }
        // An ID that was never started counts as finished.
        return true;
    }

    public int GetCDLeftMS(int cdID)
    {
        if (cdID == 0)
            return 0;
        foreach (ActionCD ac in m_cdList)
        {
            if (ac.cdID == cdID)
                return ac.GetLeftMS();
        }
        return 0;
    }

    public void StartCD(int cdID, int milesec)
    {
        if (cdID == 0) return;

        int vipCool = 0;
        // Example: 5000 ms with a VIP value of 20 becomes 5000 * 80 / 100 = 4000 ms. Values above
        // 100 are clamped, so the time reaches 0 rather than going negative, and StartCooldown(0)
        // marks the cooldown finished at once.
        if (GameConfig.Instance.VipConfiger.GetVipPow(Hero.MyHero.VipLevel, EVipPowType.EVPT_MEDICINECD, out vipCool))
        {
            if (vipCool > 100) vipCool = 100;
            milesec = milesec * (100 - vipCool) / 100;
        }

        // Restarting an existing ID overwrites its start time and length instead of adding a
        // second entry.
        foreach (ActionCD ac in m_cdList)
        {
            if (ac.cdID == cdID)
            {
                ac.StartCooldown(milesec);
                return;
            }
        }

        ActionCD acNew = new ActionCD(cdID);
        acNew.StartCooldown(milesec);
        m_cdList.Add(acNew);
    }


    //------------------------------------------

    public int GetCDLeftMSByActID(int actionID)
    {
        ActionBase ab = GameConfig.Instance.ActionDB.FindActionByID(actionID);
        if (ab == null)
            return 0;
        return GetCDLeftMS(ab.CooldownID);
    }

    public bool IsCDFinishedByActID(int actionID)
    {
        ActionBase ab = GameConfig.Instance.ActionDB.FindActionByID(actionID);
        // Unlike GetCDLeftMSByActID, an unknown action reports false here, so it reads as not
        // ready.
        if (ab == null)
            return false;
        return IsCooldownFinished(ab.CooldownID);
    }


    //------------------------------------------

    public bool PlayAction(int actionID)
    {
        ActionBase ab = GameConfig.Instance.ActionDB.FindActionByID(actionID);
        if (ab == null)
            return false;
        return PlayAction(ab);
    }

    public bool PlayAction(ActionBase action)
    {
        // Only types 1 to 13 are accepted. Types without a case below fall to the default branch
        // and simply start the cooldown.
        if (action.ActionType <= 0 || action.ActionType >= 14)
        {
            Debug.Log("Unknown action type " + action.ActionType);
            return false;
        }

        bool executed = true;

        switch (action.ActionType)
        {
            case 1:
                {
                    PlayerController pc = (PlayerController)Hero.MyHero.heroObj.GetComponent(typeof(PlayerController));
                    if (pc)
                        pc.PlayPotionEffect(true);
                }
                break;
            case 2:
                {
                    PlayerController pc = (PlayerController)Hero.MyHero.heroObj.GetComponent(typeof(PlayerController));
                    if (pc)
                        pc.PlayPotionEffect(false);
                }
                break;
            case 6:
                {
                    int giftActID = 0;
                    if (int.TryParse(action.param1, out giftActID) == false)
                        return false;
                    GiftBase gb = GameConfig.Instance.GiftDB.FindDataByID(giftActID);
                    if (gb == null)
                        return false;
                    // A gift needs one free backpack slot per item. Example: 5 items with 3 free
                    // slots shows the message with 2. With enough space the case only breaks, so
                    // the cooldown starts and true is returned.
                    if (Hero.MyHero.HeroBackpack.GetCountOfEmptyPosition() < gb.ItemCount)
                    {
                        int numNotEnough = gb.ItemCount - Hero.MyHero.HeroBackpack.GetCountOfEmptyPosition();
                        GameUIMessageBox.DoMessageOKBox(string.Format(GameConfig.GetString("GIFT_BACKPACK_FULL"), numNotEnough), null);
                        return false;
                    }
                    break;
                }
            case 7:
                {
                    //根据当前玩家的职业，从对应的参数中取礼包id
                    int giftActID = 0;

                    // A role type outside 1 to 4 leaves giftActID at 0, which is then looked up
                    // like any other ID.
                    if (Hero.MyHero.RoleType == 1)
                    {
                        if (int.TryParse(action.param1, out giftActID) == false)
                            return false;
                    }
                    else if (Hero.MyHero.RoleType == 2)
                    {
                        if (int.TryParse(action.param2, out giftActID) == false)
                            return false;
                    }
                    else if (Hero.MyHero.RoleType == 3)
                    {
                        if (int.TryParse(action.param3, out giftActID) == false)
                            return false;
                    }
                    else if (Hero.MyHero.RoleType == 4)
                    {
                        if (int.TryParse(action.param4, out giftActID) == false)
                            return false;
                    }
                    GiftBase gb = GameConfig.Instance.GiftDB.FindDataByID(giftActID);
                    if (gb == null)
                        return false;
                    if (Hero.MyHero.HeroBackpack.GetCountOfEmptyPosition() < gb.ItemCount)
                    {
                        int numNotEnough = gb.ItemCount - Hero.MyHero.HeroBackpack.GetCountOfEmptyPosition();
                        GameUIMessageBox.DoMessageOKBox(string.Format(GameConfig.GetString("GIFT_BACKPACK_FULL"), numNotEnough), null);
                        return false;
                    }
                    break;
                }
            case 11:
                {
                    int learnTalentId = 0;
                    if (int.TryParse(action.param1, out learnTalentId) == false)
                        return false;

                    //请求学习的技能ID
                    bool legalSkill = Hero.IsAbleToLearnTalent(learnTalentId, Hero.MyHero.LearntTalentList);

                    //判断技能是否合法  如果不合法就不做任何操作 反之 学习或升级技能
                    if (legalSkill == true)
                    {
                        if (Hero.IsTalentLearnt(learnTalentId, Hero.MyHero.LearntTalentList) == false)
                        {
                            Game.Instance.RequestSkill(SKILL_OP_CODE.LEARN, learnTalentId);
                        }
                        else
                        {
                            GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("SKILL_HAVELEARN"), null);
                        }
                    }
                }
                // Every path of this case reaches the break, so the cooldown starts and true is
                // returned even when nothing was requested.
                break;
            case 12:// 专精cd时间判断
                {
                    // Case 12 never starts a cooldown. While the soul cooldown runs it asks the
                    // server for the price and returns false; once the cooldown has ended it
                    // returns true.
                    if (Hero.MyHero.GetSoulCDEndTime() > DateTime.Now)//cd未结束，则进入支付提示
                    {
                        Game.Instance.RequestRoleSoulPay(CODE_ROLESOUL_TYPE.REQUEST_CD_PRICE, ROLESOUL_DAY.NONE);
                        return false;
                    }
                }
                return true;
            default:
                    executed = true;
                break;
        }


        //开始计时
        if (action.CooldownID > 0 && action.CooldownTime > 0)
        {
            // Both the cooldown ID and the time must be positive. Case 12 and every failure return
            // above skip this step.
            StartCD(action.CooldownID, action.CooldownTime);
        }

        return executed;
    }
}
