using UnityEngine;
using System.Collections.Generic;

// A stage of the story level selector's list: shows the story of its index and, clicked, its details.
public class UILevelItemSlot : MonoBehaviour
{
    public int nIndex;
    public UILabel m_lblTitle;

    public StoryModeBase m_story;

    public static Dictionary<int, UILevelItemSlot> ms_slots = new Dictionary<int, UILevelItemSlot>();

    void Awake()
    {
        ms_slots[nIndex] = this;
    }

    void OnDestroy()
    {
        ms_slots.Remove(nIndex);
    }

    public void Refresh()
    {
        m_story = GameUILevelSelector.Instance.GetStoryByIndex(nIndex);
        if (m_story == null)
        {
            m_lblTitle.text = string.Empty;
        }
        else
        {
            m_lblTitle.text = m_story.storyTitle;
        }
    }

    public void OnClick()
    {
        if (m_story == null)
        {
            return;
        }
        GameUILevelSelector.Instance.ShowLevelDetail(m_story);
    }
}
