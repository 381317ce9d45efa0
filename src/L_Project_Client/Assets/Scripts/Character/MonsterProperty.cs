/*
 * Declares four enums: MstAiAction and MstState are stored as byte, while MonsterEvtCheck and
 * MonsterEvtDo use int. Each starts at zero and numbers later members implicitly, so inserting a
 * member renumbers those after it.
 */
using UnityEngine;

public enum MstAiAction : byte
{
    AiAct_Idle = 0,
    AiAct_MoveTo,
    AiAct_Patrol,
    AiAct_FollowAttack,
    AiAct_Scale,
    AiAct_StandAttack,
    AiAct_Back,
};

public enum MstState : byte
{
    MstSt_Normal = 0,
    MstSt_Hurt,
    MstSt_Dieing,
    MstSt_Hide,
}

public enum MonsterEvtCheck
{
    Mst_EC_None = 0,
    Mst_EC_HpLost,
    Mst_EC_HpLow,
    Mst_EC_Hurted,
    Mst_EC_HateReach,
    Mst_EC_HateBegin,
    Mst_EC_Attack,
    Mst_EC_DoNormalAttack,
    Mst_EC_TimeInterval,
    Mst_EC_OnDie,
};

public enum MonsterEvtDo
{
    Mst_ED_None = 0,
    Mst_ED_ChangeTarget,
    Mst_ED_ActiveSkill,
    Mst_ED_DoSkill,
    Mst_ED_Scale,
    Mst_ED_CastSkillWithoutStatus,
    Mst_ED_UseSkill,
};
