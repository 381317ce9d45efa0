/*
 * Runs the client side of the Nian map: it handles server Nian state events, drives the HUD
 * countdowns and the game-over screen, and tracks the current status and the tower NPC's object
 * ID. Awake subscribes to MultiplayManager sync events and publishes the static instance, and
 * OnDestroy reverses both. In a net game, Start removes the component unless the current map type
 * is 12. Other code reaches the tower NPC through GetTowerNPC and calls DoDie and the reward
 * requests.
 */
using System.Collections.Generic;
using UnityEngine;
using ExitGames.Client.Photon;

[ExecuteInEditMode]
public class NianController : MonoBehaviour
{
    /// <summary>
    /// Set in Awake and cleared in OnDestroy, so Instance is null before Awake and after
    /// destruction.
    /// </summary>
    private static NianController mInstance = null;

    public static NianController Instance
    {
        get { return mInstance; }
    }

    public enum STATUS
    {
        NONE = 0,
        START = 1,
        GAMEPLAY = 2,
        GAMEOVER = 3,
        GAMEENDING = 4,
    }

    /// <summary>
    /// Reset to NONE in Start, then set by server state events; DoDie reads it.
    /// </summary>
    STATUS m_curStatus;

    public float TimeToStart;

    public int BossTypeID;
    public int BossLevel;
    public int BossDropID;
    public float GameEndingSec;
    public Transform BossPosition;

    public int TowerRoleID;
    public int TowerTypeID;
    public Transform TowerPosition;

    [HideInInspector]
    public int CurWave;

    int m_tmpSec = 0;

    string m_tmpCountDown;

    /// <summary>
    /// Object ID of the tower NPC, received with the waiting and gameplay states and resolved by
    /// GetTowerNPC.
    /// </summary>
    int uidOfTowerNPC;

    private void Awake()
    {
        MultiplayManager.Instance.onSyncEvent += ProcessEventData;
        mInstance = this;
    }

    void OnDestroy()
    {
        MultiplayManager.Instance.onSyncEvent -= ProcessEventData;
        mInstance = null;
    }

    // Use this for initialization
    void Start()
    {
        if (Game.Instance.IsNetGame)
        {
            // 不在這個場景中
            if (Hero.MyHero.CurrentMapInfo == null || Hero.MyHero.CurrentMapInfo.MapType != 12)
            {
                // Destroys only this component, not its GameObject; OnDestroy then unsubscribes
                // from sync events.
                Destroy(this);
                return;
            }
        }

        m_curStatus = STATUS.NONE;

		if(AssetHolder.Instance!=null)
		{
			// Preloads the tower monster asset when an asset holder exists.
			AssetHolder.Instance.PrepareMonsterAsset(TowerRoleID);
		}
    }

    public GameObject GetTowerNPC()
    {
        // Without a room object controller there is nothing to look the ID up in, so null is
        // returned.
        if (RoomObjectController.Instance != null)
            return RoomObjectController.Instance.GetObjectGameObject(uidOfTowerNPC);

        return null;
    }

    void ProcessEventData(EventData eventData)
    {
        Dictionary<byte, object> evData = eventData.Parameters;

        switch(eventData.Code)
        {
            case (int)CODE_SERVER_NOTIFY.OPERATION_NIAN_PLAYER_STATUS:
                ProcessOpNian(evData);
            break;
        }
    }

    public void ProcessOpNian(Dictionary<byte, object> evData)
    {
        // Values are unboxed with exact-type casts, so the state must arrive as a byte and the
        // countdowns as floats, or an InvalidCastException is thrown.
        byte state = (byte)evData[(byte)OP_NIAN_ARG.OP_NIAN_ARG_STATE];

        switch (state)
        {
            case (byte)OP_NIAN_STATE.WAIT_START:
                {

                    float CD_To_Start = (float)evData[(byte)OP_NIAN_ARG.NIAN_ARG_CD_TO_START_SEC];
                    uidOfTowerNPC = (int)evData[(byte)OP_NIAN_ARG.NIAN_ARG_CD_TO_START_OBJ_ID];

                    if (HUDNian.Instance != null)
                    {
                        HUDNian.Instance.Check();
                        // Casting to int truncates, so a 9.7 second countdown shows as 9.
                        HUDNian.Instance.DoHUDStartCountDown((int)CD_To_Start);
                    }
                }
                break;
            case (byte)OP_NIAN_STATE.GAMEPLAY:
                {
                    if (HUDNian.Instance != null)
                        HUDNian.Instance.m_info.gameObject.SetActive(false);
                    m_curStatus = STATUS.GAMEPLAY;
                    // The tower ID is optional here; when it is absent, the ID from the earlier
                    // state is kept.
                    if(evData.ContainsKey((byte)OP_NIAN_ARG.NIAN_ARG_CD_TO_START_OBJ_ID))
                        uidOfTowerNPC = (int)evData[(byte)OP_NIAN_ARG.NIAN_ARG_CD_TO_START_OBJ_ID];
                    if (HUDNian.Instance != null)
                    {
                        HUDNian.Instance.Check();
                    }
                }
                break;
            case (byte)OP_NIAN_STATE.GAMEOVER:
                {
                    m_curStatus = STATUS.GAMEOVER;
                    GameUIHUD.Instance.SetCurStatue(GameUIHUD.E_UISTATUS.E_SURVIVALGAMEOVER);
                }
                break;
            case (byte)OP_NIAN_STATE.GAMEENDING:
                {
                    m_curStatus = STATUS.GAMEENDING;
                    // The win countdown reuses the start-countdown key.
                    float CD_To_Win = (float)evData[(byte)OP_NIAN_ARG.NIAN_ARG_CD_TO_START_SEC];

                    if (HUDNian.Instance != null)
                    {
                        HUDNian.Instance.DoHUDWinStartCountDown((int)CD_To_Win);
                    }
                }
                break;

        }
    }

    public void DoDie()
    {
        // The death screen is skipped once the game is over or ending, leaving the current screen
        // in place.
        if ((m_curStatus != STATUS.GAMEENDING) && (m_curStatus != STATUS.GAMEOVER))
            GameUIHUD.Instance.SetCurStatue(GameUIHUD.E_UISTATUS.E_DEATH);
    }

    public void SendServerIsRewardFinish()
    {
        // Both reward requests go through the survival room request, with different type codes.
        Game.Instance.RequestSurvivalRoom(CODE_SURVIVAL_ROOM_TYPE.FINISH_REWARD);
    }

    public void SendServerGetReward()
    {
        Game.Instance.RequestSurvivalRoom(CODE_SURVIVAL_ROOM_TYPE.GET_REWARD);
    }
}
