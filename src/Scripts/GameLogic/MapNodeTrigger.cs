/*
 * Records which locally controlled roles enter this node's trigger volume, then once per frame
 * reports each of them to RoomObjectController as having moved into region m_NodeId.
 * OnTriggerEnter only queues role ids, without duplicates. Update sends the queued ids and clears
 * the queue, so region changes are applied in Update rather than inside the physics callback.
 */
using UnityEngine;
using System.Collections.Generic;

public class MapNodeTrigger : MonoBehaviour {
	public int m_NodeId;
    Vector3 m_Offset;
    List<int> m_Triggers = new List<int>();

	// Use this for initialization
	void Start () {
	    // Trigger callbacks need a Rigidbody on one of the two colliders; this one is made
	    // kinematic and gravity-free so physics never moves the node.
	    if(null == rigidbody)
        {
            gameObject.AddComponent("Rigidbody");
        }
        rigidbody.isKinematic = true;
        rigidbody.useGravity = false;

        // The start position, raised 0.1 units, is stored here and written back every frame in
        // Update, which pins the node at that spot.
        m_Offset = transform.position;
        m_Offset.y += 0.1f;
	}
	
	// Update is called once per frame
	void Update () {
        transform.position = m_Offset;
        if(m_Triggers.Count >0)
        {
            foreach( int roleId in m_Triggers)
            {
                //do change
                RoomObjectController.Instance.ObjectChangeRegionLocal(roleId, m_NodeId);
            }
            m_Triggers.Clear();
        }
	}

    void OnTriggerEnter(Collider other)
    {
        // Only a master player or a master monster is queued; every other collider is ignored.
        PlayerController pc = other.gameObject.GetComponent<PlayerController>();
        if(pc != null)
        {
            if (pc.m_bIsMaster)
            {
                AddNewRoleTrigger(pc.m_RoleData.RoleID);
            }
        }
        else
        {
            MonsterAI ma = other.gameObject.GetComponent<MonsterAI>();
            if(ma != null)
            {
                if (ma.m_bIsMasterMonster)
                {
                    RoleData rd = other.gameObject.GetComponent<RoleData>();
                    AddNewRoleTrigger(rd.RoleID);
                }
            }
        }
    }

    void AddNewRoleTrigger(int nRoleId)
    {
        // IndexOf returns -1 when the id is absent, so a role with several colliders entering in
        // one frame is reported once.
        if(-1 == m_Triggers.IndexOf(nRoleId))
        {
            m_Triggers.Add(nRoleId);
        }
    }
}
