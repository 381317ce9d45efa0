/*
 * Publishes the last awakened instance through Instance, exposing the first skill button transform
 * and a player skill slot.
 */
using System;
using UnityEngine;

public class HelpTransformHudRoot : MonoBehaviour
{
    private static HelpTransformHudRoot _Instance = null;

    public static HelpTransformHudRoot Instance
    {
        get { return _Instance; }
    }

    #region Enum&Properties

    public Transform btnSkill_1;
    public UIPlayerSkillSlot boPlayerSkillSlot;
    #endregion

    void Awake()
    {
        _Instance = this;
    }
}
