/*
 * Publishes the repair panel's tab and button transforms through Instance. On Start it hides the
 * two Hit markers, but only the ones that are assigned.
 */
using System;
using UnityEngine;

public class HelpTransformUIFixPanel : MonoBehaviour
{
    private static HelpTransformUIFixPanel _Instance = null;

    public static HelpTransformUIFixPanel Instance
    {
        get { return _Instance; }
    }

    #region Enum&Properties

    public Transform tab_1_fix;
    public Transform tab_2_dispart;

    public Transform btn_fixAll;
    public Transform btn_dispart;

    public Transform tab_1_fixHit;
    public Transform btn_fixAllHit;
    #endregion

    void Awake()
    {
        _Instance = this;
    }

    // Use this for initialization
    void Start()
    {
        if(tab_1_fixHit!=null)
        {
            tab_1_fixHit.gameObject.SetActive(false);
        }

        if(btn_fixAllHit!=null)
        {
            btn_fixAllHit.gameObject.SetActive(false);
        }
    }
}
