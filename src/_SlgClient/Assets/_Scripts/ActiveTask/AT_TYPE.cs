// Task types of the active-task (gift task) table whose step must be met exactly
// (ActiveTaskInfo.meetPhase); values count up in the order the code first uses them.
public enum AT_TYPE
{
    ATY_NEW_WEAPON,
    ATY_WEAPON_NEW,
    ATY_WEAPON_STRFROZEN,
    ATY_WEAPON_STRPETRI,
    ATY_WEAPON_STRBOOM,
}
