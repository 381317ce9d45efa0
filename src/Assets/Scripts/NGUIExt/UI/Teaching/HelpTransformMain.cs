/*
 * Holds the main guide's marker transforms in btnPosArray, indexed by button ID. HelpFlowConfig
 * reads them through GetShowPos, and Start hides them all.
 */
using System;
using UnityEngine;

public class HelpTransformMain : MonoBehaviour
{
    private static HelpTransformMain _Instance = null;

    public static HelpTransformMain Instance
    {
        get { return _Instance; }
    }

    #region Enum&Properties

    public Transform[] btnPosArray;
    #endregion

    void Awake()
    {
        _Instance = this;
    }

    // Use this for initialization
    void Start()
    {
        HideAll();
    }

    /// <summary>
    /// 隐藏所有
    /// </summary>
    void HideAll()
    {
        if (btnPosArray.Length > 0)
        {
            for (int i = 0; i < btnPosArray.Length; i++)
            {
                Transform item = btnPosArray[i];
                // Null entries in the array are skipped.
                if (item != null)
                {
                    item.gameObject.SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// 获取显示对象
    /// </summary>
    /// <param name="btnID"></param>
    /// <returns></returns>
    public Transform GetShowPos(int btnID)
    {
        // Example: with 5 entries, ID 5 or more gives null, and ID 2 gives entry 2, which may
        // itself be null.
        if (btnID >= btnPosArray.Length)
        {
            return null;
        }

        if (btnPosArray.Length > 0)
        {
            return btnPosArray[btnID];
        }
        return null;
    }
}
