// Task types of the active-task (gift task) table whose step must be met exactly
// (ActiveTaskInfo.meetPhase); numbered apart from the gift task types (GoftType, GIFT_TASK_TYPE).
public enum AT_TYPE
{
    ATY_NEW_WEAPON = 100,
    ATY_WEAPON_NEW,
    ATY_WEAPON_STRFROZEN,
    ATY_WEAPON_STRPETRI,
    ATY_WEAPON_STRBOOM,
}
