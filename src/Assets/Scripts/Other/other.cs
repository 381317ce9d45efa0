/*
 * Declares XXOO, an edit-mode component whose Start and Update bodies are empty, and ShadowPlayer,
 * a struct that groups four component references.
 */
using UnityEngine;
using System.Collections.Generic;

[ExecuteInEditMode]
public class XXOO : MonoBehaviour
{
    public bool UseTimeSacle_U = false;
    public int m_timeScale = 8;

    public int m_mapID = 0;
    public bool GoToMap = false;

    public bool ShowAllMonster_H = false;
    public bool GetAllDrops_K = false;

    private List<TriggerClientActive> TriggerList = new List<TriggerClientActive>();
    public float AtkRange = 7000f;
    private bool MouseDownOnce = true;

    public Texture2D tem_texture;

    void Start()
    {
    }

    void Update()
    {
    }

}

public struct ShadowPlayer
{
    public PlayerAnimation m_plAni;
    public CharacterMovementMotor m_rolemove;
    public PlayerController m_controller;
    public Health m_health;

    /// <summary>
    /// Because ShadowPlayer is a struct, Clear nulls only the copy it is called on, so calling it
    /// on a returned copy leaves the stored value unchanged.
    /// </summary>
    public void Clear()
    {
        m_plAni = null;
        m_rolemove = null;
        m_controller = null;
        m_health = null;
    }
}
