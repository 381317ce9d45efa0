// Kinds of skill talent (TalentBase.TalentType of a skill slot, as SkillSlotInfo.GetSkillType returns it).
public enum SkillType
{
    SkillType_Active = 1001,
    SkillType_Passive = 1002,
    SkillType_Assist = 1003,
}
