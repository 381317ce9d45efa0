/*
 * Shows a set of objects while the player stands in this trigger and hides them when the player
 * leaves. Unless VisOnStart is set, everything is hidden 0.1 s after Start. Entry and exit count
 * only for a Player-tagged collider, and in multiplayer only when it has RoleData marked IsMaster.
 * m_KeepVisible, set by TransPlace, makes the next exit leave the objects shown and then clears
 * itself.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

public class VisibleController : MonoBehaviour
{
    public GameObject[] m_ObjToControl;
    public bool VisOnStart = false;

    public bool m_KeepVisible { get; set; }

    // Use this for initialization
    void Start()
    {
        if (!VisOnStart)
            StartCoroutine(UnVisableDelay());
    }

    IEnumerator UnVisableDelay()
    {
        // Because of this delay, the objects stay active for the first moments after the scene
        // starts before they are hidden.
        yield return new WaitForSeconds(0.1f);

        for (int i = 0; i < m_ObjToControl.Length; i++)
        {
            m_ObjToControl[i].SetActive(false);
        }
    }

    public void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            bool IsSolo = true;
            // The same rule as on entry: in multiplayer, a non-master role or an object without
            // RoleData is ignored.
            if (Game.Instance.IsMultiPlayer)
            {
                RoleData rd = other.gameObject.GetComponent<RoleData>();
                if (rd != null && rd.IsMaster)
                {
                    IsSolo = true;
                }
                else
                {
                    IsSolo = false;
                }

            }

            if (IsSolo)
            {

                //enter
                for (int i = 0; i < m_ObjToControl.Length; i++)
                {
                    m_ObjToControl[i].SetActive(true);
                }
            }
        }
    }

    public void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            bool IsSolo = true;
            if (Game.Instance.IsMultiPlayer)
            {
                RoleData rd = other.gameObject.GetComponent<RoleData>();
                if (rd != null && rd.IsMaster)
                {
                    IsSolo = true;
                }
                else
                {
                    IsSolo = false;
                }
            }

            if (IsSolo)
            {
                // Only one exit is skipped; the flag is cleared, so the following exit hides the
                // objects again.
                if (m_KeepVisible)
                {
                    m_KeepVisible = false;
                }
                else
                {
                    //exit
                    for (int i = 0; i < m_ObjToControl.Length; i++)
                    {
                        m_ObjToControl[i].SetActive(false);
                    }
                }
            }
        }
    }

}
