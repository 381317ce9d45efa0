/*
 * Keeps the client's activity state. It sends activity queries to the server and parses the
 * replies into a table of activities keyed by type, plus the bag contents and help text of the
 * selected activity. A list reply rebuilds activityList, and setActivityData makes one entry
 * curActivityData. Content and help replies then write into that same object, so content that
 * arrives before any selection goes into the default object created with the class. Each reply
 * that is applied raises ACTIVITY_LIST or ACTIVITY_ELEMENT through MultiplayManager, and one
 * shared instance is created on first access.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class ActivityData
{
    /// <summary>
    /// Request and reply kind; its value travels under key 0 and picks the branch in
    /// LoadDictionary.
    /// </summary>
    public enum ACTIVITY_CODE : byte
    {
        NONE = 0,
        ACTIVITY_LIST,
        ACTIVITY_CONTENT,
        ACTIVITY_HELP,
    }

    // 服务端传回的数据类型
    public enum ACTIVITY_NET_DATA : byte
    {
        NET_CODE = 0,           // ACTIVITY_CODE
        NET_TYPE,               // Byte，活动的类型
        NET_NAME,               // String，活动名字
        NET_STARTTIME,          // DateTime，活动的开始时间
        NET_DURATIONTIME,       // Int32，活动持续时间，单位：分钟
        NET_HELP,               // String 活动说明
        NET_BAGCONTENT,
        NET_ACTIVITYLIST,       // Table  所有的Table包含Byte（活动类型） String（活动名字标题）,DateTime（活动的开始时间）Int32(活动时间长度)
    }

    private static ActivityData mInstance;
    public static bool FirstSendActivityList = true;
    public static ActivityData instance
    {
        get
        {
            if( mInstance == null )
            {
                mInstance = new ActivityData();
            }
            return mInstance;
        }
    }

    /// <summary>
    /// Key 0 carries the code that LoadDictionary switches on; key 1 holds 0 in the slot where
    /// GueryActivityElement puts an activity type.
    /// </summary>
    public void GueryActivityList()
    {
        Dictionary<byte, object> dict = new Dictionary<byte, object>();
        dict.Add((byte)0, ACTIVITY_CODE.ACTIVITY_LIST);
        dict.Add((byte)1, 0);
        Game.Instance.SendToServer(152, dict, true);
    }


    /// <summary>
    /// Same message as the list query, told apart only by the code under key 0 and the type under
    /// key 1.
    /// </summary>
    public void GueryActivityElement(byte type)
    {
        Dictionary<byte, object> dict = new Dictionary<byte, object>();
        dict.Add((byte)0, ACTIVITY_CODE.ACTIVITY_CONTENT);
        dict.Add((byte)1, type);
        Game.Instance.SendToServer(152, dict, true);
    }

    /// <summary>
    /// Activities by type, emptied and refilled on every list reply.
    /// </summary>
    public Dictionary<byte, ActivityListData> activityList = new Dictionary<byte, ActivityListData>();
    /// <summary>
    /// After setActivityData this is the same object as the matching activityList entry, so content
    /// and help replies also change that entry.
    /// </summary>
    public ActivityListData curActivityData = new ActivityListData();

    public void LoadDictionary(Dictionary<byte, object> dict)
    {
        // The code is unboxed as a byte; a code that matches no case is ignored and raises no
        // event.
        byte nType = (byte)dict[(byte)ACTIVITY_NET_DATA.NET_CODE];
        switch (nType)
        {
            case (byte)ACTIVITY_CODE.ACTIVITY_CONTENT:
                {
                    // The old contents are cleared first, so a null or empty table leaves the list
                    // empty and returns before any event is raised.
                    curActivityData.BagContent.Clear();
                    Hashtable temp = (Hashtable)(dict[(byte)ACTIVITY_NET_DATA.NET_BAGCONTENT]);     
                    if (temp == null)
                    {
                        return;
                    }
                    if (temp != null && temp.Count == 0)
                    {
                        return;
                    }
                    readBagContent(temp);
                    MultiplayManager.Instance.AddNewEvent(MPETypes.ACTIVITY_ELEMENT);
                    break;
                }
            case (byte)ACTIVITY_CODE.ACTIVITY_LIST:
                {
                    // A list reply fully replaces the earlier table; curActivityData keeps
                    // pointing at its old object until setActivityData is called again.
                    activityList.Clear();
                    Dictionary<byte, object> tempDict = (Dictionary<byte, object>)dict[(byte)ACTIVITY_NET_DATA.NET_ACTIVITYLIST];
                    foreach (KeyValuePair<byte, object> pair in tempDict)
                    {
                        Dictionary<byte, object> singleData = (Dictionary<byte, object>)pair.Value;
                        ActivityListData temp = new ActivityListData();
                        temp.type = (byte)singleData[(byte)(ACTIVITY_NET_DATA.NET_TYPE)];
                        temp.name = singleData[(byte)(ACTIVITY_NET_DATA.NET_NAME)].ToString();
                        // A start time that fails to parse leaves DateTime.MinValue, and overTime
                        // then becomes that value plus the duration.
                        DateTime.TryParse(singleData[(byte)(ACTIVITY_NET_DATA.NET_STARTTIME)].ToString(), out temp.startTime);

                        int totalMin = (int)singleData[(byte)(ACTIVITY_NET_DATA.NET_DURATIONTIME)];
                        // Example: a start of 10:00 with 90 minutes gives an overTime of 11:30.
                        temp.overTime = temp.startTime.AddMinutes(totalMin);
                        // Dictionary.Add throws ArgumentException if two entries carry the same
                        // type.
                        activityList.Add(temp.type, temp);
                    }
                    MultiplayManager.Instance.AddNewEvent(MPETypes.ACTIVITY_LIST);
                    break;
                }
            case (byte)ACTIVITY_CODE.ACTIVITY_HELP:
                {
                    string tempStr = (dict[(byte)ACTIVITY_NET_DATA.NET_HELP]).ToString();
                    // Turns each two-character sequence backslash-n in the received text into a
                    // real line break.
                    curActivityData.help = tempStr.Replace("\\n", "\n");
                    MultiplayManager.Instance.AddNewEvent(MPETypes.ACTIVITY_ELEMENT);
                    break;
                }
        }
    }

    /// <summary>
    /// An unknown type keeps the previous selection unchanged.
    /// </summary>
    public void setActivityData(byte type)
    {
        if (activityList.ContainsKey(type))
        {
            curActivityData = activityList[type];
        }
    }

    /// <summary>
    /// Each table entry is one bag: its key is the sort Sequence, value[0] is the gold amount and
    /// value[1] is the item string. Bags with gold are named by amount plus a configured word. Bags
    /// without gold are numbered 1, 2, ... in the Hashtable's enumeration order, which is not
    /// Sequence order, because sorting happens only after the loop.
    /// </summary>
    private void readBagContent(Hashtable temp)
    {
        int allNum = 0;
        string firstPayMidStr = GameConfig.GetString("FirstPayCurMoney");
        foreach (DictionaryEntry tempPic in temp)
        {
            Hashtable data = (Hashtable)tempPic.Value;
            ActivityBagContent actBagData = new ActivityBagContent();
            int.TryParse((data[0]).ToString(), out actBagData.goldnum);
            actBagData.Sequence = (int)tempPic.Key;
            if (actBagData.goldnum != 0)
            {
                actBagData.bagName = actBagData.goldnum.ToString() + " "+ firstPayMidStr;
            }             
            
            else
            {
                allNum++;
                string firstPayMidStrTmp = GameConfig.GetString("FirstPayMid");
                actBagData.bagName = firstPayMidStrTmp +" "+ allNum ;
            }

            // Items arrive as "id,count;id,count": "1001,2;1002,5" gives two goods. A segment with
            // a zero or unparsable id, such as the empty one after a trailing ';', is dropped, and
            // a missing count stays 0.
            string[] itemStrList = data[1].ToString().Split(';');
            for (int i = 0; i < itemStrList.Length; ++i)
            {
                string[] goods = itemStrList[i].Split(',');
                GoodsInfo t = new GoodsInfo();
                if (goods.Length > 0) int.TryParse(goods[0], out t.baseID); //物品id
                if (goods.Length > 1) int.TryParse(goods[1], out t.num); // 物品数量
                if (t.baseID != 0)
                    actBagData.goodsIDList.Add(t);
            }
            curActivityData.BagContent.Add(actBagData);
        }

        curActivityData.BagContent.Sort(CompareTo);
    }


    /// <summary>
    /// Sorts bags by ascending Sequence; a negative result puts a first.
    /// </summary>
    private int CompareTo(ActivityBagContent a, ActivityBagContent b)
    {
        return a.Sequence - b.Sequence;
    }
}

public class GoodsInfo
{
    public int baseID;
    public int num;
}
public class ActivityBagContent
{
    public int Sequence;
    public int goldnum;
    public string bagName;
    public List<GoodsInfo> goodsIDList = new List<GoodsInfo>();
}

public class ActivityListData
{
    public byte type;
    public string name;
    public System.DateTime startTime;
    public System.DateTime overTime;
    public string help = string.Empty;
    public List<ActivityBagContent> BagContent = new List<ActivityBagContent>();
}
