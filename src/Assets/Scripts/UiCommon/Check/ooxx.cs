/*
 * Editor debug panel: each ticked bool runs its action once in Update and is cleared first. The
 * actions set Time.timeScale, change every active MonsterAI's attack interval and ranges or clear
 * its master flag, request story-room activation for each TriggerClientActive, or request entering
 * room m_gotoMapID.
 */
using UnityEngine;

[ExecuteInEditMode]
public class ooxx : MonoBehaviour 
{
    public bool m_bRefresh;
	public bool m_MonsterNoAttack;
	public bool m_MonsterAIDie;
	public bool m_ClientTriggerActive;
    public bool m_gotoMap;
	public float timeScale = 1f;
    public int m_gotoMapID = 20403;
	
	// Update is called once per frame
	void Update () 
	{
        if( m_bRefresh )
        {
            m_bRefresh = false;
            Time.timeScale = timeScale;
        }

		if (m_MonsterAIDie) 
		{
			m_MonsterAIDie = false;
			System.Object[] aiObjs = FindObjectsOfType(typeof(MonsterAI));
			foreach(MonsterAI ai in aiObjs)
			{
				ai.m_AttackInterval = 999999f;
				ai.m_ViewRang = 999;
				ai.m_PatrolRange = 999;
			}
		}
		
		if(m_ClientTriggerActive)
		{
			m_ClientTriggerActive = false;
			System.Object[] objs = FindObjectsOfType(typeof(TriggerClientActive));
			foreach(TriggerClientActive obj in objs)
			{
				Game.Instance.RequestStoryRoom( CODE_STORY_ROOM_TYPE.TRIGGER_ACTIVE, obj.nConfigEventID );	
				// The component is destroyed after its request, so a later tick does not request
				// that event again.
				Destroy(obj);
			}
		}
		
		if(m_gotoMap)
		{
			m_gotoMap = false;
			Game.Instance.RequestEnterRoom(m_gotoMapID);
		}

		if(m_MonsterNoAttack)
		{
			m_MonsterNoAttack = false;
			System.Object[] aiObjs = FindObjectsOfType(typeof(MonsterAI));
			foreach(MonsterAI ai in aiObjs)
			{
				ai.m_bIsMasterMonster = false;
			}
		}
	}
}
