/*
 * Serializable Nian map settings with the same fields as NianController's inspector settings,
 * except that positions are SpawnPointBase values rather than Transforms.
 */
using System;
using System.Xml.Serialization;
using UnityEngine;

[Serializable]
public class NianMapDesignRoot
{
    public float TimeToStart;

    public int BossTypeID;
    public int BossLevel;
    public int BossDropID;
    public float GameEndingSec;
    public SpawnPointBase BossPosition;

    public int TowerRoleID;
    public int TowerTypeID;
    public SpawnPointBase TowerPosition;
}
