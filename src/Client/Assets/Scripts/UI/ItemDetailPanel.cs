/*
 * Holds the inspector-assigned NGUI labels and sprites of an item detail panel. GetMaxShowLine
 * reports the taller of the description and set labels, and Clear hides the icon and blanks every
 * text label that exists.
 */
using UnityEngine;

public class ItemDetailPanel : MonoBehaviour
{
    public UILabel m_lblType = null;			//物品大类型
    public UILabel m_lblBaseType = null;	//-基础类型
    public UILabel m_lblBaseValue = null;	//-最小到最大

    public UISprite m_icon = null;							//物品图标
    public UILabel m_lblContent = null;	//物品描述
    public UILabel m_lblSuitContent = null;			//套装信息
    public UILabel m_titleName;
    public UISlicedSprite m_background;
    public UILabel m_lblRoleType;       //职业限制
    public UISprite m_iconQuality;

    public UILabel m_NeedGuildLevel;    //改道具所需的公会等级
    public UILabel m_NeedPrestigeLevel; //改道具所需的声望等级

    public int GetMaxShowLine()
    {
        float suitLabelLine;
        float contentLable;
        suitLabelLine = 0;

        if (m_lblSuitContent != null)
        {
            // The set label's height is reduced by 5 before comparing: heights 12 and 8 give
            // max(7, 8), which truncates to 8.
            suitLabelLine = m_lblSuitContent.relativeSize.y - 5;
        }

        // Unlike the set label, the content label is not null-checked, so it must be assigned.
        contentLable = m_lblContent.relativeSize.y;

        float temp = Mathf.Max(suitLabelLine, contentLable);


        return (int)temp;
    }

    public void Clear()
    {
        // The icon is not checked; each label below is tested with Unity's bool conversion, which
        // also treats destroyed objects as missing.
        m_icon.enabled = false;
        if (m_lblContent)
        {
            m_lblContent.text = string.Empty;
        }
        if (m_lblSuitContent)
        {
            m_lblSuitContent.text = string.Empty;
        }
        if (m_titleName)
        {
            m_titleName.text = string.Empty;
        }
        if (m_lblType)
        {
            m_lblType.text = string.Empty;
        }
        if (m_lblBaseType)
        {
            m_lblBaseType.text = string.Empty;
        }
        if (m_lblBaseValue)
        {
            m_lblBaseValue.text = string.Empty;
        }
        if (m_lblRoleType)
        {
            m_lblRoleType.text = string.Empty;
        }
        if (m_NeedGuildLevel)
        {
            m_NeedGuildLevel.text = string.Empty;
        }
        if (m_NeedPrestigeLevel)
        {
            m_NeedPrestigeLevel.text = string.Empty;
        }

    }
}
