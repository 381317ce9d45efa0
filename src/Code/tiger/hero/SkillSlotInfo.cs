// One skill of the hero's skill lists: a skill talent (talentconfig row, types 1001-1005)
// with the skill it casts (Param1), its icon (Param2) and its round skill-bar icon (Param3).
public class SkillSlotInfo
{
    public TalentBase talentItem;
    public bool IsLearnt;

    // talentconfig has no learning-cost column: the server charges the cost.
    public int goldCost = 0;

    public SkillSlotInfo(TalentBase item)
    {
        talentItem = item;
    }

    public int SkillID
    {
        get { return talentItem.Param1; }
    }

    public string titleName
    {
        get { return talentItem.TitleName; }
    }

    public int levelLimit
    {
        get { return talentItem.LimitLevel; }
    }

    public string iconName
    {
        get { return talentItem.Param2; }
    }

    public UIAtlas iconAtlas
    {
        get { return GameConfig.Instance.IconSet.FindAtlasBySpriteName(iconName); }
    }

    public string iconNameCircle
    {
        get { return talentItem.Param3; }
    }

    public UIAtlas iconAtlasCircle
    {
        get { return GameConfig.Instance.IconSet.FindAtlasBySpriteName(iconNameCircle); }
    }

    public int GetSkillType()
    {
        return talentItem.TalentType;
    }

    public bool IsSoulSkill()
    {
        return talentItem.IsSoulSkill();
    }

    // Level of the last talent in the chain of soul levels this skill starts.
    public int GetSoulSkillMax()
    {
        TalentBase item = talentItem;
        while (item.SoulNextLevelID != 0)
        {
            TalentBase next = GameConfig.Instance.TalentDB.FindTalentByID(item.SoulNextLevelID);
            if (next == null)
            {
                break;
            }
            item = next;
        }
        return item.Level;
    }

    public string GetNextSoulSkillDesc()
    {
        if (talentItem.SoulNextLevelID == 0)
        {
            return string.Empty;
        }
        TalentBase next = GameConfig.Instance.TalentDB.FindTalentByID(talentItem.SoulNextLevelID);
        if (next == null)
        {
            return string.Empty;
        }
        return next.SoulDesc;
    }
}
