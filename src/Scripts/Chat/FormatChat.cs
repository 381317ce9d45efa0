/*
 * Turns Photon events with code 191 into chat lines. A lazily created singleton reads the channel
 * byte, and only channel 0 is handled. For it, the remaining time and a style byte are read, and
 * the time is formatted in minutes or seconds with config strings. The result is shown in the HUD
 * chat box. Other codes, other channels and negative times produce no text, so nothing is shown.
 */
using ExitGames.Client.Photon;

public class FormatChat
{

    private static FormatChat m_Instance;
    public static FormatChat Instance
    {
        get
        {
            if (m_Instance == null)
            {
                m_Instance = new FormatChat();
            }
            return m_Instance;
        }
    }

    // 接收
    public void ProcessEventData(EventData eventData)
    {
        if (eventData.Code != 191)
            return;

        byte EPT_SystemChannel = (byte)eventData[(byte)PacketDefine.EPTSystemChanne.EPT_CHANNAL];
        string Str = string.Empty;
        byte stype = 0;
        switch (EPT_SystemChannel)
        {
            case 0://地下城时间
                {
                    int sec = (int)eventData[(byte)PacketDefine.EPTSystemChanne.EPT_REMAINTIME];
                    stype = (byte)eventData[(byte)PacketDefine.EPTSystemChanne.EPT_STYPE];
                    if (sec >= 60)
                    {
                        // Integer division drops the remainder, so 125 seconds is shown as 2
                        // minutes.
                        sec = sec / 60;
                        Str = string.Format(GameConfig.GetString("FORMATCHAT_WILDM"), sec);
                    }
                    else if (sec >= 0)
                    {
                        Str = string.Format(GameConfig.GetString("FORMATCHAT_WILDS"), sec);
                    }
                    break;
                }
        }

        if (Str != string.Empty && GameUIHUDChatBox.Instance != null)
            GameUIHUDChatBox.Instance.ShowAA(Str, stype, string.Empty, string.Empty, 0);
    }
}
