/*
 * Mirrors the scroll bar's value into a filled sprite's fill amount. FixedUpdate retries until
 * both components are found, then subscribes once, and m_bound stops any further subscriptions.
 */
using UnityEngine;
using Games.GlobleDefine;

[AddComponentMenu("Game GUI/UIScrollToSprite")]
public class UIScrollToSprite : MonoBehaviour
{
    private UIScrollBar m_scrollbar;
    public UIFilledSprite m_barInside;    
    private bool m_bound;
	
	private void FixedUpdate() 
	{
        if (m_bound) return;
        m_scrollbar = this.GetComponent(typeof(UIScrollBar)) as UIScrollBar;
        if (m_scrollbar != null && m_barInside != null)
        {
            m_scrollbar.onChange += sb =>
                                         {
                                             m_barInside.fillAmount = sb.scrollValue;
                                         };
            m_bound = true;
        }
    }
}
