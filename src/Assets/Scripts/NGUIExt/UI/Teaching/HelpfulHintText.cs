/*
 * Fills a hint bubble with text and with a face sprite picked by level. Each part is set only if
 * its widget is assigned.
 */
using UnityEngine;

public class HelpfulHintText : MonoBehaviour
{
    #region Properties
    public UILabel mUILabel;

    public UISprite m_KiteFace;
    #endregion

    public void SetValue(string txt, int kite_lv)
    {
        if (mUILabel != null)
        {
            mUILabel.text = txt;
        }

        if (m_KiteFace != null)
        {

            m_KiteFace.atlas = GameConfig.Instance.IconSet.m_AtlasData[24];
            // Level 3 gives the sprite KiteIcon3, and MakePixelPerfect then sizes the widget to
            // that sprite.
            m_KiteFace.spriteName = "KiteIcon" + kite_lv;
            m_KiteFace.MakePixelPerfect();
        }
    }




}
