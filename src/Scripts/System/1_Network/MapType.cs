// Map types compared with Hero.GetGameMapType() by name (values of MAP_TYPE).
public enum MapType
{
    ZoneMap = (int)MAP_TYPE.MAP_PUBLIC,               // public zone (main city)
    GM_PVPFIELD_MAP = (int)MAP_TYPE.MAP_PVPFREE_WAIT, // free-race PVP room (waiting map)
    GM_GUILDPK = (int)MAP_TYPE.MAP_GUILD,             // guild battle map
    MultiPVP = (int)MAP_TYPE.MAP_MELEE,               // melee arena battle map
    GM_WORLDBOSS = (int)MAP_TYPE.MAP_WORLDBOSS,
}
