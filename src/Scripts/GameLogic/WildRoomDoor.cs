/*
 * Sends the master hero into the wild-area map that matches the hero's level when the hero walks
 * into the door. HeroEnter looks up the room set for Hero.MyHero.Level and stops if there is none.
 * A hero in a team is first asked through a message box whether to leave it; a hero without a team
 * has the room requested at once. LeftTeamMsgBox checks the room set and team again when the box
 * is answered.
 */
using UnityEngine;

public class WildRoomDoor : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
	}

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            RoleData myRD = other.gameObject.GetComponent<RoleData>();
            if (myRD && myRD.IsMaster)
            {
                HeroEnter();
            }
        }
    }

    void HeroEnter()
    {
        WildRoomSet set = GameConfig.Instance.mWildRoomConfiger.GetRoomSetByLevel(Hero.MyHero.Level);
        if (set == null)
            return;

        if (Hero.MyHero.GetHeroTeam() != null)
        {
            GameUIMessageBox.DoMessageBox(GameConfig.GetString("Go_Field_LeaveTeam"), new GameUIMessageBox.MsgBoxResultHandler(LeftTeamMsgBox), false);
        }
        else
        {
            Game.Instance.RequestEnterRoom(set.m_MapId);
        }
    }

    bool LeftTeamMsgBox(bool b)
    {
        WildRoomSet set = GameConfig.Instance.mWildRoomConfiger.GetRoomSetByLevel(Hero.MyHero.Level);
        if (set == null)
            return true;

        // If the hero is no longer in a team, the room is entered whatever the answer was.
        if (Hero.MyHero.GetHeroTeam() == null)
        {
            Game.Instance.RequestEnterRoom(set.m_MapId);

            return true;
        }

        if (b)
        {
            // On acceptance, the leave-team request and the room request are sent one after the
            // other, without waiting in between.
            Game.Instance.RequestTeamOperation(CODE_TEAM_TYPE.TEAM_LEAVE);
            
            Game.Instance.RequestEnterRoom(set.m_MapId);
        }

        return false;
    }
}
