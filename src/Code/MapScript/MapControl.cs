/*
 * Swaps maps when the master player's collider enters this trigger: it closes m_CloseID, waits 0.5
 * seconds, then opens m_OpenID through MapManager. m_Update blocks further triggers until that
 * coroutine finishes.
 */
using UnityEngine;
using System.Collections;

public class MapControl : MonoBehaviour
{
    public int m_OpenID;
    public int m_CloseID;
    bool m_Update;
	void Start () 
    {
       
	}
    public void OnTriggerEnter(Collider other)
    {
        if (m_Update)
        {
            return;
        }
        if (other.CompareTag("Player"))
        {
            RoleData triggerRoleData = other.gameObject.GetComponent<RoleData>();

            if (triggerRoleData && triggerRoleData.IsMaster)
            {
                // Equal IDs start no swap, so m_Update stays false.
                if (m_OpenID != m_CloseID)
                {
                    m_Update = true;
                    StartCoroutine(CloseOpenMap());
                }
            }
        }
    }


    IEnumerator CloseOpenMap()
    {
        MapManager.Instance.CloseMap(m_CloseID);
		yield return new WaitForSeconds(0.5f);
        MapManager.Instance.OpenMap(m_OpenID);
        m_Update = false;
        yield return null;
    }
}
