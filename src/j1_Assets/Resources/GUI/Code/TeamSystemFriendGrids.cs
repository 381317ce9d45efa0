/*
 * Keeps one child row per hero friend and labels each with the friend's name. RefreshGrid adds
 * template copies or destroys leading children until the counts match. It then renames child i to
 * the template name plus 1000+i and greys out offline names. Last, it asks the UITable to lay out
 * again.
 */
using UnityEngine;

public class TeamSystemFriendGrids : MonoBehaviour
{
    public GameObject m_template;

    public void RefreshGrid()
    {
        int diff = 0;
        int friendCount = Hero.MyHero.GetFriendCount();
        int childCount = transform.childCount;
        if (friendCount > childCount)
        {
            diff = friendCount - childCount;
            if (diff > 0)
            {
                for (int i = 0; i < diff; i++)
                {
                    NGUITools.AddChild(gameObject, m_template);
                }
            }
        }
        else if (childCount > friendCount)
        {
            diff = childCount - friendCount;
            if (diff > 0)
            {
                for (int i = 0; i < diff; i++)
                {
                    // DestroyImmediate removes the child at once, so GetChild(0) returns the next
                    // child on each pass. A deferred Destroy would return the same child every
                    // time.
                    DestroyImmediate(transform.GetChild(0).gameObject);
                }
            }
        }

        int childIndex = 0;
        if (m_template != null && transform.childCount > 0)
        {
            for (int i = 0; i < friendCount; i++)
            {
                cFriendInfo info = Hero.MyHero.GetFriendInfo(i, false);
                GameObject child = transform.GetChild(childIndex).gameObject;
                childIndex++;
                child.name = m_template.name + (1000 + i).ToString();
                ButtonTeamSystemFriendSlot slot = child.GetComponent<ButtonTeamSystemFriendSlot>();
                if (info.m_Online == 1)
                {
                    slot.lbl_name.text = info.m_Name;
                }
                else
                {
                    slot.lbl_name.text = "[7f7f7f]" + info.m_Name;
                }
            }
            gameObject.GetComponent<UITable>().repositionNow = true;
        }
    }
}
