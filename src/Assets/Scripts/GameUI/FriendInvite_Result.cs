/// <summary>
/// Result code of a friend invite; 0, printSucc, is the only value.
/// </summary>
public enum FriendInvite_Result
{
	printSucc = 0,
}
