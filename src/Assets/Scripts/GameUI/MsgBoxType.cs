/// <summary>
/// Message box kinds; MBT_WORDSFILTER, value 0, is the only one named.
/// </summary>
public enum MsgBoxType
{
	MBT_WORDSFILTER = 0,
}
