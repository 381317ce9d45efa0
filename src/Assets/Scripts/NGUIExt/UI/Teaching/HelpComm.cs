/*
 * Defines integer IDs for the help flows, plus a helper that records in PlayerPrefs that a role
 * has used a given help entry.
 */
using Engine.Utility;
using UnityEngine;

public class EnumHelpID
{
    public const int EnumFlowID_0_Close = 0;   //关闭助手
    public const int EnumFlowID_1_NewRoleUseSkillBtn = 1;  //新角色点击技能按钮
    public const int EnumFlowID_2_UseGoods = 2;
    public const int EnumFlowID_3_ViewPlayerRole = 3;  //查看角色
    public const int EnumFlowID_4_AutoToNPC = 4;  //自动找NPC
    public const int EnumFlowID_5_ViewPlayerTask = 5;   //查看任务
    public const int EnumFlowID_6_ViewPlayerSkill = 6;    //查看技能
    public const int EnumFlowID_7_ViewPlayerTalent = 7;    //查看天赋
    public const int EnumFlowID_8_BombSoul = 8;   //洗魂
    public const int EnumFlowID_9_Fixfix = 9;   //修理
    public const int EnumFlowID_10_Dispart = 10;   //分解
    public const int EnumFlowID_11_Enhance = 11;   //强化
    public const int EnumFlowID_12_Identify = 12;   //鉴定
    public const int EnumFlowID_13_InsetStone = 13;   //宝石镶嵌


    #region 方法
    public static void SaveStatusUse(string roleName, string enumHelpIDTxt)
    {
        // The key joins the role name to the ID text, so each role keeps its own flag. Save writes
        // the flag to disk at once rather than waiting for the application to quit.
        PlayerPrefs.SetInt(roleName + enumHelpIDTxt, 1);
        PlayerPrefs.Save();
    }
    #endregion
}
