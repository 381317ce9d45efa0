/// <summary>
/// Result codes of a friend chat: 0 printNetOK, 1 printFriendNotOnLine.
/// </summary>
public enum FriendChat_Result
{
	printNetOK = 0,
	printFriendNotOnLine = 1,
}
