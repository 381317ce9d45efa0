/*
 * Displays one row of a damage ranking: rank, name and damage text. Clear blanks all three, and
 * UpdateDamage changes only the damage.
 */
using UnityEngine;

public class DmgListItem : MonoBehaviour {

    public UILabel m_Ladder;
    public UILabel m_Name;
    public UILabel m_Damage;

	

    public void Clear(){
        m_Ladder.text = string.Empty;
        m_Name.text = string.Empty;
        m_Damage.text = string.Empty;
    }

    public void ShowInfo(int nLadder, int nType, string sName, string sDamageInfo)
    {
        // nLadder is zero-based, so 0 shows as 1 and any negative rank shows as -.
        if (nLadder >= 0)
        {
            m_Ladder.text = (nLadder + 1).ToString();
        }
        else
        {
            m_Ladder.text = "-";
        }
        m_Name.text = sName;
        m_Damage.text = sDamageInfo;
    }

    public void UpdateDamage(string sDamageInfo)
    {
        m_Damage.text = sDamageInfo;
    }
}
