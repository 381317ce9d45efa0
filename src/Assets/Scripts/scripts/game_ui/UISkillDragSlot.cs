/*
 * Runs one skill shortcut on the hero's skill bar. Each slot registers by shortcut index, and
 * Refresh reads the talent ID stored there in the hero's shortcut table to show the skill icon, or
 * a lock when the index reaches the hero's unlocked slot count. Skills move by being picked onto
 * the shared cursor and dropped on a slot, and a drop first removes the same skill from any other
 * slot. A tooltip on a locked slot offers to buy another skill page. Accepting subscribes to
 * multiplayer events, and a successful reply adds one slot and refreshes all slots.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class UISkillDragSlot : UIItemSlot
{
    public int shortCutIndex;
    public SkillSlotInfo m_skillInfo;

    public UISprite m_lock;

    public static Dictionary<int, UISkillDragSlot> ms_dragSlots = new Dictionary<int, UISkillDragSlot>();

    void Start()
    {
        ms_dragSlots[shortCutIndex] = this;
        Refresh();
    }

    void OnEnable()
    {
        // Redraws the slot each time it is shown again, since the shortcut may have changed while
        // it was hidden.
        Refresh();
    }

    void OnDestroy()
    {
        // Removes the handler in case the slot is destroyed while an unlock request is still
        // waiting for its reply.
        MultiplayManager.Instance.onMPEvent -= HandleMultiplayManagerInstanceonMPEvent;
    }


    public void Refresh()
    {
        // Slots from SizeOfSkillSlot onward are locked. For example, with SizeOfSkillSlot 3,
        // indexes 0 to 2 are usable and 3 and above show the lock.
        if (shortCutIndex >= Hero.MyHero.SizeOfSkillSlot)
        {
            icon.enabled = false;
            m_skillInfo = null;
            if (m_lock != null)
            {
                m_lock.enabled = true;
            }
            return;
        }
        else
        {
            if (m_lock != null)
            {
                m_lock.enabled = false;
            }
        }
        int nTalentID = Hero.MyHero.heroShortCut.GetShortCutValue(true, shortCutIndex);
        // A stored value of 0 means the shortcut is empty.
        if (nTalentID == 0)
        {
            icon.enabled = false;
            m_skillInfo = null;
        }
        else
        {
            m_skillInfo = Hero.MyHero.GetSkillByID(nTalentID);
            if (m_skillInfo != null)
            {
                icon.enabled = true;
                icon.atlas = m_skillInfo.iconAtlas;
                icon.spriteName = m_skillInfo.iconName;
            }
            else
            {
                // A talent the hero does not have leaves m_skillInfo null, so pickup and the drop
                // duplicate check skip this slot.
                icon.enabled = false;
            }            
        }
    }

    public override void OnTooltip(bool show)
    {
        if (m_skillInfo != null)
        {
        }
        if (shortCutIndex >= Hero.MyHero.SizeOfSkillSlot)
        {
            int price = 0;
            // The price depends on the next page number: page 4 costs 1000, page 5 costs 2000, and
            // any other page costs 0. For example, SizeOfSkillSlot 3 gives page 4 at 1000.
            int pageID = Hero.MyHero.SizeOfSkillSlot + 1;
            if (pageID == 4) { price = 1000; }
            else if (pageID == 5) { price = 2000; }
            GameUIMessageBox.DoMessageBox(string.Format(GameConfig.GetString("PAY_UNLOCK_SKILLPAGE"), price), HandleUnlockSkill);
        }
    }


    public override bool IsCanDrop()
    {
        if (shortCutIndex >= Hero.MyHero.SizeOfSkillSlot)
        {
            return false;
        }
        // Only skill contents of the cursor can land here; items are refused.
        if (s_cursorItem.IsExist)
        {
            if (!s_cursorItem.IsItem)
            {
                return true;
            }
        }
        return false;
    }

    public override int GetSlotType()
    {
        return (int)ItemSlotType.SKILL_SHORTCUT;
    }

    protected override InvGameItem observedItem
    {
        get
        {
            return null;
        }
    }

    protected override bool DoPickup()
    {
        if (shortCutIndex >= Hero.MyHero.SizeOfSkillSlot)
        {
            return false;
        }
        // Picking up works only while a PublicZoneController instance exists.
        if (PublicZoneController.Instance == null)
        {
            return false;
        }
        if (!s_cursorItem.IsExist)
        {
            if (m_skillInfo != null && m_skillInfo.IsLearnt)
            {
                // The shortcut is emptied at once, so the skill lives only on the cursor until it
                // is dropped.
                s_cursorItem.SetSkillItem(m_skillInfo.talentItem.TalentID);
                Hero.MyHero.heroShortCut.CleanShortCut(true, shortCutIndex);
                Refresh();
                return true;
            }
            
        }
        return false;
    }

    protected override bool DoDropdown()
    {
        if (shortCutIndex >= Hero.MyHero.SizeOfSkillSlot)
        {
            return false;
        }

        if (!s_cursorItem.IsItem)
        {
            // Any slot already holding the dragged talent is emptied, so one skill occupies at
            // most one shortcut.
            foreach (KeyValuePair<int, UISkillDragSlot> kp in ms_dragSlots)
            {
                if (kp.Value.m_skillInfo != null && kp.Value.m_skillInfo.talentItem.TalentID == s_cursorItem.nValue)
                {
                    Hero.MyHero.heroShortCut.CleanShortCut(true, kp.Key);
                    kp.Value.Refresh();
                }

            }
            // The cursor's nValue holds the talent ID that was set by SetSkillItem.
            Hero.MyHero.heroShortCut.SetShortCutValue(true, shortCutIndex, s_cursorItem.nValue);
            Refresh();
            s_cursorItem.CleanItem();
            return true;
        }
        return false;
    }
    private bool HandleUnlockSkill(bool bYes)
    {
        if (bYes)
        {
            int price = 0;
            int pageID = Hero.MyHero.SizeOfSkillSlot + 1;
            if (pageID == 4) { price = 1000; }
            else if (pageID == 5) { price = 2000; }
            // If the hero lacks VIP gold, a prompt is shown and no request is sent; the method
            // returns true on every path.
            if (Hero.MyHero.VipGold < price)
            {
                GameUIMessageBox.Instance.DoNotEnoughVipGold();
                return true;
            }
            // The handler subscribes before the request is sent, so the reply cannot arrive
            // unheard.
            MultiplayManager.Instance.onMPEvent += HandleMultiplayManagerInstanceonMPEvent;
            Game.Instance.RequestAddSkillpage();
            GameUIMessageBox.ShowWaitingBox(GameConfig.GetString("UI_WAITING"));
        }
        return true;
    }
    void HandleMultiplayManagerInstanceonMPEvent(MPEventArgs args)
    {
        if (args.Type == MPETypes.UNLOCK_SKILLPAGE_OK)
        {
            MultiplayManager.Instance.onMPEvent -= HandleMultiplayManagerInstanceonMPEvent;
            GameUIMessageBox.HideWaitingBox();
            // A UID of 1 marks success; only then does the local slot count grow by one and every
            // registered slot redraw.
            if (args.UID == 1)
            {
                Hero.MyHero.SizeOfSkillSlot++;
                foreach (KeyValuePair<int, UISkillDragSlot> kp in ms_dragSlots)
                {
                    kp.Value.Refresh();
                }
                GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("PAY_UNLOCK_SKILLPAGE_OK"), null);                
            }
            else
            {
                GameUIMessageBox.DoMessageOKBox("You failed !", null);
            }
        }
    }
}
