/*
 * Keeps one child slot per friend under this object and fills in each slot's name label.
 * RefreshGrid first matches the child count to the hero's friend count by cloning m_template or
 * destroying children. It then names and labels the slots in friend order and asks the UITable to
 * reposition them.
 */
using UnityEngine;

public class UIFriendmailGrids : MonoBehaviour
{ 
    public GameObject m_template;

	public void RefreshGrid()
    {
        int count = 0;
        int friend_count = Hero.MyHero.GetFriendCount();

        UIMailPanelControl.Instance.UImailSlotcheck.Clear();

        int template_count = transform.childCount;
        if (friend_count > template_count)
        {
            count = friend_count - template_count;
            if (count > 0)
            {
                for (int i = 0; i < count; i++)
                {
                    NGUITools.AddChild(gameObject, m_template);
                }
            }
        }
        else if (template_count > friend_count)
        {

            count = template_count - friend_count;
            if (count > 0)
            {
                for (int i = 0; i < count; i++)
                {
                    // DestroyImmediate removes the child at once, so GetChild(0) reaches the next
                    // child on each pass. A deferred Destroy would leave the same child at index
                    // 0.
                    DestroyImmediate(transform.GetChild(0).gameObject);
                }
            }

        }

        int  childIndex= 0;
        
        if (m_template != null)
        {
            if (transform.childCount > 0)
            {
                for (int i = 0; i < friend_count; i++)
                {
                    cFriendInfo cfriendinfo = Hero.MyHero.GetFriendInfo(i, false);
                    GameObject go =  transform.GetChild(childIndex).gameObject;
                    childIndex++;
                    // Offsetting by 1000 gives numbers of equal width, so names sort as strings in
                    // index order: 1002 comes before 1010, whereas 2 would sort after 10.
                    go.name = m_template.name + (1000+i);
                    Btn_mailFriendslot btnMailFriendslot = go.GetComponent<Btn_mailFriendslot>();


                    if (cfriendinfo.m_Online == 1)
                    {//在线
                        btnMailFriendslot.lbl_name.text = cfriendinfo.m_Name;
                    }
                    else
                    {//离线
                        btnMailFriendslot.lbl_name.text = "[7f7f7f]" + cfriendinfo.m_Name;
                    }

                   
                }
                gameObject.GetComponent<UITable>().repositionNow = true;
            }

        }

        
    }

}
