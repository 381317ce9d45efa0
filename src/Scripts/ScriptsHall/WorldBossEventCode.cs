// Room events of the world-boss map (numbers as in E_EV_TYPE).
public enum WorldBossEventCode : byte
{
    EventCode_BroadDmg = (byte)E_EV_TYPE.EV_WORLDBOSS_SORT,    // damage ranking
}
