// What the guild's multi-line text box edits: its TextBoxMultiline.eventID (EventID_UpdateLeaveMessage, EventID_Introduction).
public static class EnumFormTextBoxMultilineType
{
    public const int Guild_LeaveMessage = TextBoxMultiline.EventID_UpdateLeaveMessage;
    public const int Guild_Introduction = TextBoxMultiline.EventID_Introduction;
}
