/*
 * Parses scene configuration rows into SceneInfo objects keyed by scene id. Each SceneInfo holds a
 * list of region nodes and, for each node, the ids of the nodes that border it.
 * SceneInfoConfig.LoadFromCSV builds one SceneInfo per row and passes the fifth column to
 * SceneInfo.LoadNodesData, which fills m_AllNodes. An adjacency query goes from
 * SceneInfoConfig.BArroundA to SceneInfo.BArroundA, then GetNodeData, then
 * MapRegionNode.IsArroundNode, and each level returns false when its lookup finds nothing.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using CSVHelper;

public class MapRegionNode
{
    public int m_NodeId = -1;
    /// <summary>
    /// Null when the node's config segment had only an id; IsArroundNode then answers false for
    /// every id.
    /// </summary>
    public int[] m_Arrounds = null;

    public bool IsArroundNode(int nid)
    {
        if (m_Arrounds == null)
        {
            return false;
        }

        for (int i = 0; i < m_Arrounds.Length; i++)
        {
            if (m_Arrounds[i] == nid)
            {
                return true;
            }
        }

        return false;   
    }
}

public class SceneInfo
{
    public int m_SceneId = 0;
    public string m_SceneName;
    public string m_DescName;  
    public int m_BornRegion = 0;

    public List<MapRegionNode> m_AllNodes = new List<MapRegionNode>();

    /// <summary>
    /// Expects segments separated by ';', each an id followed by comma-separated neighbour ids. For
    /// example, "5,6,7;6,5" gives node 5 with neighbours [6,7] and node 6 with [5]. Split always
    /// yields at least one element, so every segment becomes a node, and int.Parse throws on any
    /// part that is not an integer, including an empty one. Nodes are appended, so loading twice
    /// adds duplicates and GetNodeData returns the first match.
    /// </summary>
    public void LoadNodesData(string datas)
    {
        string[] nodestrInfos = datas.Split(';');
        for (var i = 0; i < nodestrInfos.Length; ++i)
        {
            string[] aryInfo = nodestrInfos[i].Split(',');
            if (aryInfo.Length > 0)
            {
                MapRegionNode pNode = new MapRegionNode();

                pNode.m_NodeId = int.Parse(aryInfo[0]);
                if (aryInfo.Length > 1)
                {
                    pNode.m_Arrounds = new int[aryInfo.Length - 1];
                    for (var j = 0; j < aryInfo.Length-1; j++)
                    {
                        pNode.m_Arrounds[j] = int.Parse(aryInfo[j + 1]);
                    }
                }

                m_AllNodes.Add(pNode);
            }
        }
    }

    public MapRegionNode GetNodeData(int nNodeId)
    {
        for (int i = 0; i < m_AllNodes.Count; i++)
        {
            if (m_AllNodes[i].m_NodeId == nNodeId)
            {
                return m_AllNodes[i];
            }
        }

        return null;
    }

    /// <summary>
    /// Only A's list is checked, so the relation is one-way: with "5,6;6", BArroundA(5,6) is true
    /// but BArroundA(6,5) is false.
    /// </summary>
    public bool BArroundA(int nA, int nB)
    {
        MapRegionNode arryNodeInfo = GetNodeData(nA);

        if (arryNodeInfo != null)
        {
            return arryNodeInfo.IsArroundNode(nB);
        }

        return false;
    }
}

public class SceneInfoConfig : CsvLoader
{    
    public Dictionary<int, SceneInfo> m_Datas = new Dictionary<int, SceneInfo>();
    
    public override string GetCsvFileName()
    {
        return "SceneConfig";
    }

    /// <summary>
    /// A null list returns before Clear, so previously loaded scenes stay in place.
    /// </summary>
    public override void LoadFromCSV(List<CsvRow> rows)
    {
        if (rows == null)
        {
            return;
        }
        
        m_Datas.Clear();        
        int nID;
        foreach (CsvRow row in rows)
        {
            string[] strList = row.ToArray();
            if (strList.Length == 0)
            {                
                continue;
            }

            if (!int.TryParse(strList[0], out nID))
            {//ID
                continue;
            }

            // The first row for an id wins; later rows with the same id are skipped.
            if (m_Datas.ContainsKey(nID))
            {
                continue;
            }

            // Columns 1 to 4 are read without a length check, so a row with fewer than five
            // columns throws.
            SceneInfo pNewInfo = new SceneInfo();
            pNewInfo.m_SceneId = nID;
            pNewInfo.m_SceneName = strList[1];
            pNewInfo.m_DescName = strList[2];

            // A non-numeric born region drops the whole row; the SceneInfo built so far is never
            // stored.
            if (!int.TryParse(strList[3], out pNewInfo.m_BornRegion))
            {//默认进场景的出生彩带
                continue;
            }

            pNewInfo.LoadNodesData(strList[4]);

            m_Datas[nID] = pNewInfo;            
        }        
    }

    public SceneInfo FindSceneInfo(int id)
    {
        if (m_Datas.ContainsKey(id))
        {
            return m_Datas[id];
        }

        return null;
    }

    public bool BArroundA(int nMapid, int nA, int nB)
    {
        if (m_Datas.ContainsKey(nMapid)
            && m_Datas[nMapid] != null)
        {
            return m_Datas[nMapid].BArroundA(nA, nB);
        }

        return false;
    }
}
