/// <summary>
/// String keys for guild messages and labels; each constant's value equals its own name, except the
/// last one, whose value lacks the ID_Guild_ prefix.
/// </summary>
public class EnumGuildLanguageID
{
	/// <summary>
	/// ApplyJoinCancel, ApplyJoinCancelSuccess, ApplyCancelMiss and the later ApplyCancel are four
	/// separate keys, so choosing between them selects different texts.
	/// </summary>
	public const string ID_Guild_Message_ApplyJoinCancel = "ID_Guild_Message_ApplyJoinCancel";

	public const string ID_Guild_Message_ApplyDenied = "ID_Guild_Message_ApplyDenied";

	public const string ID_Guild_Message_ApplyJoinCancelSuccess = "ID_Guild_Message_ApplyJoinCancelSuccess";

	public const string ID_Guild_Message_ApplyCancelMiss = "ID_Guild_Message_ApplyCancelMiss";

	public const string ID_Guild_Message_CloseApply = "ID_Guild_Message_CloseApply";

	public const string ID_Guild_Message_ApplySent = "ID_Guild_Message_ApplySent";

	public const string ID_Guild_Message_ChairmanCannotExit = "ID_Guild_Message_ChairmanCannotExit";

	public const string ID_Guild_Message_ExitConfirm = "ID_Guild_Message_ExitConfirm";

	public const string ID_Guild_Message_Exit = "ID_Guild_Message_Exit";

	/// <summary>
	/// KickedOut_1 to _3 form one run here; KickedOut_4 is declared further down, after
	/// OperationSuccessful.
	/// </summary>
	public const string ID_Guild_Message_KickedOut_1 = "ID_Guild_Message_KickedOut_1";

	public const string ID_Guild_Message_KickedOut_2 = "ID_Guild_Message_KickedOut_2";

	public const string ID_Guild_Message_KickedOut_3 = "ID_Guild_Message_KickedOut_3";

	public const string ID_Guild_Message_UpdatePost_1 = "ID_Guild_Message_UpdatePost_1";

	public const string ID_Guild_Message_UpdatePost_2 = "ID_Guild_Message_UpdatePost_2";

	public const string ID_Guild_Message_UpdatePost_3 = "ID_Guild_Message_UpdatePost_3";

	public const string ID_Guild_Message_UpdatePost_4 = "ID_Guild_Message_UpdatePost_4";

	public const string ID_Guild_Message_UpdatePost_5 = "ID_Guild_Message_UpdatePost_5";

	public const string ID_Guild_Message_UpdatePost_6 = "ID_Guild_Message_UpdatePost_6";

	public const string ID_Guild_Message_ApplyCancel = "ID_Guild_Message_ApplyCancel";

	public const string ID_Guild_Message_ApplyHasExpired = "ID_Guild_Message_ApplyHasExpired";

	/// <summary>
	/// DeleteGuildConfirm is split into _1 and _2, followed by separate success and broadcast keys.
	/// </summary>
	public const string ID_Guild_Message_DeleteGuildConfirm_1 = "ID_Guild_Message_DeleteGuildConfirm_1";

	public const string ID_Guild_Message_DeleteGuildConfirm_2 = "ID_Guild_Message_DeleteGuildConfirm_2";

	public const string ID_Guild_Message_DeleteGuildSuccess = "ID_Guild_Message_DeleteGuildSuccess";

	public const string ID_Guild_Message_DeleteGuild_BroadCastEvent = "ID_Guild_Message_DeleteGuild_BroadCastEvent";

	/// <summary>
	/// Create_1 to Create_8 run consecutively; Create_9 is declared further down after the holy
	/// keys, and the Create_UI_ keys form their own run of three.
	/// </summary>
	public const string ID_Guild_Message_Create_1 = "ID_Guild_Message_Create_1";

	public const string ID_Guild_Message_Create_2 = "ID_Guild_Message_Create_2";

	public const string ID_Guild_Message_Create_3 = "ID_Guild_Message_Create_3";

	public const string ID_Guild_Message_Create_4 = "ID_Guild_Message_Create_4";

	public const string ID_Guild_Message_Create_5 = "ID_Guild_Message_Create_5";

	public const string ID_Guild_Message_Create_6 = "ID_Guild_Message_Create_6";

	public const string ID_Guild_Message_Create_7 = "ID_Guild_Message_Create_7";

	public const string ID_Guild_Message_Create_8 = "ID_Guild_Message_Create_8";

	public const string ID_Guild_Message_ApplyMiss = "ID_Guild_Message_ApplyMiss";

	public const string ID_Guild_Message_MoreThanMaximumNumber = "ID_Guild_Message_MoreThanMaximumNumber";

	public const string ID_Guild_Message_Create_UI_1 = "ID_Guild_Message_Create_UI_1";

	public const string ID_Guild_Message_Create_UI_2 = "ID_Guild_Message_Create_UI_2";

	public const string ID_Guild_Message_Create_UI_3 = "ID_Guild_Message_Create_UI_3";

	/// <summary>
	/// These two holy keys have no Message segment, unlike most keys above.
	/// </summary>
	public const string ID_Guild_FormSelectHoly_Text = "ID_Guild_FormSelectHoly_Text";

	public const string ID_Guild_Holy_SelectTheHoly = "ID_Guild_Holy_SelectTheHoly";

	public const string ID_Guild_Message_Create_9 = "ID_Guild_Message_Create_9";

	public const string ID_Guild_Message_OperationSuccessful = "ID_Guild_Message_OperationSuccessful";

	public const string ID_Guild_Message_KickedOut_4 = "ID_Guild_Message_KickedOut_4";

	public const string ID_Guild_Message_Join_1 = "ID_Guild_Message_Join_1";

	public const string ID_Guild_Message_Skill_3 = "ID_Guild_Message_Skill_3";

	public const string ID_Guild_Message_Holy_3 = "ID_Guild_Message_Holy_3";

	/// <summary>
	/// NOT_ENOUGH_MONEY has no ID_Guild prefix in either its name or its value.
	/// </summary>
	public const string NOT_ENOUGH_MONEY = "NOT_ENOUGH_MONEY";

	public const string ID_Guild_Holy_Msg_1 = "ID_Guild_Holy_Msg_1";

	/// <summary>
	/// The field name carries an ID_Guild_ prefix but the value is "NOT_ENOUGH_DIAMONDS", so
	/// looking the key up by the field's name as text will not find it.
	/// </summary>
	public const string ID_Guild_NOT_ENOUGH_DIAMONDS = "NOT_ENOUGH_DIAMONDS";
}
