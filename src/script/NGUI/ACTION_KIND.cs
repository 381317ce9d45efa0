// Ids of the daily actions (op 143 list, LotteryScoreMsgHandler.AllActions) that open a tab
// of the activity centre.
public enum ACTION_KIND
{
    TIME_GIFT,
    SCORE_LOTTERY,
}
