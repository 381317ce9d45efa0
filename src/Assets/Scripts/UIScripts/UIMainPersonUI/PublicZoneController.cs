using UnityEngine;

// Controller of the public zone (town) scene: present only while the hero is in the public zone,
// keeps whether the hero stands at the level gate and finds the scene's NPCs and teleporters.
public class PublicZoneController : MonoBehaviour
{
	public enum E_STATUS
	{
		E_NONE,
		E_LEAVEGATE,
		E_STAYATOUTGATE,
	}

	public E_STATUS m_curStatus = E_STATUS.E_NONE;

	private static PublicZoneController mInstance = null;

	public static PublicZoneController Instance
	{
		get { return mInstance; }
	}

	void Awake()
	{
		mInstance = this;
	}

	void OnDestroy()
	{
		if (mInstance == this)
		{
			mInstance = null;
		}
	}

	public void SetCurStatus(E_STATUS curStatus)
	{
		m_curStatus = curStatus;
	}

	// the gate's window was closed while the hero still stands at the gate: wait there until he leaves it
	public void SetStayAtOutGate()
	{
		SetCurStatus(E_STATUS.E_STAYATOUTGATE);
	}

	public NpcController FindNpcByID(int npcID)
	{
		Object[] npcs = FindObjectsOfType(typeof(NpcController));
		foreach (Object obj in npcs)
		{
			NpcController nc = obj as NpcController;
			if (nc != null && nc.m_npcconfig != null && nc.m_npcconfig.uid == npcID)
			{
				return nc;
			}
		}
		return null;
	}

	public TeleportController FindTeleportByID(int teleporterID)
	{
		Object[] teleports = FindObjectsOfType(typeof(TeleportController));
		foreach (Object obj in teleports)
		{
			TeleportController tc = obj as TeleportController;
			if (tc != null && tc.uid == teleporterID)
			{
				return tc;
			}
		}
		return null;
	}
}
