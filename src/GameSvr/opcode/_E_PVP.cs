/// <summary>
/// Nine UI kinds, numbered 0 to 8 in declaration order.
/// </summary>
public enum E_OPENUI_TYPE
{
    UI_TALENT,
    UI_SKILL,
    UI_TASK_CAN,
    UI_SOUL,
    UI_EHANCE,
    UI_IDENTIFY,
    UI_EMBED,
    UI_GUILD_NO,
    UI_ACTIONS,
}
