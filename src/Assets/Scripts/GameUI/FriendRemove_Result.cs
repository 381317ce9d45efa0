/// <summary>
/// Result codes of removing a friend: 0 printSucc, 1 printTargetRemove.
/// </summary>
public enum FriendRemove_Result
{
	printSucc = 0,
	printTargetRemove = 1,
}
