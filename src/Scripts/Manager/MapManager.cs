/*
 * Keeps up to five map instances, each tagged with its map ID, in fixed slots held by the single
 * static Instance; ID 0 marks a free slot. SavePrefabData must run first so OpenMap has prefabs to
 * copy. OpenMap instantiates the prefab whose name equals the ID's text into the first free slot.
 * CloseMap destroys that instance and frees its slot.
 */
using System;
using UnityEngine;

public class MapManager
{
	private const int MaxNumber = 5;
	MapHandle[] mapData;
	GameObject[] m_PrefableData;
	public MapManager()
	{
		mapData = new MapHandle[MaxNumber];
		for (int i = 0; i < MaxNumber; ++i)
		{
			mapData[i] = new MapHandle();
		}
	}
    /// <summary>
    /// Because this is a struct, mapData[i].MapId = ... writes into the array element itself;
    /// copying the element to a local first would change only the copy.
    /// </summary>
    private struct MapHandle
    {
		public int MapId { get; set; }
		public GameObject ObjectData;
    }
    
	public void ClearMapData()
	{
		for(int i= 0;i < MaxNumber; ++i)
		{
			mapData[i].MapId = 0;
			mapData[i].ObjectData = null;
		}
		m_PrefableData = null;
	}

    public static readonly MapManager Instance = new MapManager();

    
    public void OpenMap(int openID)
    {
		if(openID <= 0)
		{
			//Defalut close, If the value is 0, do not open the new map
			return;
		}
        int openMapindex = -1;
        // A single pass finds the first free slot and also returns early if openID is already
        // open, so the same map is not instantiated twice.
        for (int i = 0; i < MaxNumber; ++i)
        {
            if (openMapindex == -1 && mapData[i].MapId == 0)
            {
                openMapindex = i;
            }
            if (mapData[i].MapId == openID)
            {
                return;
            }
        }
        // With all five slots full, openMapindex stays -1 and nothing opens.
        if (openMapindex < 0 || openMapindex >= MaxNumber)
        {
            return;
        }
		if(m_PrefableData != null)
		{
			string name = openID.ToString();
			for(int i = 0,icnt = m_PrefableData.Length;i < icnt; ++i)
			{
				GameObject obj = m_PrefableData[i];
                // Example: openID 12 matches a prefab named "12"; if none matches, the slot stays
                // free.
                if (obj && obj.name == name)
				{
					mapData[openMapindex].MapId = openID;
                    mapData[openMapindex].ObjectData = UnityEngine.Object.Instantiate(obj) as GameObject;
					break;
				}
			}
		}
    }

    public void CloseMap(int closeID)
    {
        if (closeID <= 0)
        {
            return;
        }
        for (int i = 0; i < MaxNumber; ++i)
        {
            if (mapData[i].MapId == closeID)
            {
                UnityEngine.Object.Destroy(mapData[i].ObjectData as UnityEngine.Object);
				mapData[i].MapId = 0;
                mapData[i].ObjectData = null;
                break;
            }
        }
    }
	public void SavePrefabData(GameObject[] gdata)
	{
		m_PrefableData = gdata;
		// Map 1 opens as soon as prefabs are supplied.
		OpenMap(1);
	}
}
