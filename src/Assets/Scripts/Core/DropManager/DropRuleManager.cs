/*
 * Loads equipment-property tables from three CSV sources into static caches, then uses them to
 * roll random properties for dropped equipment and to spawn drop objects in the world. Init must
 * run before the other methods, because DropItemPropretyRule, CreateDynamicProperty and the
 * getters read only the static dictionaries it fills. Property rows are stored as
 * column-index-to-value maps: column 7 is the property key in results, columns 1 and 2 the roll
 * range, column 3 the level-scaling flag, and columns 4 to 6 the type and level filter. ThrowItem
 * and CreateDropItem take pooled instances and attach a DropItemInfo describing the drop.
 */
using System.Collections.Generic;

public class DropRuleManager
{
    /// <summary>
    /// CreateDynamicProperty stores this as a property value when noValue is set, so the property
    /// is present but not rolled.
    /// </summary>
    public const int INVALID_VALUE = -1;
    /// <summary>
    /// Property rows keyed by the integer in column 0, with each inner map holding column index 0
    /// to 7 mapped to its parsed value. Init fills it and never clears it, so a repeated Init keeps
    /// the first row seen for each key.
    /// </summary>
    public static Dictionary<int, Dictionary<int, int>> m_EquipProperty = new Dictionary<int, Dictionary<int, int>>();
    /// <summary>
    /// Fixed property sets per item uid, mapping property key to value, taken from up to six
    /// key/value column pairs.
    /// </summary>
    static Dictionary<int, Dictionary<int, int>> m_EquipPropertyStatic = new Dictionary<int, Dictionary<int, int>>();
    /// <summary>
    /// Per item uid, the list of property row ids (keys of m_EquipProperty) that
    /// CreateDynamicProperty rolls.
    /// </summary>
    static Dictionary<int, List<int>> m_EquipPropertyDynamic = new Dictionary<int, List<int>>();

    /// <summary>
    /// Indexed by a property row's column 7, so that column must hold 0 to 41.
    /// </summary>
    public static GSparam[] PropertyGS = new GSparam[42];

    public void Init()
    {
        List<CSVHelper.CsvRow> rows = new List<CSVHelper.CsvRow>();
        if (rows == null)
            return;
        rows = CSVHelper.CsvHelper.ParseCSV("EquipProperty");
        if (rows == null)
            return;
        int len;
        foreach (CSVHelper.CsvRow row in rows)
        {
            string[] values = row.ToArray();
            if (values.Length == 0)
                continue;
            // A row whose first column isn't an integer, such as a header, is skipped, and so is a
            // later row repeating an id, so the first row for an id wins.
            if (System.Int32.TryParse(values[0], out len) == false)
                continue;
            if (m_EquipProperty.ContainsKey(len))
                continue;
            Dictionary<int, int> dict = new Dictionary<int, int>();
            // Reads exactly columns 0 to 7, so each data row needs at least eight columns. A
            // column that fails to parse is logged and its index is left out of the map, so later
            // reads such as dict[7] or dict[2] on that row find no key.
            for (int i = 0; i < 8; i++)
            {
                int value = 0;
                if (System.Int32.TryParse(values[i], out value))
                {
                    dict.Add(i, value);
                }
                else
                {
                    UnityEngine.Debug.Log("equip property config error values[12]" + values[i]);
                }
            }
            m_EquipProperty.Add(len, dict);
        }

        // calc property gs
        for (int i = 0; i < 42; i++)
        {
            PropertyGS[i].ValueParam = 0;
            PropertyGS[i].LevelParam = 0;
        }
        // For each column-7 index this keeps the row with the highest column 2 and records its
        // columns 2 and 3. For example, rows with index 5 and column 2 values 40 and 90 leave slot
        // 5 at 90. The slots were reset above, so an index that no row uses stays 0.
        foreach (Dictionary<int, int> dict in m_EquipProperty.Values)
        {
            int model = dict[7];
            if (PropertyGS[model].ValueParam < dict[2])
            {
                PropertyGS[model].ValueParam = dict[2];
                PropertyGS[model].LevelParam = dict[3];
            }
        }

        // In the static file, column 0 is the item uid, followed by columns 1 to 12 as six
        // property-key/value pairs.
        rows = CSVHelper.CsvHelper.ParseCSV("EquipPropertyStatic");
        if (rows == null)
            return;

        int equipUID = 0;
        foreach (CSVHelper.CsvRow row in rows)
        {
            equipUID = 0;
            string[] values = row.ToArray();
            if (values.Length == 0)
                continue;
            if (System.Int32.TryParse(values[0], out equipUID) == false)
                continue;
            Dictionary<int, int> dict = new Dictionary<int, int>();
            for (int i = 0; i < 6; i++)
            {
                // A pair whose key column is "0" is empty and is skipped. Otherwise both cells go
                // through Int32.Parse, which throws on non-numeric text, and a repeated key in one
                // row overwrites the earlier value. For example, columns 5,100,0,0 give {5:100}.
                if (values[i * 2 + 1] == "0")
                    continue;
                dict[System.Int32.Parse(values[i * 2 + 1])] = System.Int32.Parse(values[i * 2 + 2]);
            }
            // When a uid appears twice, the first row is kept.
            if (m_EquipPropertyStatic.ContainsKey(equipUID) == false)
                m_EquipPropertyStatic.Add(equipUID, dict);

        }
        rows.Clear(); rows = null;
        // In the dynamic file, column 0 is the item uid and columns 1 to 6 are property row ids,
        // with "0" marking an empty slot.
        rows = CSVHelper.CsvHelper.ParseCSV("EquipPropertyDynamic");
        if (rows == null)
            return;

        equipUID = 0;
        foreach (CSVHelper.CsvRow row in rows)
        {
            equipUID = 0;
            string[] values = row.ToArray();
            if (values.Length == 0)
                continue;
            if (System.Int32.TryParse(values[0], out equipUID) == false)
                continue;
            List<int> lst = new List<int>();
            for (int i = 1; i < 7; i++)
            {
                if (values[i] == "0")
                    continue;
                lst.Add(System.Int32.Parse(values[i]));
            }
            if (m_EquipPropertyDynamic.ContainsKey(equipUID) == false)
                m_EquipPropertyDynamic.Add(equipUID, lst);

        }
        rows.Clear(); rows = null;
    }

    /// <summary>
    /// Rolls random properties for a piece of equipment: quality 1 gets one or two, quality 2 gets
    /// three or four, and any other quality gets an empty map. Candidates come from
    /// GeneratEquipProperty, filtered by type and level.
    /// </summary>
    public static void DropItemPropretyRule(int itemLevel, int nEquipType, int nQuality, out Dictionary<int, int> PropertyList)
    {
        PropertyList = new Dictionary<int, int>();

        if (nQuality == 1 || nQuality == 2)
        {
            List<Dictionary<int, int>> ListPPT = DropRuleManager.GeneratEquipProperty(nEquipType, itemLevel);
            if (ListPPT != null && ListPPT.Count > 0)
            {
                int nSelect = 0;

                if (nQuality == 1)
                {
                    // Random.Range with integer bounds excludes the upper bound, so this yields 1
                    // or 2, and the next branch yields 3 or 4.
                    nSelect = UnityEngine.Random.Range(1, 3);
                }
                else if (nQuality == 2)
                {
                    nSelect = UnityEngine.Random.Range(3, 5);
                }

                if (nSelect > 0)
                {
                    // Each pass draws one candidate at random and removes it, so no row is drawn
                    // twice. nSelect is clamped to the remaining count, so the loop stops when the
                    // candidates run out; for example, nSelect 4 with one candidate clamps to 1
                    // and makes a single draw.
                    for (; nSelect > 0; nSelect--)
                    {
                        if (nSelect > ListPPT.Count)
                            nSelect = ListPPT.Count;
                        int idx = UnityEngine.Random.Range(0, ListPPT.Count);
                        if (ListPPT[idx] != null)
                        {
                            // The roll lies in [column 1, column 2), and when column 3 is 1 it is
                            // multiplied by the item level. For example, a range of 10 to 20 at
                            // level 5 gives 50 to 95.
                            int value = UnityEngine.Random.Range(ListPPT[idx][1], ListPPT[idx][2]);
                            //神词条等级加成
                            if (ListPPT[idx][3] == 1)
                                value = value * itemLevel;
                            int model = ListPPT[idx][7];
                            // When two drawn rows share the same column 7 key, only the first is
                            // kept, so the result can hold fewer entries than nSelect.
                            if (PropertyList.ContainsKey(model) == false)
                                PropertyList.Add(model, value);
                            // GeneratEquipProperty builds this list fresh, so removing from it
                            // here does not touch m_EquipProperty.
                            ListPPT.RemoveAt(idx);
                        }
                    }
                }
            }
        }
    }

    //检查ID，按照道具ID随机生成
    public static Dictionary<int, int> CreateDynamicProperty(int uid, int itemLevel = 0, bool noValue = false)
    {
        // Builds properties for an item uid from its dynamic list. An unknown uid yields an empty
        // map, ids missing from m_EquipProperty are skipped, and later ids that share a column 7
        // key overwrite earlier ones.
        Dictionary<int, int> PropertyList = new Dictionary<int, int>();

        List<int> ListPPT = GetEquipPropertyDynamic(uid);
        if (ListPPT == null)
            return PropertyList;
        foreach (int id in ListPPT)
        {
            //词条        
            if (m_EquipProperty.ContainsKey(id))
            {
                Dictionary<int, int> dict = m_EquipProperty[id];
                if (noValue)
                {
                    PropertyList[dict[7]] = INVALID_VALUE;
                }
                else
                {
                    // Uses the same roll as DropItemPropretyRule, but scales by level only when
                    // itemLevel is above 0, so the default of 0 leaves the raw roll.
                    int value = UnityEngine.Random.Range(dict[1], dict[2]);
                    //神词条等级加成
                    if (dict[3] == 1 && itemLevel > 0)
                        value = value * itemLevel;
                    PropertyList[dict[7]] = value;
                }
            }
        }
        return PropertyList;
    }

    /// <summary>
    /// Spawns the drop object for an item a player throws away, at trans's position, and tags it
    /// with the thrown item, its owner id and its base data. When no drop prefab is found, it only
    /// logs.
    /// </summary>
    public static void ThrowItem(InvGameItem item, UnityEngine.Transform trans, int nPlayerOwnerID = 0)
    {
        UnityEngine.GameObject prefab = AssetHolder.Instance.GetDropObject(item.baseItem.dropPrefab);
        if (prefab != null)
        {
            UnityEngine.GameObject newObj = ObjectPool.poolHandle.CreateObject(prefab, trans.position, UnityEngine.Quaternion.identity, -1);
            DropItemInfo info = newObj.GetComponent<DropItemInfo>();
            // A pooled object may already carry DropItemInfo; if not, one is added so the fields
            // below can be set.
            if (!info)
            {
                info = newObj.AddComponent<DropItemInfo>();
            }
            info.m_Quality = (int)item.baseItem.quality;
            info.ItemName = item.baseItem.name;
            info.m_ItemID = item.baseItem.uid;
            info.IsPlayerThrown = true;
            info.PlayerOwnerID = nPlayerOwnerID;
            info.PlayerThrownItem = item;
        }
        else
        {
            UnityEngine.Debug.Log("ibase.dropPrefab null" + item.baseItem.dropPrefab);
        }
    }

    public static void GeneratMag(DropItemInfo dii)
    {
        if (dii.m_Quality == 1 || dii.m_Quality == 2)
        {
            int nSelect = 0;
            if (dii.m_Quality == 1)
            {
                nSelect = UnityEngine.Random.Range(1, 4);
            }
            else
            {
                nSelect = UnityEngine.Random.Range(4, 7);
            }
            for (int i = 0; i < nSelect; i++)
            {

            }
        }
    }

    /// <summary>
    /// Returns a new list of the stored property rows that fit the type and level. Equipment types
    /// 1, 7, 8 and 9 are matched as type 11, a column 4 of 0 matches any type, and the level must
    /// lie within columns 5 to 6 inclusive. The row maps themselves are shared with
    /// m_EquipProperty.
    /// </summary>
    private static List<Dictionary<int, int>> GeneratEquipProperty(int nEquipType, int nEquipLevel)
    {
        if (nEquipType == 1 || nEquipType == 7
            || nEquipType == 8 || nEquipType == 9)
            nEquipType = 11;
        List<Dictionary<int, int>> dict = new List<Dictionary<int, int>>();

        foreach (int id in m_EquipProperty.Keys)
        {
            Dictionary<int, int> act_dict = m_EquipProperty[id];
            if (act_dict != null)
            {
                if (act_dict[4] == 0 || act_dict[4] == nEquipType)
                {
                    if (nEquipLevel >= act_dict[5] && nEquipLevel <= act_dict[6])
                    {
                        dict.Add(act_dict);
                    }
                }
            }
        }
        return dict;
    }

    /// <summary>
    /// Returns the stored map itself, or null for an unknown uid, so a caller's changes to it
    /// affect the cache.
    /// </summary>
    public static Dictionary<int, int> GetEquipPropertyStatic(int uid)
    {
        if (m_EquipPropertyStatic.ContainsKey(uid))
        {
            return m_EquipPropertyStatic[uid];
        }
        return null;
    }

    /// <summary>
    /// Returns the stored list itself, or null for an unknown uid.
    /// </summary>
    public static List<int> GetEquipPropertyDynamic(int uid)
    {
        if (m_EquipPropertyDynamic.ContainsKey(uid))
        {
            return m_EquipPropertyDynamic[uid];
        }
        return null;
    }

    /// <summary>
    /// Spawns a world drop for an item base at pos and returns it, or returns null when ibs is null
    /// or no drop prefab exists. If the tutorial UI exists and its stage is 0, it first switches to
    /// the pick-up teaching step.
    /// </summary>
    public static UnityEngine.GameObject CreateDropItem(ItemBase ibs, UnityEngine.Vector3 pos, int nqlt, int ntp, int nDropID)
    {
        if (ibs == null)
            return null;

        if (UITeachingMain.instance && UITeachingData.instance.curTeachingStage == 0)
        {
            UITeachingMain.instance.setTeachingType(TeachingType.Teaching_PickGoods);
        }

        UnityEngine.GameObject prefab = AssetHolder.Instance.GetDropObject(ibs.dropPrefab);
        if (prefab != null)
        {
            UnityEngine.GameObject newObj = ObjectPool.poolHandle.CreateObject(prefab, pos, UnityEngine.Quaternion.identity, -1);
            DropItemInfo info = newObj.GetComponent<DropItemInfo>();
            if (!info)
            {
                info = newObj.AddComponent<DropItemInfo>();
            }
            info.ItemName = ibs.name;
            info.m_nDropID = nDropID;
            // With ntp 2, the drop carries item id -1 and quality 0 instead of the item's uid and
            // nqlt.
            if (ntp == 2)
            {
                info.m_ItemID = -1;
                info.m_Quality = 0;
            }
            else
            {
                info.m_ItemID = ibs.uid;
                info.m_Quality = nqlt;
            }
            return newObj;
        }
        UnityEngine.Debug.Log("CreateDropItem null " + ibs.dropPrefab);
        return null;
    }
}
