/*
 * Declares the serialisable data model for a survival map design: timings, spawn and tower
 * positions on the X/Z plane, per-wave monster sets and skill cooldown arrays. It also declares a
 * trigger component that asks the server to activate a story-room event when a player enters it.
 */
using UnityEngine;
using System;

#region class SurvivalMapDesignRoot

[Serializable]
public class SurvivalMapDesignRoot
{
    public float TimeToStart;
    public float TimeToNextWave;
    public float TimeForReward;
    public float TimeGameplayMonsterDead;
    public SpawnPointBase[] SpawnPositions;
    public int MonsterTypeOfWave;
    public int MonsterCountEachType;
    public int TowerRoleID;
    public int LevelPerWave;
    public int WaveCountForIndexIncrease;
    public int SkItemBaseID;
    public MonsterSet[] monsterSets;
    public SpawnPointBase TowerPosition;

    public int[] Sk1CD;
    public int[] Sk2CD;
    public int[] Sk3CD;
}
#endregion

[Serializable]
public class SpawnPointBase
{
    public float posX;
    public float posZ;
}

[Serializable]
public class NormalMonster
{
    public int monsterTypeID;
    public int combatValue;
}

[Serializable]
public class MonsterSet
{
    public int InitLevel;
    public int BossID;
    public float TimeForMonsterSpawn;
    public int MonsterCountEachSpawn;
    public int Sk1Cost;
    public int Sk1Effect;
    public int Sk2Cost;
    public int Sk2Effect;
    public int Sk3Cost;
    public int Sk3Effect;
    public int[] Monsters;
}


public class TriggerClientActive : MonoBehaviour
{
    public int nConfigEventID = 0;

    /// <summary>
    /// Only a collider tagged Player whose RoleData reports IsMaster sends the request. The object
    /// is then deactivated and this component destroyed, so the request goes out once.
    /// </summary>
    public void OnTriggerEnter(Collider other)
    {
        if (!other.CompareTag("Player"))
            return;

        RoleData mRoleData = other.gameObject.GetComponent<RoleData>();

        if (mRoleData && mRoleData.IsMaster)
        {
            Game.Instance.RequestStoryRoom(CODE_STORY_ROOM_TYPE.TRIGGER_ACTIVE, nConfigEventID);
            this.gameObject.SetActive(false);
            Destroy(this);
        }
    }
}
