/*
 * Shows a "waiting for others" hint while any player-tagged object with RoleData is inside the
 * door's trigger, and clears it when none remain. Enter and exit adjust m_EnterCount. CheckPlayers
 * is scheduled through Invoke with zero delay, so the hint is updated after the physics callback,
 * using the count at that moment.
 */
using UnityEngine;

public class TransDoor : MonoBehaviour
{
    public int m_NetId;

    int m_EnterCount;

    // Use this for initialization
    void Start()
    {
	}

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            RoleData myRD = other.gameObject.GetComponent<RoleData>();
            if (myRD)
            {
                m_EnterCount++;
                Invoke("CheckPlayers", 0);
            }
        }
    }

    void CheckPlayers()
    {
        // Example: two players enter (count 2) and the hint shows; one leaves (count 1) and it
        // stays; the other leaves (count 0) and it is cleared.
        ShowHint(m_EnterCount > 0);
    }

    void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            RoleData myRD = other.gameObject.GetComponent<RoleData>();
            if (myRD)
            {
                m_EnterCount--;
                Invoke("CheckPlayers", 0);
            }
        }
    }

    void ShowHint(bool bshow)
    {
        if (bshow)
        {
            GameUITextLog.Instance.SetMainText(GameConfig.GetString("WAITING_OTHERS"));
        }
        else
        {
            GameUITextLog.Instance.ClearMainText();
        }
    }

}
