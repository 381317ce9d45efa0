/*
 * Publishes the last awakened instance through Instance. Guide code can then reach the strengthen,
 * blacksmith and gem button transforms and their matching Hit transforms.
 */
using System;
using UnityEngine;

public class HelpTransformBeAHero : MonoBehaviour
{
    private static HelpTransformBeAHero _Instance = null;

    public static HelpTransformBeAHero Instance
    {
        get { return _Instance; }
    }

    #region Enum&Properties

    public Transform btn_StrengthTeacher;
    public Transform btn_Blacksmith;
    public Transform btn_Gem;
    public Transform btn_StrengthTeacherHit;
    public Transform btn_BlacksmithHit;
    public Transform btn_GemHit;
    #endregion

    void Awake()
    {
        _Instance = this;
    }

    // Use this for initialization
    void Start()
    {

    }
}
