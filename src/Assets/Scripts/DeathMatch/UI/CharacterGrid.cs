/*
 * Keeps one LockerRoleDummy slot object for each character index under this grid, reusing cached
 * slots and creating more from a template as needed. RefreshSlots rebuilds
 * GameUICharacter.Instance.characters from the grid's children and hides them all. It then shows
 * the character whose index is saved in PlayerPrefs for the current server, falling back to slot
 * 0. It ends by having CharacterFacegrids rebuild the face buttons and apply any pending
 * new-character selection.
 */
using System.Collections.Generic;
using UnityEngine;

////角色选择的人物
public class CharacterGrid : MonoBehaviour
{
    public GameObject m_template;
    /// <summary>
    /// Slot controllers keyed by index. Entries are only ever added, so slots built for a larger
    /// count stay cached and are reused.
    /// </summary>
    private Dictionary<int, LockerRoleDummy> m_slots;
 
	void Awake()
    {
        m_slots = new Dictionary<int, LockerRoleDummy>();
	}
    public void RefreshSlots(int targetCount)
    {
        if (m_template != null)
        {
            GameUICharacter.Instance.characters.Clear();
            // Loops over at least the existing child count, so surplus slots from an earlier,
            // larger refresh are visited and parked. With 3 children and targetCount 2, slot 2 is
            // moved to y 2000.
            int count = Mathf.Max(targetCount, transform.childCount);
            int key = 0;
            LockerRoleDummy ctrl = null;
            for (int i = 0; i < count; i++)
            {
                key = i;
                if (m_slots.ContainsKey(key))
                {
                    ctrl = m_slots[key];
                    ctrl.m_nIndex = i;
                }
                else
                {
                    GameObject obj = NGUITools.AddChild(gameObject, m_template);
                    obj.name = key.ToString();
                    ctrl = obj.GetComponent(typeof(LockerRoleDummy)) as LockerRoleDummy;
                    ctrl.m_nIndex = i;

                    m_slots[key] = ctrl;
                }
                // Slots below targetCount sit at the origin and the rest at y 2000, but the next
                // loop parks every child at y 2000 before one is shown.
                if (i < targetCount)
                {
                    ctrl.transform.localPosition = Vector3.zero;
                }
                else
                {
                    ctrl.transform.localPosition = new Vector3(0, 2000, 0);
                }
                ctrl.Refresh();
            }
            if (m_slots.Count > 0)
            {
                // The characters list is filled in child order, so its index matches the slot key
                // as long as the children keep their creation order.
                for (int j = 0; j < m_slots.Count; j++)
                {
                    GameObject obj1 = transform.GetChild(j).gameObject;
                    GameUICharacter.Instance.characters.Add(obj1);
                    obj1.transform.localPosition = new Vector3(0, 2000, 0);
                }
                // A saved index of 0, an index past the end of the list, or an index whose slot
                // has no login data falls back to SetToZeroCharacter.
                int num = PlayerPrefs.GetInt("playerfacenum" + ServerManager.Instance.GetCurServerName(),0);
                if (num != 0)
                {
                    if (num < GameUICharacter.Instance.characters.Count )            
                    {
                        if (GameUICharacter.Instance.characters[num] != null)
                        {
                            GameObject role = GameUICharacter.Instance.characters[num];
                            if (role.GetComponent<LockerRoleDummy>().loginData != null)
                            {
                                role.transform.localPosition = Vector3.zero;
                                role.GetComponent<LockerRoleDummy>().SetRoleData(RoleLoginDataHandle.Instance.GetRoleData(num));
                            }
                            else
                            {
                                SetToZeroCharacter();
                            }
                        }
                    }
                    else
                    {
                        SetToZeroCharacter();
                    }
                }            
                else            
                {
                    SetToZeroCharacter();
                }
                // Must run after the characters list is filled, because both calls read it by
                // index.
                CharacterFacegrids.Instance.refreshfacegrid();
                CharacterFacegrids.Instance.GetNewCharacter(CharacterFacegrids.Instance.faceNew);
            }
            
        }
    }


    /// <summary>
    /// Resets the saved index to 0 for this server and shows slot 0 if it has login data; if slot 0
    /// is empty, every character stays hidden.
    /// </summary>
    private void SetToZeroCharacter()
    {
        //0号位置人物
        PlayerPrefs.SetInt("playerfacenum"+ServerManager.Instance.GetCurServerName(), 0);
        if (GameUICharacter.Instance.characters[0] != null)
        {
            GameObject role = GameUICharacter.Instance.characters[0];
            if (role.GetComponent<LockerRoleDummy>().loginData != null)
            {
                role.transform.localPosition = Vector3.zero;
                role.GetComponent<LockerRoleDummy>().SetRoleData(RoleLoginDataHandle.Instance.GetRoleData(0));
            }
        }
    }


}
