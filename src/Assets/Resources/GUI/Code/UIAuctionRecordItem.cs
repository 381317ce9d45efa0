/*
 * Draws one row of the auction history. Refresh loads the record at nIndex from GameUIAuction and
 * fills in the deal time and a localized message chosen by deal type. When no record exists it
 * blanks the row and hides the action button. The button passes m_item to
 * GameUIAuction.TryReceiveItem, so Refresh must run before a click for m_item to be set.
 */
using UnityEngine;


public class UIAuctionRecordItem : MonoBehaviour
{
    public int nIndex;
    public UILabel m_dateTime;
    public UILabel m_content;
    public GameObject m_funcButton;

    public UIButtonEvent m_funcEvtButton;
    public AuctionRecord m_item;
    void Awake()
    {

        if (m_funcEvtButton != null)
        {
            m_funcEvtButton.onClickHandler += HandleFuncEvt;
        }
    }
    public void Refresh()
    {
        m_item = GameUIAuction.Instance.GetRecordByIndex(nIndex);
        if (m_item == null)
        {
            Clean();
            return;
        }
        m_funcButton.gameObject.SetActive(true);
        m_dateTime.text = m_item.m_dealTime;
        string numText = string.Empty;
        // The currency wording follows the deal item: gold uses AU_GOLD, otherwise AU_VIPGOLD,
        // with m_dealMoney filling the format slot.
        if (m_item.m_dealItem.isGold)
        {
            numText = string.Format(GameConfig.GetString("AU_GOLD"), m_item.m_dealMoney);
        }
        else
        {
            numText = string.Format(GameConfig.GetString("AU_VIPGOLD"), m_item.m_dealMoney);
        }
        switch ((AUCTION_PROPERTY)m_item.m_dealType)
        {
            case AUCTION_PROPERTY.DT_RETURNITEM:
                m_content.text = string.Format(GameConfig.GetString("AU_RETURNITEM"), m_item.m_dealItem.nameHtml);
                break;
            case AUCTION_PROPERTY.DT_RETURNMONEY:
                m_content.text = string.Format(GameConfig.GetString("AU_RETURNMONEY"), m_item.m_dealItem.nameHtml, numText);
                break;
            case AUCTION_PROPERTY.DT_TAKEITEM:
                m_content.text = string.Format(GameConfig.GetString("AU_TAKEITEM"), m_item.m_dealItem.nameHtml, numText);
                break;
            case AUCTION_PROPERTY.DT_TAKEMONEY:
                // This format takes the amount before the item name, the reverse of the
                // RETURNMONEY and TAKEITEM formats.
                m_content.text = string.Format(GameConfig.GetString("AU_TAKEMONEY"), numText, m_item.m_dealItem.nameHtml);
                break;
            // An unknown deal type leaves m_content with the text from the previous refresh.
            default:
                break;
        }
    }
	
	
    public void Clean()
    {
        m_dateTime.text = m_content.text = string.Empty;
        m_funcButton.gameObject.SetActive(false);
    }

    public void HandleFuncEvt()
    {
        GameUIAuction.Instance.TryReceiveItem(m_item);
    }
}
