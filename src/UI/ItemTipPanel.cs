/*
 * Shows an item tooltip that fades and scales in near the mouse. SetItem chooses the suit panel or
 * the plain panel depending on whether the item belongs to a suit, then fills its labels through
 * the static ItemContentDesctiption. It sets the fade target to 1 and calls RefreshUI, which sizes
 * the background to the panel's line count and keeps the tip on screen. Each frame, Update eases
 * mCurrent toward mTarget; setting mTarget to 0 fades the tip out, and at 0 the current panel is
 * deactivated.
 */
using UnityEngine;
using Global;
using System.Collections.Generic;

public class ItemTipPanel : MonoBehaviour 
{
	public Camera uiCamera;											// Used to calculate world position
	public bool m_MouseFollow = true;
	public float appearSpeed = 10f;
	public bool scalingTransitions = true;

	private ItemDetailPanel m_curItemPanel;
	/// <summary>
	/// Only one of these two panels is active at a time. After SetItem, m_curItemPanel points at
	/// it, and background, showHeight and ClearText all read through it, so they need SetItem to
	/// run first.
	/// </summary>
	public ItemDetailPanel m_itemPanel;
	public ItemDetailPanel m_itemPanelSuit;

	/// <summary>
	/// Objects pinned to the bottom edge, which RefreshUI moves down to the tip's height.
	/// </summary>
	public GameObject[] m_spItemAtBottom;

	private Transform mTrans;
	/// <summary>
	/// Fade goal, from 0 for hidden to 1 for shown; mCurrent trails it in Update.
	/// </summary>
	public float mTarget = 0f;
	private float mCurrent = 0f;
	private Vector3 mPos;
	private Vector3 mSize;
	private UIWidget[] mWidgets;

	private InvGameItem m_tipItem = null;
	Vector3 m_oldPos = new Vector3();
	
	/// <summary>
	/// Base height that holds up to two text lines; each further line adds m_lineHeight.
	/// </summary>
	static public float m_defaultHeight = 200;
    static public float m_lineHeight = 23f;

	static public string kBlue = "[3966a6]";
	static public string kBlue2 = "[3966a6]";
	static public string kRed = "[c81919]";
	static public string kSoulGreen = "[00ff00]";
	static public string kGrey = "[999999]";

	public UISlicedSprite background
	{
		get { return m_curItemPanel.m_background; }
	}
	
	void Awake()
	{
	}
	
	void Start ()
	{
		// Records the resting position and scale that the tween works from, and starts invisible
		// when transitions are on.
		mTrans = transform;
		mWidgets = GetComponentsInChildren<UIWidget>();
		mPos = mTrans.localPosition;
		mSize = mTrans.localScale;

		if (scalingTransitions)
		{
			SetAlpha(0f);
		}
	}
	
	void Update ()
	{
		// Fancy tween animation
		if (mCurrent != mTarget)
		{
			if (scalingTransitions)
			{
				// Easing scaled by frame time; the snap below ends it once the gap is under 0.001.
				mCurrent = Mathf.Lerp(mCurrent, mTarget, Time.deltaTime * appearSpeed);
			}
			else
			{
				mCurrent = mTarget;
			}
			
			if (Mathf.Abs(mCurrent - mTarget) < 0.001f) mCurrent = mTarget;
			// Squaring makes the fade start slowly: at mCurrent 0.5 the alpha is 0.25, the scale
			// is 1.25, and the tip is halfway from its offset start to mPos.
			SetAlpha(mCurrent * mCurrent);
			
			if (scalingTransitions)
			{
				// The start offset is a quarter of the size with y flipped, so the tip slides in
				// from the upper left.
				Vector3 offset = mSize * 0.25f;
				offset.y = -offset.y;
				Vector3 scale = Vector3.one * (1.5f - mCurrent * 0.5f);
				Vector3 pos = Vector3.Lerp(mPos - offset, mPos, mCurrent);
				pos = NGUIMath.ApplyHalfPixelOffset(pos); 
				mTrans.localPosition = pos;
				mTrans.localScale = scale;
			}
			
			if (mCurrent == 0f)
			{
				ClearText();
			}
		}
	}
	
	/// <summary>
	/// Update the tip's alpha, affecting all of its widgets.
	/// </summary>
	
	void SetAlpha (float val)
	{
		// Only the widgets found in Start are faded.
		if (mWidgets != null)
		{
			for (int i = 0, imax = mWidgets.Length; i < imax; ++i)
			{
				UIWidget w = mWidgets[i];
				Color c = w.color;
				c.a = val;
				w.color = c;
			}
		}
	}

    float showHeight
    {
		get { return GetShowHeight(m_curItemPanel.GetMaxShowLine()); }
    }

    static public float GetShowHeight(float nLine)
    {
        // Two lines fit in the default height: 6 lines give 200 + 4 * 23 = 292, while 0 to 2 lines
        // give 200.
        nLine -= 2;

        if (nLine > 0)
        {
            return m_defaultHeight + nLine * m_lineHeight;
        }
        return m_defaultHeight;
    }

	public void SetItem(InvGameItem item)
	{
		m_tipItem = item;

		m_itemPanel.gameObject.SetActive(true);
		// A nonzero suit id selects the suit panel.
		if (SuitManager.GetEquipSuit(m_tipItem.baseItem.uid) != 0)
		{
			m_curItemPanel = m_itemPanelSuit;

			m_itemPanelSuit.gameObject.SetActive(true);
			m_itemPanel.gameObject.SetActive(false);
		}
		else
		{
			m_curItemPanel = m_itemPanel;
			m_itemPanel.gameObject.SetActive(true);
			m_itemPanelSuit.gameObject.SetActive(false);
		}

		ItemContentDesctiption(item, m_curItemPanel);

		// Applies the current fade level to the newly shown panel before the tween moves toward
		// the new target.
		SetAlpha(mCurrent);

		mTarget = 1f;

		RefreshUI();
	}

    public static void ItemContentDesctiption(InvGameItem item, ItemDetailPanel panel)
	{
		string sInfo = string.Empty;
        string sKey = string.Empty;

		ItemBase bi = item.baseItem;

        panel.m_icon.enabled = true;
        panel.m_icon.atlas = bi.iconAtlas;
        panel.m_icon.spriteName = bi.iconName;
        panel.m_icon.MakePixelPerfect();

        if (panel.m_titleName != null)
            panel.m_titleName.text = item.nameHtml;

		if (panel.m_iconQuality != null)
            panel.m_iconQuality.color = item.ItemColor;

        if (panel.m_NeedGuildLevel)
        {
            string sColor;
            // The requirement gets the normal colour tag when the guild grade meets it, and the
            // warning tag otherwise.
            if (item.ItemGuildLevel <= GuildlMsgHandler.Instance.GuildInfo.Grade)
            {
                sColor = "[ffffff]";
            }
            else
            {
                sColor = "[ff0000]";
            }

            panel.m_NeedGuildLevel.text = sColor + GameConfig.GetString("GUILDSHOP_GUILDLEVEL") + item.ItemGuildLevel;
        }

        if (panel.m_NeedPrestigeLevel)
        {
            string sColor;
            // The reputation requirement is met when it is at most the guild prestige plus one;
            // for example, prestige 2 allows level 3.
            if (item.ItemReputationLevel <= GuildlMsgHandler.Instance.GuildInfo.Prestige + 1)
            {
                sColor = "[ffffff]";
            }
            else
            {
                sColor = "[ff0000]";
            }

            panel.m_NeedPrestigeLevel.text = sColor + GameConfig.GetString("GUILDSHOP_REPUTATIONLEVEL") + item.ItemReputationLevel;
        }

        if (item.Atkvalue > 0 || item.DefValue > 0)
		{                            
			if (item.Atkvalue > 0)
			{
				panel.m_lblBaseType.text = "[ffffff]" + GameConfig.GetString("TIP_ATK_LABEL");
				panel.m_lblBaseValue.text = "[ffdc00]" + item.Atkvalue.ToString();
			}
			if (item.DefValue > 0)
			{
				panel.m_lblBaseType.text = "[ffffff]" + GameConfig.GetString("TIP_DEF_LABEL");
				panel.m_lblBaseValue.text = "[ffdc00]" + item.DefValue.ToString();
			}
		}
		else
		{
			panel.m_lblBaseType.text = string.Empty;
			panel.m_lblBaseValue.text = string.Empty;
		}

		EItemType eType = (EItemType)bi.type;
        panel.m_lblType.text = GameConfig.GetString(eType.ToString());

        panel.m_lblRoleType.enabled = false;

        // A stock of 999999 hides the stock line, and a stock of 0 uses a different colour tag.
        if (item.ShopStock != 999999)
        {
			string strColor    = "[ffffff]";
            if (item.ShopStock == 0)
            {
                strColor = "[ff0000]";
            }
            
            sInfo = sInfo + strColor + GameConfig.GetString("SHOP_STOCK") + item.ShopStock.ToString() + "\n";
        }  

        // Types above 99 show only the item description. Lower types get the class limit,
        // properties, level limit, suit section and description.
        if ((int)eType > 99)
        {
            sInfo = sInfo + "[96501e]" + item.GetDescription() + "\n";
        }
        else
        {
            // A limitrole of 15 hides the class line; a class the hero does not meet gets the kRed
            // tag.
            if (item.baseItem.limitrole != 15)
            {
                panel.m_lblRoleType.enabled = true;
                if (Hero.MyHero.TestRoleLimit(item.baseItem.limitrole))
                {
                    panel.m_lblRoleType.text = GameConfig.GetRoleClassName(item.baseItem.limitrole);
                }
                else
                {
                    panel.m_lblRoleType.text = kRed + GameConfig.GetRoleClassName(item.baseItem.limitrole);
                }
            }

            foreach (KeyValuePair<int,int> v in item.EquipProperty)
            {
                EQUIP_PROPERTY ePro = (EQUIP_PROPERTY)v.Key;

                sKey = GameConfig.GetString(ePro.ToString());

				// Property strings with a {0} placeholder get the value, or ??? when the value is
				// -1; other strings are shown as they are.
				if (sKey.Contains("{0}"))
				{
					if (v.Value == -1)
					{
						sInfo = sInfo + kBlue + string.Format(sKey, "???") + "\n";
					}
					else
					{
						sInfo = sInfo + kBlue + string.Format(sKey, Hero.WaterRuleShowDigital(v.Value)) + "\n";
					}
				}
				else
				{
					sInfo = sInfo + kBlue + sKey + "\n";
				}
            }

			sInfo = sInfo + "[ffffff]" + GameConfig.GetString("TIP_LIMITLEVEL") + "[ffdc00]" + item.baseItem.limitlevel.ToString() + "\n";

			int nSuit = SuitManager.GetEquipSuit(item.baseItem.uid);
			if (nSuit != 0)
			{
				int nCount = Hero.MyHero.GetSuitEquipedCount(nSuit);

                string sSuitInfo = string.Empty;

                Dictionary<int, int> suits = null;

                sSuitInfo = sSuitInfo + string.Format(GameConfig.GetString("TIPITEMSUIT"), SuitManager.GetSuitName(nSuit)) + "\n";

				// As read here, entries 2 to 7 hold member item ids up to the first 0, and entries
				// 8 to 19 hold up to four triples of property, value and pieces needed.
				suits = SuitManager.m_SuitData[nSuit];
				for (int j = 2; j <= 7; ++j)
				{
					int nId = suits[j];
					if (nId == 0) break;

					ItemBase b = GameConfig.Instance.ItemDatabase.FindItemByID(nId);
					if (b != null)
					{
                        if (Hero.MyHero.HasEquippedByType(nId))
                        {
                            sSuitInfo = sSuitInfo + "[0ac80a] " + b.name + "\n";
                        }
                        else
                        {
                            sSuitInfo = sSuitInfo + "[949494] " + b.name + "\n";
                        }
					}
				}

				int nLastBack = 0;

				// j takes the values 8, 11, 14 and 17; for j = 8 the property is suits[8], its
				// value is suits[9] and the pieces needed is suits[10].
				for (int j = 8; j < 20; j = j + 3)
				{
					if (suits[j] == 0) break;

					int n = suits[j + 2];

					bool bValid = nCount >= n;

					// The pieces-needed header is printed only when it differs from the previous
					// triple, so bonuses with the same count are grouped; a bonus counts as active
					// once nCount reaches it.
					if (nLastBack != n)
					{
						if (bValid)
						{
							sSuitInfo = sSuitInfo + kRed + string.Format(GameConfig.GetString("TIPITEMSUITCOUNT"), n) + "\n";
						}
						else
						{
							sSuitInfo = sSuitInfo + "[949494]" + string.Format(GameConfig.GetString("TIPITEMSUITCOUNT"), n) + "\n";
						}
					}

					nLastBack = n;

					EQUIP_PROPERTY ePro = (EQUIP_PROPERTY)suits[j];

					sKey = GameConfig.GetString(ePro.ToString());

					sKey = string.Format(sKey, Hero.WaterRuleShowDigital(suits[j + 1]));

                    if (bValid)
                    {
                        sSuitInfo = sSuitInfo + kBlue + " " + sKey + "\n";
                    }
                    else
                    {
                        sSuitInfo = sSuitInfo + "[949494] " + sKey + "\n";
                    }
				}

                // Suit text goes to its own label when the panel has one; otherwise it is appended
                // to the content.
                if (panel.m_lblSuitContent != null)
                {
                    panel.m_lblSuitContent.text = sSuitInfo;
                }
                else
                {
                    sInfo += sSuitInfo;
                }
			}

            sInfo = sInfo + "\n[96501e]" + bi.description + "\n";
        }

		panel.m_lblContent.text = sInfo;
	}
	
	public void ClearText()
	{
        m_curItemPanel.gameObject.SetActive(false);
    }

	public void RefreshUI(bool bNeedReposition = true)
    {
        // With mouse follow, the tip is placed at the cursor and that spot is remembered;
        // otherwise the remembered spot is reused.
        if (m_MouseFollow && bNeedReposition)
        {
            mPos = m_oldPos = Input.mousePosition;
        }
        else
        {
            mPos = m_oldPos;
        }

		if (background != null) 
		{
			//计算Item高度
			Transform t = background.transform;
			mSize = t.localScale;
			mSize.y = showHeight;
			background.transform.localScale = mSize;
		}
		
		if (m_spItemAtBottom != null)
		{
			foreach (GameObject g in m_spItemAtBottom)
			{
				Vector3 v = g.transform.localPosition;
				v.y = (int)showHeight * -1;
				g.transform.localPosition = v;
			}
		}

		//重新设置显示区域
	
		if (uiCamera != null)
		{

			// Converts pixels to a viewport range of 0 to 1, then keeps the right and bottom edges
			// on screen, since the tip extends right and down from mPos.
			mPos.x = Mathf.Clamp01(mPos.x / Screen.width);
			mPos.y = Mathf.Clamp01(mPos.y / Screen.height);

			// Orthographic collider with a specific size (calculated by pixels)
			float activeHeight = uiCamera.orthographicSize / mTrans.parent.lossyScale.y;

			// Pixels per UI unit: a screen height of 720 with activeHeight 360 gives a ratio of 1,
			// so a 300-wide tip on a 1280 screen caps x at 1 - 300/1280, about 0.77.
			float ratio = (Screen.height * 0.5f / activeHeight);
			Vector2 bounds = new Vector2(ratio * mSize.x / Screen.width,
										 ratio * mSize.y / Screen.height);

			mPos.x = Mathf.Min(mPos.x, 1f - bounds.x);
			mPos.y = Mathf.Max(mPos.y, bounds.y);

			mPos.z = -1f;
			mTrans.position = uiCamera.ViewportToWorldPoint(mPos);
			// Reads the result back as a local position, which the tween uses as its resting
			// point.
			mPos = mTrans.localPosition;
		}
		else
		{
			// Sanity check
			if ((mPos.x + mSize.x) > Screen.width) mPos.x = Screen.width - mSize.x;
			if ((mPos.y - mSize.y) < 0f) mPos.y = mSize.y;
	
			// The pixel fallback clamps the same edges, then shifts to an origin at the screen
			// centre.
			mPos.x -= Screen.width * 0.5f;
			mPos.y -= Screen.height * 0.5f;
		}

        if (m_MouseFollow)
        {
            // Without mouse follow, mPos keeps the computed position but the transform is not
            // moved here.
            mTrans.localPosition = NGUIMath.ApplyHalfPixelOffset(mPos); 
        }
    }
}
