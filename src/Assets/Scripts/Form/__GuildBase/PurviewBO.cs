/*
 * Shows or hides one tab depending on whether the current hero's guild role holds permission 1,
 * and separately parses comma-separated permission text into a list of integers. Awake registers
 * the component as the shared instance and resets the list, so Instance stays null until a
 * PurviewBO has awakened. Add replaces the list only when the text yields at least one positive
 * number.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class PurviewBO : MonoBehaviour
{
    public GameObject ViewManagementOperationsTab;//“视图管理/操作”选项卡

    public List<int> PlayerPurviewList = new List<int>();

    private static PurviewBO _Instance = null;
    /// <summary>
    /// Returns whichever PurviewBO ran Awake most recently.
    /// </summary>
    public static PurviewBO Instance
    {
        get { return PurviewBO._Instance; }
    }
    private void Awake()
    {
        PurviewBO._Instance = this;
        PlayerPurviewList = new List<int>();
    }


    #region 外部操作
    public void CheckPurview()
    {
        CheckPurview(1);
    }
    #endregion
    #region 内部操作
    /// <summary>
    /// The tab is shown only when a hero exists and its role list contains purviewID; otherwise it
    /// is hidden, and a missing tab is skipped.
    /// </summary>
    private void CheckPurview(int purviewID)
    {
        if (Hero.MyHero != null && Hero.MyHero.RoleGuildInfo.PlayerRolePurviewList.Contains(purviewID))
        {
            if (ViewManagementOperationsTab != null)
            {
                ViewManagementOperationsTab.SetActive(true);
            }
        }
        else
        {
            if (ViewManagementOperationsTab != null)
            {
                ViewManagementOperationsTab.SetActive(false);
            }
        }
    }

    public void Add(string purviewTxt)
    {
        Dictionary<int, object> dict = FillDictPurview(purviewTxt);
        // Text with no positive numbers leaves the existing list untouched.
        if (dict.Count > 0)
        {
            PlayerPurviewList = new List<int>();
            foreach (KeyValuePair<int, object> kv in dict)
            {
                int purview = 0;
                // Values arrive as boxed ints, so ToString then TryParse returns the same number;
                // "3,x,0,7" yields [3,7].
                int.TryParse(kv.Value.ToString(), out purview);
                PlayerPurviewList.Add(purview);
            }
        }
    }

    /// <summary>
    /// Keys are token positions, so they cannot collide; tokens that fail to parse, or are zero or
    /// negative, are dropped.
    /// </summary>
    private Dictionary<int, object> FillDictPurview(string txt)
    {
        Dictionary<int, object> dict = new Dictionary<int, object>();
        if (txt.Length > 0)
        {
            string[] arr = txt.Split(',');
            if (arr.Length > 0)
            {
                for (int i = 0; i < arr.Length; i++)
                {
                    int key = 0;
                    int.TryParse(arr[i], out key);
                    if (key > 0)
                    {
                        dict.Add(i, key);
                    }
                }
            }
        }
        return dict;
    }
    #endregion
}
