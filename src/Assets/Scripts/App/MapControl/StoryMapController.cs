/*
 * Loads a story-map design from an XML file into a shared cache and turns its triggers into
 * MapTrigger objects when the scene starts. Awake loads the fixed scene name through
 * StoryMapDesignDatabase, and Start then reads the first design of that entry, so the load must
 * run before InitDesign. Each trigger is initialised with the same event, condition and action
 * worlds owned by the controller, and Update advances area events every frame. The Serializable
 * classes are the XML model, and XmlSerializer maps their public fields to elements of the same
 * name.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class StoryMapController : MonoBehaviour {
    private StoryMapDesign currentDesign = null;

    public List<MapTrigger> m_triggers = new List<MapTrigger>();

    public MapEventWorld m_eventWorld = new MapEventWorld();
    public MapActionWorld m_actionWorld = new MapActionWorld();
    public MapConditionWorld m_conditionWorld = new MapConditionWorld();

    private void Awake()
    {
        StoryMapDesignDatabase.Instance.LoadMapDesignData("SC003_A");
    }

    // Use this for initialization
    void Start () {
        InitDesign();
    }

    public void InitDesign()
    {
        // Throws if the entry was not loaded or has no designs. Only the first design in the file
        // is used.
        currentDesign = StoryMapDesignDatabase.Instance.m_mapDesignSet["SC003_A"].Designs[0];

        // Clearing first lets InitDesign be called again without keeping triggers from an earlier
        // design.
        m_triggers.Clear();

        for(int i = 0; i < currentDesign.mapTriggers.Length; i++)
        {
            var tmpTriggerData = currentDesign.mapTriggers[i];
            MapTrigger trigger = new MapTrigger();
            // All triggers share the three world instances, so whatever they register there lives
            // as long as this controller.
            trigger.Init(tmpTriggerData, m_eventWorld, m_conditionWorld, m_actionWorld);
            m_triggers.Add(trigger);
        }
    }

	// Update is called once per frame
	void Update () {
        // Drives area-event checks once per frame; triggers react through the event world they
        // were given in InitDesign.
        m_eventWorld.UpdateAreaEvents();
    }
}


/************************************************************************/
/*                       Model class                                    */
/************************************************************************/
#region class StoryMapDesignRoot

[Serializable]
public class StoryMapDesignRoot
{
    public StoryMapDesign[] Designs;
}

[Serializable]
public class StoryMapDesign
{
    public int mapDesignID;
    public StoryMapTriggerData[] mapTriggers;
}
#endregion

#region class MapTriggerData
[Serializable]
public class StoryMapTriggerData
{
    public int triggerID;
    public int triggerType;
    public int m_rand;
    public StoryMapEventData[] mapEvents;
    public StoryMapConditionData[] mapConditions;
    public StoryMapActionData[] mapActions;
}
#endregion

#region class MapConditionData
[Serializable]
public class StoryMapConditionData
{
    public int conditionID;
    public int conditionType;
    public string parameters;
}
#endregion

#region class MapEventData
[Serializable]
public class StoryMapEventData
{
    public int eventID;
    public int eventType;
    public string parameters;
}
#endregion

#region class MapActionData
[Serializable]
public class StoryMapActionData
{
    public int actionID;
    public int sort;
    public int type;
    public string parameters;
}
#endregion



/************************************************************************/
/*                     StoryMapDesignDatabase                           */
/************************************************************************/
#region class StoryMapDesignDatabase
public class StoryMapDesignDatabase
{
    /// <summary>
    /// Created on first access to Instance and kept for the process, so loaded designs stay cached
    /// across scenes.
    /// </summary>
    private static StoryMapDesignDatabase mInstance;
    public Dictionary<string, StoryMapDesignRoot> m_mapDesignSet = new Dictionary<string, StoryMapDesignRoot>();

    public static StoryMapDesignDatabase Instance
    {
        get
        {
            if (mInstance == null)
            {
                mInstance = new StoryMapDesignDatabase();
            }

            return mInstance;
        }
    }

    /// <summary>
    /// The path is relative to the working directory, and the result replaces any earlier entry for
    /// the same scene name.
    /// </summary>
    public void LoadMapDesignData(string sceneName)
    {
        System.Xml.Serialization.XmlSerializer serializer = new System.Xml.Serialization.XmlSerializer(typeof(StoryMapDesignRoot));

        string path = "Assets/RaltezoResource/ServerMap/" + sceneName + ".xml";
        // FileShare.Read lets other readers open the file while it is being deserialised.
        System.IO.Stream stream = new System.IO.FileStream(path, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read);

        StoryMapDesignRoot mapDesign = serializer.Deserialize(stream) as StoryMapDesignRoot;

        stream.Close();

        m_mapDesignSet[sceneName] = mapDesign;
    }
}
#endregion
