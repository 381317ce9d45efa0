/*
 * Does the same as the canGoto-1 grid, but for the NPCs in NpcDatabase.m_chooseNpc whose canGoto
 * is 2. It removes surplus children from the front and reuses children whose name matches the
 * NPC's uid. It instantiates m_template for any NPC that has no child yet. Each resulting
 * NPCTRACEBtn gets the NPC's uid, title and icon, and the attached UIGrid is then told to
 * reposition.
 */
using UnityEngine;
using System.Collections.Generic;
//
//任务对话框npc行走面板上可点击NPC的grid
//

public class NPCGRIDS2 : MonoBehaviour
{
    public GameObject m_template;

	void Start()
    {
		RefreshGrid();
	}

	public void RefreshGrid()
    {
		// Keyed by child name, so duplicate child names make Add throw.
		Dictionary<string, GameObject> childdata = new Dictionary<string, GameObject>();
		childdata.Clear();
		for (int i = 0; i < transform.childCount; i++)
        {
			childdata.Add(transform.GetChild(i).name, transform.GetChild(i).gameObject);
		}

		int datacount = 0;
		int delta = 0;
        foreach (NpcBase data in NpcDatabase.m_chooseNpc)
        {
            if (data.canGoto == 2)
            {
                datacount++;
            }
		}
		// For example, 4 children and 1 matching NPC give a delta of 3; the first three children
		// go, whatever NPC they held.
		if (childdata.Count > datacount)
        {
			delta = childdata.Count - datacount;
		}
		if (delta > 0)
        {
			for (int i = 0; i < delta; i++)
            {
				if (transform.GetChild(0) != null)
                {
					// The immediate destroy removes the child from the hierarchy now, so index 0
					// moves on to the next child.
					DestroyImmediate(transform.GetChild(0).gameObject);
				}
			}
		}

		// Re-read after trimming so that the lookups below match only the children that remain.
		childdata.Clear();
		for (int i = 0; i < transform.childCount; i++)
        {
			childdata.Add(transform.GetChild(i).name, transform.GetChild(i).gameObject);
		}

		if (m_template != null)
        {
			NPCTRACEBtn npctracebtn = null;
            foreach (NpcBase data in NpcDatabase.m_chooseNpc)
            {
                if (data.canGoto == 2)
                {
                    // Looks up the bare uid and then "NPC"+uid. New children take the bare uid
                    // above 20000 and the prefixed form otherwise, e.g. 30005 becomes "30005" and
                    // 42 becomes "NPC42".
                    if (childdata.ContainsKey(data.uid.ToString()))
                    {
                        npctracebtn = childdata[data.uid.ToString()].GetComponent<NPCTRACEBtn>();
                        npctracebtn.NPCNum = data.uid;
                        npctracebtn.label.text = data.titlename;

                        // The sprite is taken from atlas slot 16 of the IconSet by the name in
                        // npcicon and is sized to its native pixels.
                        npctracebtn.TitleSprite.atlas = GameConfig.Instance.IconSet.m_AtlasData[16];
                        npctracebtn.TitleSprite.spriteName = data.npcicon;
                        npctracebtn.TitleSprite.MakePixelPerfect();

                    }
                    else if (childdata.ContainsKey("NPC" + data.uid.ToString()))
                    {
                        npctracebtn = childdata["NPC" + data.uid.ToString()].GetComponent<NPCTRACEBtn>();
                        npctracebtn.NPCNum = data.uid;
                        npctracebtn.label.text = data.titlename;

                        npctracebtn.TitleSprite.atlas = GameConfig.Instance.IconSet.m_AtlasData[16];
                        npctracebtn.TitleSprite.spriteName = data.npcicon;
                        npctracebtn.TitleSprite.MakePixelPerfect();

                    }
                    else
                    {
                        GameObject child = NGUITools.AddChild(gameObject, m_template);
                        npctracebtn = child.GetComponent<NPCTRACEBtn>();
                        if (data.uid > 20000) child.name = data.uid.ToString();
                        else child.name = "NPC" + data.uid.ToString();
                        npctracebtn.NPCNum = data.uid;
                        npctracebtn.label.text = data.titlename;

                        npctracebtn.TitleSprite.atlas = GameConfig.Instance.IconSet.m_AtlasData[16];
                        npctracebtn.TitleSprite.spriteName = data.npcicon;
                        npctracebtn.TitleSprite.MakePixelPerfect();

                    }
                }
			}
		}
		// Flags the UIGrid to re-lay out its children so that added or removed buttons are placed.
		this.GetComponent<UIGrid>().repositionNow=true;
	}

}
