/*
 * Shows or hides its own game object by whether the hero's guild purview list contains purviewID,
 * checking on Start and on each OnEnable; nothing changes while PurviewBO has no instance.
 */
using UnityEngine;
using System.Collections.Generic;

public class PurviewSafety : MonoBehaviour
{
    public int purviewID;

    void Start()
    {
        CheckPurview();
    }
    #region 权限检测
    public void CheckPurview()
    {
        if (PurviewBO.Instance == null)
        {
            return;
        }
        List<int> playerPurviewList = Hero.MyHero.RoleGuildInfo.PlayerRolePurviewList;
        if (playerPurviewList.Contains(purviewID))
        {
            this.transform.gameObject.SetActive(true);
        }
        else
        {
            this.transform.gameObject.SetActive(false);
        }
    }
    #endregion

    void OnEnable()
    {
        CheckPurview();
    }
}
