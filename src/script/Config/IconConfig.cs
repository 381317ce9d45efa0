/*
 * Maps sprite names to the atlas that holds them. strIcons lists the atlas names, and m_AtlasData
 * has one slot per name at the same index. SaveUIAtlas fills a slot and records that slot's index
 * for every sprite in the atlas. FindAtlasBySpriteName can then resolve a sprite with one
 * dictionary lookup.
 */
using System.Collections.Generic;
using CSVHelper;

public class IconSet
{
    public string[] strIcons = {"Item_Atlas",   
                                "ItemIcon_Atlas",
								"Skill_01_Atlas",
							    "Skill_02_Atlas",
								"Skill_03_Atlas", 
								"Skill_04_Atlas",
                                "Skillc_01_Atlas",
                                "Skillc_02_Atlas",
                                "Skillc_03_Atlas",
                                "Skillc_04_Atlas",
                                "talent1_Atlas",
							    "talent2_Atlas",
								"talent3_Atlas", 
								"talent4_Atlas",
							    "NpcIcon_Atlas",
                                "MapIcon_Atlas",
								"TrackIcon_Atlas",
                                "Fashion_Atlas",
                                "Wing_Atlas",
								"FaceIcon_Atlas",
                                "BuffIcon_Atlas",
                                "BuffIcon_s_Atlas",
                                "IconStatus_Atlas",
                                "KiteIcon_Atlas",
                                "TeachingIcon_Atlas" };

    public UIAtlas[] m_AtlasData;

    private Dictionary<string, int> m_dicIcon;
    public IconSet()
    {
        m_AtlasData = new UIAtlas[strIcons.Length];
        m_dicIcon = new Dictionary<string, int>();
    }

    public void SaveUIAtlas(int nIndex,UIAtlas UIvalue)
    {
        // nIndex must lie within the length of strIcons, or the array store throws.
        m_AtlasData[nIndex] = UIvalue;

        foreach (string strName in UIvalue.GetListOfSprites())
        {
            // A sprite name already seen in another atlas is remapped to this one, so the last
            // saved atlas wins.
            m_dicIcon[(string)strName.Clone()] = nIndex;
        }
    }

    public UIAtlas FindAtlasBySpriteName(string name)
    {
        int nIndex = 0;

        // Returns null for a sprite name never registered.
        if (m_dicIcon.TryGetValue(name, out nIndex))
        {
            return m_AtlasData[nIndex];
        }

        return null;
    }
}
