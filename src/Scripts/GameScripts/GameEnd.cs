/*
 * Runs the end-of-level sequence once. OnMsgGameEnd marks the hero's level as finished. It then
 * schedules the victory animation after m_delayVictoryPlayer seconds, a countdown text that
 * updates once a second, and the score screen m_delayShowPanel seconds after the victory. Story
 * maps return right after the guard flag is set, so they get none of this, and any later call is
 * ignored.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameEnd : MonoBehaviour
{
    public usePhoton m_Photon;
    private bool m_bEnd;
    private int m_secCount;

    public float m_delayVictoryPlayer = 15f;
    public float m_delayShowPanel = 4f;

    // Use this for initialization
    void Start()
    {

    }

    public void OnMsgGameEnd()
    {
        if (m_bEnd)
            return;
        m_bEnd = true;

        if (Hero.MyHero.GetGameMapType() == (int)MAP_TYPE.MAP_STORY)
        {
            return;
        }

        Hero.MyHero.SetLevelFinish();

        Invoke("VictoryPlayer", m_delayVictoryPlayer);


        // With the default of 15 the countdown shows 15 down to 1 at seconds 0 to 14. At second 15
        // it clears the text and stops, the same moment VictoryPlayer runs; a fractional delay is
        // truncated.
        m_secCount = (int)m_delayVictoryPlayer;
        InvokeRepeating("UpdateShowTime", 0.0f, 1.0f);

        Invoke("ShowGameEndPanel", m_delayVictoryPlayer + m_delayShowPanel);
    }

    public void UpdateShowTime()
    {
        if (m_secCount <= 0)
        {
            CancelInvoke("UpdateShowTime");
            GameUITextLog.Instance.ClearMainText();
        }
        else
        {
            GameUITextLog.Instance.SetMainText(string.Format(GameConfig.GetString("STORYGAME_END"), m_secCount));
        }
        m_secCount--;
    }

    public void VictoryPlayer()
    {
        // In multiplayer every shadow player with a controller plays victory; in single player
        // only the local hero does.
        if (Game.Instance.IsMultiPlayer)
        {
            Dictionary<int, ShadowPlayer> dict = m_Photon.GetShadowPlayer();
            foreach (ShadowPlayer shadow in dict.Values)
            {
                if (shadow.m_controller != null)
                {
                    shadow.m_controller.DoVictory();
                }
            }
        }
        else
        {
            PlayerController playerCtrl = Hero.MyHero.heroObj.GetComponent<PlayerController>();
            if (playerCtrl)
            {
                playerCtrl.DoVictory();
            }
        }
    }


    public void ShowGameEndPanel()
    {
        GameUIHUD.Instance.SetCurStatue(GameUIHUD.E_UISTATUS.E_SCORE);
    }

}
