/*
 * A button for the enhance panel that, when clicked, runs the UIEnhancePanel action chosen by
 * BtnType. For the identify type it fills IdentifyStoneTip and then shows it. SetDisable tints the
 * background and label with disableColor and later restores the colors captured in Awake. While
 * the button is disabled, clicks are ignored, except for the addtoicon type.
 */
using UnityEngine;
using Msg = com.ralvimex.proto.AllMessage;
public class Btn_EnhanceTip : MonoBehaviour 
{
	public UISprite m_background;
	public UISprite m_lines;
	public UILabel m_lblText;
	public Color disableColor = new Color(0f, 0f, 0.17f, 1f);
	
	private bool m_bDisable = false;
	/// <summary>
	/// Captured in Awake so that SetDisable(false) can put back the look the button had before it
	/// was disabled.
	/// </summary>
	private Color m_oldColor;
	private Color m_oldTextColor;
	
	public enum Btn_EnhanceTip_type
	{
		
		enhance,		//强化
		addpercent,	//更高成功率
		addtoicon,	// 添加强化物品
		identify,		//分析该卷轴
		wash,		//洗练
		buymaterial,	// 购买材料
		closepercentTip,// close the percent tip
		addtoiconIdentify, // add item to Identify 
		addtoiconGodbless, // add item to Godbless the enhance percent
		godbless, // do the goodbless to the enhance item
		godblesssuccessclose, // close the godbless show 
	};
	public Btn_EnhanceTip_type BtnType = new Btn_EnhanceTip_type();
	
	void Awake () 
	{
		if ( m_background ) 
			m_oldColor = m_background.color;
		if ( m_lblText ) 
			m_oldTextColor = m_lblText.color;
		m_bDisable = false;
	}
	
	void OnClick()
	{
		// An addtoicon button still reacts while disabled, so items can always be added to the
		// icon.
		if(BtnType != Btn_EnhanceTip_type.addtoicon && m_bDisable)
			return;
		
		Btn_Status(BtnType);
	}
	
	public void SetDisable(bool bValue)
	{
		if ( m_background )
		{
			// Only the background and label are tinted; m_lines keeps its color.
			m_background.color = bValue ? disableColor : m_oldColor;
		}
		
		if ( m_lblText )
		{
			m_lblText.color = bValue ? disableColor : m_oldTextColor;
		}
		
		m_bDisable = bValue;
	}
	
	
	/// <summary>
	/// Public, so code can call it directly with any type, skipping the disable check in OnClick.
	/// </summary>
	public void Btn_Status(Btn_EnhanceTip_type type)
	{
		switch(type)
		{
		
			case Btn_EnhanceTip_type.enhance:
			UIEnhancePanel.Instance.ButtonEnhance();
			break;
			
			case Btn_EnhanceTip_type.addpercent:
			UIEnhancePanel.Instance.ButtonAddPercent();
			break;
		 
			case Btn_EnhanceTip_type.addtoicon:
			UIEnhancePanel.Instance.ButtonAddToIcon();
			break;
			
			// add item to Godbless 
			case Btn_EnhanceTip_type.addtoiconGodbless:
			UIEnhancePanel.Instance.ButtonAddToIconGodbless();
			break;
			
			case Btn_EnhanceTip_type.addtoiconIdentify:
			UIEnhancePanel.Instance.ButtonAddToIconIdentify();
			break;
			
			// godbless the upup percent;
			case Btn_EnhanceTip_type.godbless:
			UIEnhancePanel.Instance.ButtonGodbless();
			break;
			
			case Btn_EnhanceTip_type.godblesssuccessclose:
			UIEnhancePanel.Instance.ButtonGodblessSuccessClose();
			break;
			
			case Btn_EnhanceTip_type.identify:
			// The tip's data is filled before its GameObject is activated.
			IdentifyStoneTip.Instace.setData();
			UIEnhancePanel.Instance.IdentifyStoneTip.SetActive(true);
			break;
			
			case Btn_EnhanceTip_type.buymaterial:
			UIEnhancePanel.Instance.ButtonBuyMaterial();
			break;
			
			case Btn_EnhanceTip_type.closepercentTip:
			UIEnhancePanel.Instance.ButtonClosePercentTip();
			break;
		}
	}
}
