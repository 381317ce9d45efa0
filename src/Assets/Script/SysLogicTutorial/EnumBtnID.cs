/*
 * Two integer enums whose members count up from 1 in declaration order.
 */
using UnityEngine;


/// <summary>
/// Only Achievement is set explicitly, so each later member is its position plus one.
/// Blacksmith_Tab1_Fix is 5 and Teaching_Move is 9, and inserting or reordering a member renumbers
/// everything after it.
/// </summary>
public enum EnumBtnID
{
    // 二级主界面
    Achievement = 1,                 // 成就
    Blacksmith,                      //  铁匠铺
    StrengthTeacher,                 //  强化大师
    Gem,                             // 宝石

    // 三级铁匠铺界面
    Blacksmith_Tab1_Fix,             //  维修
    Blacksmith_Tab2_Dispart,         //  分解
    Blacksmith_FixAll,               //  一键修复
    Blacksmith_Dispart,              //  分解

    // 四级面板
    Teaching_Move,                  // 走过去
    Teaching_Att,                   // 普通攻击
    Teaching_Skill,                 //  技能
    Teaching_PlayerItemInfo,        //  角色信息

    Teaching_AutoPathButton,        // 点寻路按钮

    Teaching_ClickTask,
    Teaching_ClickAccept,
    Teaching_ClickFinish,

    Teaching_ClickSkillInfo,
    Teaching_PlayerInfo,
    Teaching_ClickPlayerInfo,
    Teaching_ClickTalentInfo,
    Teaching_ClickTaskInfo,
    RoleProperty_UsePacks,          // 使用包裹
    RoleProperty_CloseForm,         // 关闭
    Btn_DialogClose,
    StrengthenAddMaterial,          // 强化加材料
    StrengthenLoadMaterial,         // 强化放装备
    Gem_InsetStoneSlot,             // 宝石镶孔
    StrengthTeacher_Identify,       //强化教官的 鉴定
    Task_CanBeAccept,               // 可接任务
    Task_SelectATask,
    Task_Selectequip,  
     /// <summary>
     /// task_32 and task_33 equal 32 and 33 only because of where they sit, and moving any earlier
     /// member breaks that match.
     /// </summary>
     task_32,
     task_33,
     Teaching_BombSoul,            // 引爆灵木
     Teaching_Enhance,
     Teaching_Skill_select,
     Teaching_Skill_learn,
}

/// <summary>
/// Because it starts at 1, the default value 0 matches no member; OnlyArrow_WD is 6.
/// </summary>
public enum EnumArrowType
{
    OnlyArrow_WA = 1,
    SA_TextUp,
    SD_TextUp,
    WA_TextDown,
    OnlyArrow_SD,
    OnlyArrow_WD,
}
