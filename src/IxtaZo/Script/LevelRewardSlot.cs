/*
 * Shows one reward entry of the level reward window by its index. On start it draws the story
 * reward from GameUILevelReward.GetItemByIndex. When there is none, it falls back to RefreshGift,
 * which looks up the same index through findItemBaseById and the item database and shows the
 * item's name and count. Clicking opens the detail panel only for story rewards.
 */
using UnityEngine;
using Global;

public class LevelRewardSlot : MonoBehaviour {
	
    public int nIndex;
    public UILabel m_lblItemTitle;
    public UISprite m_imgIcon;
    public UISprite m_imgQuality;

    Hero.StoryRewardBase m_item;

    public int itemId;

    // Use this for initialization
    void Start()
    {
        Clean();
        Refresh();        
        if (m_item == null)
        {
            RefreshGift();
        }
    }

    public void Clean()
    {
        m_lblItemTitle.text = string.Empty;
        m_imgIcon.enabled = false;
        m_imgQuality.enabled = false;
    }
    public void Refresh ()
    {
        m_item = GameUILevelReward.Instance.GetItemByIndex(nIndex);
        
        if (m_item != null)
        {
            ItemBase bi = m_item.ShowItem.baseItem;
            // Without an atlas the icon stays hidden, but the quality frame and title are still
            // shown.
            if (bi == null || bi.iconAtlas == null)
            {
                m_imgIcon.enabled = false;
            }
            else
            {
                 m_imgIcon.atlas = bi.iconAtlas;
                 m_imgIcon.spriteName = bi.iconName;
                 m_imgIcon.enabled = true;

                 m_imgIcon.MakePixelPerfect();
            }

            m_imgQuality.color = m_item.ShowItem.ItemColor;
            m_imgQuality.enabled = true;

            if (bi != null)
            {
                Color cColor = Tools.GetColorByQuality(bi.quality);
                // A fully transparent quality colour is made opaque so the title never disappears.
                if (cColor.a == 0) { cColor.a = 1; }
                m_lblItemTitle.color = cColor;
            }
            
            m_lblItemTitle.text = m_item.ShowTitle;
        }
        else
        {
            Clean();
        }
    }

    void OnClick()
    {
        // Slots filled by RefreshGift leave m_item null, so they ignore clicks.
        if (m_item != null)
        {
            GameUILevelReward.Instance.Show_FormDetailInfo();
            GameUILevelReward.Instance.boUIEquipProperty.ShowItemDetails(m_item.ShowItem, true);
        }
    }

    public void RefreshGift()
    {
        Clean();

        ItemBase bi = GameConfig.Instance.ItemDatabase.FindItemByID(GameUILevelReward.Instance.findItemBaseById(nIndex).id);
        if (bi != null)
        {
            if (bi.iconAtlas == null)
            {
                m_imgIcon.enabled = false;
            }
            else
            {
                m_imgIcon.atlas = bi.iconAtlas;
                m_imgIcon.spriteName = bi.iconName;
                m_imgIcon.enabled = true;

                m_imgIcon.MakePixelPerfect();
            }

            Color cColor = Tools.GetColorByQuality(bi.quality);
            if (cColor.a == 0) { cColor.a = 1; }
            m_lblItemTitle.color = cColor;

            // The title is the item name, then " x ", then the count; a count of 3 gives the name
            // followed by " x 3".
            m_lblItemTitle.text = bi.name + " x " + GameUILevelReward.Instance.findItemBaseById(nIndex).num;
        }
        else
        {
            Clean();
        }
    }
}
