/*
 * Steps through the beginner guide, which is held in static state. InitData loads flowLst from
 * BeginnersGuideConfigDB. Each GetNextSubFlowVector3 call rebuilds uiDict from the EnumBtnID
 * values and HelpTransformMain's transforms, which hides every marker. It then advances the
 * sequence and returns the matching guide step with its marker shown. AddCurrentSequenceNumber
 * moves to the next flow once the sequence passes that flow's highest step, and reports progress
 * to UnLock_Datas.
 */
using System;
using System.Collections.Generic;
using Engine.Utility;
using UnityEngine;


public class HelpButtonClickStatus
{
	/// <summary>
	/// Starts false. Button 9's click handler advances the guide only while this is false and then
	/// sets it, so that step advances once.
	/// </summary>
	public static bool Is_Teaching_Move = false;
}

public class HelpFlowConfig
{
    #region 属性

    public static List<HelpFlowInfo> flowLst = new List<HelpFlowInfo>();
    public static Dictionary<int, HelpFlowUIInfo> uiDict = new Dictionary<int, HelpFlowUIInfo>();

    public static int CurrentHelpFlowID { get; set; }

    public static int CurrentSequenceNumber { get; set; }
    #endregion

    #region 方法

    /// <summary>
    /// 刷新字典 Transform
    /// </summary>
    public static void RefreshTransformDict()
    {
        uiDict.Clear();

        foreach (int enum_value in Enum.GetValues(typeof(EnumBtnID)))
        {
            HelpFlowUIInfo model = new HelpFlowUIInfo();

            model.ID = enum_value;

            // Without HelpTransformMain, every entry keeps a null ShowPos, so no guide step can be
            // found.
            if (HelpTransformMain.Instance != null)
            {
                model.ShowPos = HelpTransformMain.Instance.GetShowPos(model.ID);
                // One transform serves as both the marker and its collider, so hiding or showing
                // either affects both.
                model.ShowPosCollider = model.ShowPos;
            }

            if (uiDict.ContainsKey(model.ID) == false)
            {
                uiDict.Add(model.ID, model);
            }
        }
        ClearCollider();
    }

    /// <summary>
    /// 隐藏 Collider
    /// </summary>
    public static void ClearCollider()
    {
        if (uiDict.Count > 0)
        {

            foreach (HelpFlowUIInfo model in uiDict.Values)
            {
                if (model.ShowPosCollider != null)
                {
                    model.ShowPosCollider.gameObject.SetActive(false);
                }
                if (model.ShowPos != null)
                {
                    model.ShowPos.gameObject.SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// 初始化数据
    /// </summary>
    public static void InitData()
    {
        flowLst = BeginnersGuideConfigDB.Instance.AllList;
    }

    /// <summary>
    /// 获取下一步 引导的菜单
    /// </summary>
    /// <returns></returns>
    public static HelpFlowInfo GetNextSubFlowVector3()
    {
        // Rebuilding first hides every marker, so only the step returned below is left visible.
        RefreshTransformDict();

        // The sequence is advanced before the search, so the step returned is the one after the
        // previous call's step.
        AddCurrentSequenceNumber();

        HelpFlowInfo retModel = null;
        if (flowLst.Count > 0)
        {
            foreach (var item in flowLst)
            {
                if (item.FlowID == CurrentHelpFlowID)
                {
                    if (item.SequenceNumber == CurrentSequenceNumber)
                    {
                        HelpFlowUIInfo uiModel = new HelpFlowUIInfo();
                        if (uiDict.ContainsKey(item.FlowUIID))
                        {
                            uiModel = uiDict[item.FlowUIID];
                        }
                        // An entry whose FlowUIID is missing from uiDict gets an empty
                        // HelpFlowUIInfo with a null ShowPos, and is skipped.
                        if (uiModel.ShowPos != null)
                        {
                            retModel = item;
                            retModel.ShowPos = uiModel.ShowPos;

                            if (uiModel.ShowPosCollider != null)
                            {
                                uiModel.ShowPosCollider.gameObject.SetActive(true);
                            }
                            return retModel;
                        }
                    }
                }
            }
        }
        return retModel;
    }

    /// <summary>
    /// 引导
    /// </summary>
    public static void AddCurrentSequenceNumber()
    {
        CurrentSequenceNumber++;

        int tempMaxSequenceNumber = 0;
        foreach (var item in flowLst)
        {
            if (item.FlowID == CurrentHelpFlowID)
            {
                if (tempMaxSequenceNumber < item.SequenceNumber)
                {
                    tempMaxSequenceNumber = item.SequenceNumber;
                }
            }
        }
        // Example: flow 2 has steps 1 to 3, and the number goes from 3 to 4, which exceeds 3, so
        // the flow becomes 3 with progress 0. At flow 4 or above, the flow ID stays the same and
        // no progress is set. The save request below is sent in every case.
        if (CurrentSequenceNumber > tempMaxSequenceNumber)
        {
            if (CurrentHelpFlowID < 4)
            {
                CurrentHelpFlowID++;
                UnLock_Datas.Instance.SetNowMissionRate(CurrentHelpFlowID, 0);//当前解锁节点
            }
        }
        else
        {
            UnLock_Datas.Instance.SetNowMissionRate(CurrentHelpFlowID, CurrentSequenceNumber);//当前解锁节点
        }
        UnLock_Datas.Instance.Request_SaveSequence(CurrentHelpFlowID, CurrentSequenceNumber);//发送协议，保存数据库
    }

    #endregion
}
