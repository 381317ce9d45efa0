using System.Collections.Generic;

// What the server said about today's daily events (op 201, NetMsgHandler.DayEventOpProcess):
// the events achieved (SC_ACHIEVE_DAYEVENT, ids separated by commas) and the activeness
// rewards taken (CS_REQUEST_AWARD result: one bit a reward index; -1 until the server answers).
public static class DayEventManager_date
{
    public static string[] serverDateList = new string[0];
    public static int award_Result = -1;
    public static List<int> takenAwards = new List<int>();

    public static void CheckResult()
    {
        takenAwards.Clear();
        if (award_Result < 0)
        {
            return;
        }
        for (int i = 0; i < 31; i++)
        {
            if ((award_Result & (1 << i)) != 0)
            {
                takenAwards.Add(i);
            }
        }
    }
}
