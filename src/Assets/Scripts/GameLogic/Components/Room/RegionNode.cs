/*
 * Spawns a region's monsters in single-player when the player enters its trigger, then hides the
 * node so the region fires once. With a RegionManager present, the trigger hands off to
 * RegionManager.ActiveRegion; otherwise it calls InstantiateOutLineMonster. That method starts one
 * CreateMonster coroutine per reborn point, closes the region and registers it with the manager.
 * CreateMonster takes a pooled instance of the point's prefab and, when config data exists for its
 * type, sets stats derived from level. A region already marked active, by this node or by the
 * manager, is closed instead of spawned.
 */
using UnityEngine;

public class RegionNode : MonoBehaviour
{
    private enum REGION_STATE : byte
    {
        EN_INIT = 0,
        EN_ACTIVED = 1
    }

    public int m_RegionID = 0;
    public int m_RegionSectionID = 0;
    public RebornPointData[] m_PointData = null;

    private REGION_STATE m_CurState = REGION_STATE.EN_INIT;
    public int m_Rand = 1000;    

    /// <summary>
    /// In multiplayer the object is deactivated and the component removed, so these regions only
    /// act in single-player.
    /// </summary>
    void Start()
    {
        if (Game.Instance.IsMultiPlayer) 
        {
            this.gameObject.SetActive(false);
            Destroy(this);
            return;
        }
    }

    public void OnTriggerEnter(Collider other)
    {
        if (!other.CompareTag("Player")) 
        {
            return;
        }

        // A node that already fired just hides itself again.
        if (m_CurState == REGION_STATE.EN_ACTIVED) 
        {
            CloseRegion();
            return;
        }

        if (RegionManager.Instance != null
            && RegionManager.Instance.IsRegionNodeActive(m_RegionID)) 
        {
            CloseRegion();
            return;
        }

        if (Game.Instance.IsMultiPlayer)
        {
            return;
        }

        if (RegionManager.Instance != null)
        {
            RegionManager.Instance.ActiveRegion(m_RegionID, true);
        }
        else
        {
            InstantiateOutLineMonster();
        }        
    }

    public void InstantiateOutLineMonster() 
    {
        if (m_CurState == REGION_STATE.EN_ACTIVED)
        {
            return;
        }

        if (RegionManager.Instance != null
            && RegionManager.Instance.IsRegionNodeActive(m_RegionID))
        {
            CloseRegion();
            return;
        }

        // m_PointData must be set; a null array throws here.
        int nCount = m_PointData.Length;
        for (int i = 0; i < nCount; ++i)
        {            
            // StartCoroutine runs each body synchronously up to its first yield, so every spawn
            // happens before CloseRegion deactivates the object, which would stop running
            // coroutines.
            StartCoroutine(CreateMonster(i));
        }

        CloseRegion();
        if (RegionManager.Instance != null)
        {
            // Registering the region id lets later checks through IsRegionNodeActive treat this
            // region as active.
            RegionManager.Instance.AddActiveRegionNode(m_RegionID);
        }
    }

    System.Collections.IEnumerator CreateMonster(int nid) 
    {
        if (RegionManager.Instance == null)
        {
            yield break;
        }

        RebornPointData tData = m_PointData[nid];

        // A point without a spawn transform is skipped silently.
        if (tData.m_RebornPosTrans == null)
        {
            yield break;
        }

        GameObject assetObj = AssetHolder.Instance.GetMonsterPre(tData.m_AssetID);
        if (assetObj == null)
        {
            yield break;
        }

        GameObject goMonster = ObjectPool.poolHandle.CreateObject(assetObj, tData.m_RebornPosTrans.position, Quaternion.identity, -1f);
        MonsterAI mai = goMonster.GetComponent<MonsterAI>();
        Health mheath = goMonster.GetComponent<Health>();
        // A positive point type overrides the prefab's MonsterAI type; zero or less keeps the
        // prefab's.
        if (tData.m_MonsterType > 0)
        {
            mai.m_MonsterType = tData.m_MonsterType;
        }
        if (MonsterAttrCalc.GetDataFromConfig(mai.m_MonsterType))
        {
            // 根据难度调整怪物等级
            tData.m_MonsterLevel = MonsterAttrCalc.AdjustLevelByDiff(tData.m_MonsterLevel);

            mheath.MaxHP = MonsterAttrCalc.GetMonsterMaxHp(tData.m_MonsterLevel);

            // Level-based stats are reassigned only when the pooled instance's level differs,
            // while MaxHP is set every time.
            if (mheath.MonsterLevel != tData.m_MonsterLevel)
            {
                mheath.MonsterLevel  = tData.m_MonsterLevel;
                mheath.MonsterExp    = MonsterAttrCalc.GetMonsterDropExp(tData.m_MonsterLevel);
                mheath.DefPower      = MonsterAttrCalc.GetMonsterDefPower(tData.m_MonsterLevel);
                mheath.DodgeRate     = MonsterAttrCalc.GetMonsterDodgeRate(tData.m_MonsterLevel);
                mai.m_AttackPow      = MonsterAttrCalc.GetMonsterAttackPower(tData.m_MonsterLevel);
                mai.CriticalValue    = MonsterAttrCalc.GetMonsterCriticalValue();
            } 
            mheath.DropID      = tData.m_DropID;
            mheath.IsEndMonster= tData.m_EndBoss;//是否是BOSS                
            mheath.MonsterType = MonsterAttrCalc.GetMonsterType();
            mai.m_BodyR = MonsterAttrCalc.GetMonsterBodyR();
        }

        yield return new WaitForSeconds(0.2f);
    }


    /// <summary>
    /// Marks the node activated before hiding it, so later OnTriggerEnter and
    /// InstantiateOutLineMonster calls return early.
    /// </summary>
    public void CloseRegion()
    {
        m_CurState = REGION_STATE.EN_ACTIVED;
        this.gameObject.SetActive(false);
    }
}
