/*
 * Shows a damage leaderboard with a fixed number of row items plus one row for the local hero,
 * reached through the static Instance set in Awake and cleared in OnDestroy. UpdateData fills the
 * rows from a ranked list, and UpdateSelf refreshes only the hero's damage. Both open the hidden
 * root themselves, so callers need not call Show first.
 */
using UnityEngine;
using System.Collections.Generic;

public class DmgListPanal : MonoBehaviour {

    private static DmgListPanal mInstance = null;
    public static DmgListPanal Instance
    {
        get { return mInstance; }
    }

	// Use this for initialization
	void Start () {
        m_Root.gameObject.SetActive(false);
	}

    void Awake()
    {
        mInstance = this;
    }

    void OnDestroy()
    {
        // Clears the static only if this object is still the registered instance, so a newer
        // panel's Awake is not undone.
        if (mInstance == this)
        {
            mInstance = null;
        }
    }

    public GameObject m_Root;
    public DmgListItem[] m_LadderInfo;
    public DmgListItem m_SelfInfo;

	
    public void Show(bool bshow){
        m_Root.gameObject.SetActive(bshow);
        if(bshow){
            for (int i = 0; i < m_LadderInfo.Length; i++)
            {
                m_LadderInfo[i].Clear();
            }
            m_SelfInfo.Clear();
        }
    }

    public void UpdateData(List<RoleAndDmg> Dmglist, int nMyLadder, int nMyDamage)
    {
        if (!m_Root.gameObject.activeSelf)
        {
            m_Root.gameObject.SetActive(true);
        }
        for (int i = 0; i < m_LadderInfo.Length; i++)
        {
            // Rows past the end of the list are cleared, and list entries beyond the row count are
            // not shown. Row i gets rank i, which displays as i + 1.
            if (i < Dmglist.Count)
            {
                m_LadderInfo[i].ShowInfo(i, Dmglist[i].RoleType, Dmglist[i].PlayerName, Dmglist[i].DmgValue.ToString());
            }
            else
            {
                m_LadderInfo[i].Clear();
            }            
        }
        m_SelfInfo.ShowInfo(nMyLadder, Hero.MyHero.RoleType, Hero.MyHero.HeroName, nMyDamage.ToString());
    }
    public void UpdateSelf(int nMyDamage){

        if (!m_Root.gameObject.activeSelf)
        {
            for (int i = 0; i < m_LadderInfo.Length; i++)
            {
                m_LadderInfo[i].Clear();
            }
            m_SelfInfo.Clear();
            m_Root.gameObject.SetActive(true);
        }
        
        m_SelfInfo.UpdateDamage(nMyDamage.ToString());
    }
}
