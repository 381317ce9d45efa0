/*
 * Sorts the hero's mailbox newest first, stores it in a static dictionary keyed by sorted
 * position, then asks each mail slot to refresh its icon. The page control is refreshed before the
 * sort.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

public class UIMailGrids : MonoBehaviour
{

    // The singleton instance
    public static UIMailGrids mInstance = null;

    public Color NewColor;
    public Color ReadColor;

    public GameObject m_template;

    public static UIMailGrids Instance
    {
        get
        {
            return mInstance;
        }
    }

    void Awake()
    {
        mInstance = this;
    }

    public static Dictionary<int, MailData> tmp_maildate = new Dictionary<int, MailData>();

    private List<MailData> temp = new List<MailData>();

    public Color SystemNameColor
    {
        get { return Color.red; }
    }

    public Color PlayerNameColor
    {
        get { return Color.cyan; }
    }

    public void RefreshGrid()
    {
        UIMailPanelControl.Instance.RefreshPages();

        //排序
        temp.Clear();
        foreach (MailData aData in Hero.MyHero.m_MailBox.MyMails.Values)
        {
            temp.Add(aData);
        }
        temp.Sort(MailDataSort);
        // Cleared and refilled on each refresh, so the keys always run from 0 to Count-1 in sorted
        // order.
        tmp_maildate.Clear();
        for (int i = 0; i < temp.Count; i++)
        {
            tmp_maildate.Add(i, temp[i]);
        }

        foreach (var one in UIMailPanelControl.Instance.UImail_Slot)
        {
            one.RefreshIcon();
        }
    }

    /// <summary>
    /// Compares b to a so the later BornTime comes first; for example, times 5 and 9 sort as 9, 5.
    /// </summary>
    private static int MailDataSort(MailData ma, MailData mb)
    {
        int result = mb.BornTime.CompareTo(ma.BornTime);
        return result;
    }

}
