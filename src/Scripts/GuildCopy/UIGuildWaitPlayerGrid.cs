/*
 * Redraws the waiting room's member list by reusing existing children. It adds or removes children
 * until there is one per entry in UIGuildInWaiting.m_Players, then fills child i from player i,
 * registers each check sprite and finally hides all checks.
 */
using UnityEngine;

public class UIGuildWaitPlayerGrid : MonoBehaviour
{
    public GameObject m_template;

    public void RefreshGrid()
    {
        int iDiff = 0;
        int iNewCount = UIGuildInWaiting.Instance.m_Players.Count;
        UIGuildInWaiting.Instance.m_teamPlayer.Clear();
        int iObjCount = transform.childCount;
        // For example, 2 children and 4 players adds 2 copies; 5 children and 3 players removes 2
        // from the front.
        if (iNewCount > iObjCount)
        {
            iDiff = iNewCount - iObjCount;
            if (iDiff > 0)
            {
                for (int i = 0; i < iDiff; ++i)
                {
                    NGUITools.AddChild(this.gameObject, m_template);
                }
            }
        }
        else if (iObjCount > iNewCount)
        {
            iDiff = iObjCount - iNewCount;
            if (iDiff > 0)
            {
                for (int i = 0; i < iDiff; ++i)
                {
                    // DestroyImmediate removes the child at once, so GetChild(0) returns a
                    // different child on each pass. A deferred Destroy would keep returning the
                    // same one.
                    DestroyImmediate(transform.GetChild(0).gameObject);
                }
            }
        }

        int index = 0;
        if (m_template != null)
        {
            foreach (PlayerInRoomShowInfo pisi in UIGuildInWaiting.Instance.m_Players)
            {
                // Children are matched to players by position. The name uses the
                // already-incremented index, so the first slot ends in 101.
                GameObject buttonObj = transform.GetChild(index).gameObject;
                index++;
                buttonObj.name = m_template.name + (100 + index).ToString();

                UIGuildWaitPlayerSlot button = buttonObj.GetComponent<UIGuildWaitPlayerSlot>();

                if (button != null)
                {
                    UIGuildInWaiting.Instance.m_teamPlayer.Add(button.checksprite);
                }

                if (button)
                {
                    button.m_PlayerName.text = pisi.m_Name;
                    // The player's own hero is matched by name, and its GS is read live from the
                    // hero rather than from the snapshot.
                    if (pisi.m_Name == Hero.MyHero.HeroName)
                    {
                        button.m_GS.text = "GS: " + Hero.MyHero.GetRoleGS();
                    }
                    else
                    {
                        button.m_GS.text = "GS: " + pisi.m_GS.ToString();
                    }
                    button.m_LV.text = "LV." + pisi.m_Level.ToString();
                    button.m_PlayerFace.spriteName = Tools.GetRoleImgNameByStyle(pisi.m_Character);
                    button.m_RoleID = pisi.m_RoleID;

                }
            }
        }

        UIGuildInWaiting.Instance.disablecheck();
        GetComponent<UITable>().repositionNow = true;
    }

}
