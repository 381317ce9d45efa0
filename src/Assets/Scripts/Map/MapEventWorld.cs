/*
 * Keeps the registered area boxes and polls each one, in registration order, on every
 * UpdateAreaEvents call.
 */
using System.Collections.Generic;
using UnityEngine;

public class MapEventWorld
{
    List<MapEventAreaBox> m_mapEventAreaBox = new List<MapEventAreaBox>();
    public MapEventWorld()
    {
    }
    
    
    public void RegisterEventListener(MapEventListener listener, StoryMapEventData data)
    {
        switch(data.eventType)
        {
            // Only event type 1 creates an area box; other types and boxes whose parameters fail
            // to parse are dropped silently.
            case 1:
                {
            	    var a = new MapEventAreaBox();
                    if(a.Init(listener, data.parameters))
                        m_mapEventAreaBox.Add(a);
                    break;
                }
        }
    }
    
    public void UpdateAreaEvents()
    {
        for(int i=0;i<m_mapEventAreaBox.Count;i++)
        {
            m_mapEventAreaBox[i].DoUpdate();
        }
    }
}
