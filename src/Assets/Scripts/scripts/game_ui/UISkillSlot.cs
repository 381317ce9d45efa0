/*
 * Runs an item shortcut button. The shortcut table holds a base item uid at this index, and
 * observedItem finds a matching item in the hero's backpack, clearing the shortcut when none
 * matches. Update reads it every frame and rebuilds the icon, background and collider when the
 * item changes. It also refreshes the cooldown text every fifth frame and shows the stack count,
 * capped at 99. A click uses the item.
 */
using UnityEngine;

public class UISkillSlot : MonoBehaviour {
    public UISprite icon;
    public UIWidget background;

    public int shortCutIndex;

    public UILabel txtCDMS;
    public UILabel label;
    private BoxCollider mBox;
    /// <summary>
    /// Frame counter used only to throttle cooldown updates.
    /// </summary>
    int nFrame = 0;
    void Start()
    {
        mBox = GetComponent(typeof(BoxCollider)) as BoxCollider;
        Update();
    }


    private int m_itemTypeID;
    protected InvGameItem observedItem
    {
        get
        {
            // Each read of this property has side effects: it rewrites m_itemTypeID, which Update
            // later uses for the stack count, and it can clear the shortcut.
            m_itemTypeID = Hero.MyHero.heroShortCut.GetShortCutValue(false, shortCutIndex);
            if (m_itemTypeID == 0)
            {
                return null;
            }
            // The first backpack index holding an item with that uid is returned.
            for (int i = 0, imax = Hero.MyHero.HeroBackpack.MaxCountOfBackpack; i < imax; i++)
            {                
                InvGameItem item = Hero.MyHero.HeroBackpack.GetItemByIndex(i);
                if (item != null && item.baseItem.uid == m_itemTypeID)
                {
                    return item;
                }
            }

            // No item in the backpack matches, so the shortcut is cleared and later reads return
            // null straight away.
            Hero.MyHero.heroShortCut.CleanShortCut(false, shortCutIndex);
            m_itemTypeID = 0;
            return null;

        }
    }

    void OnEnable()
    {
        bool enabled = observedItem != null;
                
        txtCDMS.enabled = enabled;
        
        icon.enabled = enabled;
            
        background.enabled = enabled;
        Update();
    }

    void OnDisable()
    {
        if (txtCDMS != null)
            txtCDMS.enabled = false;

        if (icon != null)
            icon.enabled = false;

        if (background != null)
            background.enabled = false;
    }


    InvGameItem mItem = null;

    void Update()
    {
        InvGameItem item = observedItem;

        // A reference comparison, so the visuals are rebuilt only when a different item object
        // appears.
        if (mItem != item)
        {
            mItem = item;
            ItemBase baseItem = item != null ? item.baseItem : null;
            if (icon != null)
            {
                if (baseItem == null || baseItem.iconAtlas == null)
                {
                    icon.enabled = false;
                }
                else
                {
                    icon.atlas = baseItem.iconAtlas;
                    icon.spriteName = baseItem.iconName;
                    icon.enabled = true;
                    icon.MakePixelPerfect();
                }
            }
            if (background != null)
                background.enabled = baseItem != null;

            // The collider is off while the slot is empty, so an empty slot cannot be clicked.
            if (mBox != null)
                mBox.enabled = (baseItem != null);

            if (label != null)
            {
                label.enabled = false;
            }
            FlashCDEffect();
        }
        if (mItem != null)
        {
            // Post-increment runs the cooldown on frames 0, 5, 10 and so on while an item is
            // present.
            if ((nFrame++) % 5 == 0)
            {
                FlashCDEffect();
            }
        }
        if (mItem != null && mItem.IsStackable() && label != null)
        {
            int n = Hero.MyHero.HeroBackpack.GetItemAmount(m_itemTypeID);
            if (n > 1)
            {
                // The amount counts every backpack item with this uid. For example, 150 is shown
                // as 99.
                n = Mathf.Min(n, 99);
                label.text = n.ToString();
                label.enabled = true;
            }
            else
            {
                label.enabled = false;
            }
        }

    }


    public void FlashCDEffect()
    {
        if (mItem == null)
        {
            txtCDMS.enabled = false;
            return;
        }
        int nCDMS = ActionManager.Instance.GetCDLeftMSByActID(mItem.baseItem.actionID);
        if (nCDMS == 0)
        {
            txtCDMS.text = string.Empty;
            txtCDMS.enabled = false;
            return;
        }
        // Integer division formats the time. For example, 2500 ms shows "2s" and 450 ms shows
        // "0.4s".
        if (nCDMS >= 1000)
        {
            txtCDMS.text = string.Format("{0}s", nCDMS / 1000);
        }
        else
        {
            txtCDMS.text = string.Format("0.{0}s", nCDMS / 100);
        }
        txtCDMS.enabled = true;
    }
    private void OnClick()
    {
        if (observedItem != null)
        {
            Hero.MyHero.UseItem(observedItem);
            if (UITeachingMain.instance)
            {
                UITeachingMain.instance.setTeachingType(TeachingType.Teaching_All);
            }  
        }        
    }
    public void ATETClick()
    {
        // Does the same thing as OnClick, but is public so other code can trigger it.
        if (observedItem != null)
        {
            Hero.MyHero.UseItem(observedItem);
            if (UITeachingMain.instance)
            {
                UITeachingMain.instance.setTeachingType(TeachingType.Teaching_All);
            }  
        }
    }
}
