// 攻击目标检查
public static class AttackTargetCheck
{
    // self 能否攻击 target: 活着的不同阵营; 混战阵营(EPG_GROUPALL)中除受公会保护者外都可攻击
    public static bool PlayerCheckTarget(Health self, Health target)
    {
        // A null side, or a unit targeting itself, is never a valid target.
        if (self == null || target == null || self == target)
        {
            return false;
        }
        if (!target.gameObject.activeSelf || target.isDead)
        {
            return false;
        }
        // In the free-for-all group the group comparison is skipped, and only guild protection on
        // either side blocks the attack.
        if (self.m_Group == eHealthGroup.EPG_GROUPALL)
        {
            return !FireThingCheckTargetGuildProtect(self.gameObject, target);
        }
        // 怪物到怪物不会造成任何伤害
        return target.m_Group != self.m_Group;
    }

    // 发射者不能攻击目标(是自己, 或者双方有一方在公会保护中)时返回 true
    public static bool FireThingCheckTargetGuildProtect(UnityEngine.GameObject shooter, Health target)
    {
        // A missing target, or a target that is the shooter itself, is reported as protected, so
        // callers skip it.
        if (target == null || target.gameObject == shooter)
        {
            return true;
        }
        // Protection on either the target or the shooter blocks the attack. Any value above zero
        // means protected.
        if (GuildProtect(target.m_myRoleData) > 0)
        {
            return true;
        }
        if (shooter != null && GuildProtect(shooter.GetComponent<RoleData>()) > 0)
        {
            return true;
        }
        return false;
    }

    static int GuildProtect(RoleData rd)
    {
        if (rd == null)
        {
            return 0;
        }
        // The local hero's protection is read from Hero.MyHero. Other roles are looked up through
        // MultiplayManager, and an unknown role counts as 0, meaning unprotected.
        if (Hero.MyHero.myRoleData != null && rd.RoleID == Hero.MyHero.myRoleData.RoleID)
        {
            return Hero.MyHero.Guild_Protect;
        }
        Player p = MultiplayManager.Instance.GetPlayerByID(rd.RoleID);
        return p != null ? p.GuildProtect : 0;
    }
}
