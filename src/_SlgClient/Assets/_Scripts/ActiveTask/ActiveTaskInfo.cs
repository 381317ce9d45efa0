/*
 * Holds the fields of one active task and tests a reached phase against its step count.
 */
using UnityEngine;

//活跃度的任务信息
public class ActiveTaskInfo
{

    public int taskId;                //任务id
    public int taskType;				//要求任务类型

    public int taskStep;				//任务步数
    public int taskItem;				//任务奖励道具
    public int taskNum;					//任务奖励道具数量
    public int taskGem;					//奖励钻石数量
    public int taskGold;				//奖励金币数量
    public int taskRefeshType;				//更新任务类型
    public int taskRefeshTime;				//更新时长
    public int starUp;						//巅峰升星翻倍

    public string describe = null;				//任务描述

    public bool meetPhase(int phase)
    {
        //字典表里的taskstep分三种类型 1 连续的  2 具体的某几种 3 从0开始
        if (taskType == (int)AT_TYPE.ATY_NEW_WEAPON ||taskType == (int)AT_TYPE.ATY_WEAPON_NEW
            || taskType == (int)AT_TYPE.ATY_WEAPON_STRFROZEN
            || taskType == (int)AT_TYPE.ATY_WEAPON_STRPETRI
            || taskType == (int)AT_TYPE.ATY_WEAPON_STRBOOM)
        {//只有购买/制造武器任务为2 其余的任务均为1且包括0
            // For these five weapon types the phase must equal taskStep exactly; other types pass
            // at or above it. Example with taskStep 3: phase 4 passes only for non-weapon types.
            return phase == this.taskStep;
        }
        else
        {
            return phase >= this.taskStep;
        }
    }

    /// <summary>
    /// The test is strictly greater: with taskStep 3, phase 3 completes the task, but only phase 4
    /// allows the extra claim.
    /// </summary>
    public bool meetExtraGet(int phase)
    {
        //追加任务 完成等级超过步数即可完成额外领取
        return phase > taskStep;
    }
}
