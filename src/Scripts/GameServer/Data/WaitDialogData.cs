/*
 * A lazily created singleton. It reads the server's waiting count from a response dictionary and,
 * when anyone is waiting and the login root exists, puts that count into the login screen's
 * loading text.
 */
using System.Collections.Generic;
using System.Text;
using ExitGames.Client.Photon;
using Welrovo.Util;
using GAMEAPI;

public class WaitDialogData
{
    private enum SERVERSTATE_OP_CODE : byte
    {
        NONE,
        OP_SERVER_STATE,
        OP_WAITING_PEOPLE
    }             

    private static WaitDialogData mInstance = null;

    public static WaitDialogData instance
    {
        get
        {
            if (mInstance == null)
            {
                mInstance = new WaitDialogData();
            }

            return mInstance;
        }
    }

    public void LoadWaitDictionary(Dictionary<byte, object> dict)
    {
        // The key is the enum's byte value. The entry must be a boxed int, or the unboxing cast
        // throws.
        int waitcnt = (int)dict[(byte)SERVERSTATE_OP_CODE.OP_WAITING_PEOPLE];
        if (waitcnt > 0)
        {
            if(GameLoginRoot.Instance != null)
            {
                string waittip = string.Format(GameConfig.GetString("WAIT_TIP"), waitcnt.ToString());
                GameLoginRoot.Instance.ShowLoad(waittip);
            }
        }        
    }
}
