/*
 * Handles debug menu buttons, where each button's mType picks an action. Two types add a talent
 * point or gold to the hero, and six types feed a digit into a shared code value. When the last
 * eight digits entered equal one of two stored values, an input box asks for a server address. On
 * confirm, it disconnects and re-enters the game server over TCP or UDP. The CLOSEUI, OPENUI and
 * CREATEITEM types do nothing.
 */
using UnityEngine;

public class DebugMenuButton : MonoBehaviour {
	
	public enum E_TYPE
	{
		CREATEITEM = 0,
		CLOSEUI    = 1,
		OPENUI     = 2,
        GIVEMETALENTPOINT = 3,
        SHOWMETHEMONEY = 4,
		CHEATCODE1 = 5,
		CHEATCODE2 = 6,
		CHEATCODE3 = 7,
		CHEATCODE4 = 8,
        CHEATCODE5 = 9,
		CHEATCODE6 = 10
	}
	
	public E_TYPE mType;

    private int tcpLink = 46513261;
    private int udpLink = 46562311;
    /// <summary>
    /// Static, so digits entered on any of the code buttons build one shared sequence.
    /// </summary>
    private static int nCheatValue = 0;
	
	void OnClick()
	{
		switch(mType)
		{
		case E_TYPE.CLOSEUI:
			break;
        case E_TYPE.OPENUI:
            break;
		case E_TYPE.CREATEITEM:
			break;
        case E_TYPE.GIVEMETALENTPOINT:
             // The talent panel is reset only when it exists, so an open panel shows the new
             // point.
             Hero.MyHero.RemainTalentPoint++;
            if (GameUITalent.Instance != null)
             {
                GameUITalent.Instance.Reset();
            }
            break;
        case E_TYPE.SHOWMETHEMONEY:
            Hero.MyHero.AddGold(100);
            break;
		case E_TYPE.CHEATCODE1:
			CheatCodeCheck(1);
			break;
		case E_TYPE.CHEATCODE2:
			CheatCodeCheck(2);
			break;
		case E_TYPE.CHEATCODE3:
			CheatCodeCheck(3);
			break;
		case E_TYPE.CHEATCODE4:
			CheatCodeCheck(4);
			break;
        case E_TYPE.CHEATCODE5:
            CheatCodeCheck(5);
            break;
        case E_TYPE.CHEATCODE6:
            CheatCodeCheck(6);
            break;
		default:
			break;
		}
	}

	private void CheatCodeCheck(int big )
	{
		// Shifts in the new digit and keeps only the last eight: after 1, 2, 3 the value is 123.
		// The modulo keeps the value below 100000000, so multiplying by 10 stays within int range.
		nCheatValue = nCheatValue*10 %100000000;
		nCheatValue += big;
        if (nCheatValue == tcpLink)
        {
            GameUIMessageBox.DoInputBox("ServerIP TCPLINK",
            delegate(bool bYes, string content)
            {
                if (bYes)
                {
                    // useTcp is set before Disconnect and EnterGameServer, which receive the typed
                    // address. The callback returns true whichever answer is given.
                    Game.Instance.useTcp= true;
                    Game.Instance.Disconnect();
                    GameLoginRoot.Instance.EnterGameServer(content, "TCP", 0);
                }
                return true;
            }, "sure",Game.Instance.GameServerIP, INPUT_TYPE.NullType, 0);
        }
        else if (nCheatValue == udpLink)
        {
            // The same flow over UDP, with a fixed default address prefilled in the input box.
            GameUIMessageBox.DoInputBox("ServerIP UDPLINK",
            delegate(bool bYes, string content)
            {
                if (bYes)
                {
                    Game.Instance.useTcp = false;
                    Game.Instance.Disconnect();
                    GameLoginRoot.Instance.EnterGameServer(content, "UDP", 0);
                }
                return true;
            }, "sure", "192.168.1.253:5055", INPUT_TYPE.NullType, 0);
        }
	}
}
