/*
 * Manages the hero's backpack as a slot grid over the item list kept in
 * Hero.MyHero.myRoleData.BackpackItems. positionInfos maps each slot index to an item UID, with 0
 * meaning empty, and only the first MaxCountOfBackpack slots are in use. Lookups, insertion,
 * removal and sorting keep the list and the slot array in step: adds append to the list and write
 * the UID into a slot, removals delete from the list and clear the matching slot. A separate
 * temporary item list is kept apart from both, and the static sort helpers also order the
 * warehouse.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class HeroBackpack
{
    //背包间

    public const int BAGMAXCOUNT = 5;
    //背包容量
    public const int BAGCAPACITY = 16;     

    /// <summary>
    /// Size of the slot array; only MaxCountOfBackpack of these slots are addressable.
    /// </summary>
    public const int ITEMMAXCOUNT = 80;

    public const int BAG_UNLOCK_SIZE = 4;
    public const int BAG_PAGE_SIZE = 4;

    /// <summary>
    /// Slot index to item UID; 0 marks an empty slot.
    /// </summary>
    public int[] positionInfos = null;

    private List<InvGameItem> m_TempItems = new List<InvGameItem>();

    public int SizeOfBackpack = BAG_UNLOCK_SIZE;

    public HeroBackpack ()
    {
        Init();
    }

    /// <summary>
    /// With the defaults, 4 * 4 = 16 usable slots.
    /// </summary>
    public int MaxCountOfBackpack { get { return SizeOfBackpack * BAG_PAGE_SIZE; } }

    public void Init()
    {
        positionInfos = new int[ITEMMAXCOUNT];

        for (int i = 0; i < ITEMMAXCOUNT; i++)
        {
            positionInfos[i] = 0;
        }

        m_TempItems.Clear();
    }

    public InvGameItem GetItemByIndex(int index)
    {
        if (index < MaxCountOfBackpack)
        {
            int nItemUID = positionInfos[index];
            // Resolves the UID through the hero; an empty slot passes 0.
            return Hero.MyHero.GetBackpackItemByUID(nItemUID);
        }

        return null;
    }

    //通过基础ID获取一个道具
    public InvGameItem GetItemByBaseUID(int nItemUID, int bindFlag = (int)eBindLimitType.eBLT_Bind)
    {
        int nCount = Hero.MyHero.myRoleData.BackpackItems.Count;

        for (int i = 0; i < nCount; i++)
        {
            InvGameItem tmp = Hero.MyHero.myRoleData.BackpackItems[i];
            // Needs both the base item id and the bind flag to match; returns the first such
            // stack.
            if (tmp.baseItem.uid == nItemUID && tmp.BindFlag == bindFlag)
                return tmp;
        }
        return null;
    }

    public InvGameItem GetItemByUID(int nItemUID)
    {
        int nCount = Hero.MyHero.myRoleData.BackpackItems.Count;

        for (int i = 0; i < nCount; i++)
        {
            InvGameItem tmp = Hero.MyHero.myRoleData.BackpackItems[i];
            if (tmp.ItemUID == nItemUID)
                return tmp;
        }
        return null;
    }

    public int GetStoneItemByUID(int nItemUID)
    {
        int nCount = Hero.MyHero.myRoleData.BackpackItems.Count;

        for (int i = 0; i < nCount; i++)
        {
            InvGameItem tmp = Hero.MyHero.myRoleData.BackpackItems[i];
            // Returns the UID of the first stack with this base id, or 0 if there is none.
            if (tmp.baseItem.uid == nItemUID)
                return tmp.ItemUID;
        }
        return 0;
    }

    public InvGameItem GetItemFromBag(int indexOfBag, int index)
    {
        if (index < MaxCountOfBackpack)
        {
            // Bag pages are BAGCAPACITY apart: bag 1, index 2 gives slot 18.
            return GetItemByIndex(indexOfBag * BAGCAPACITY + index);
        }

        return null;
    }

    public static int ItemSort(InvGameItem a, InvGameItem b)
    {
        // ItemSort returns b minus a, so larger sort values come first; ties fall back to the
        // larger base id, then the larger stack.
        int avalue = HeroBackpack.GetItemSortValue(a);
        int bvalue = HeroBackpack.GetItemSortValue(b);

        if (avalue == bvalue)
        {
            if (a.baseItem.uid == b.baseItem.uid)
            {
                return  b.CountOfStack - a.CountOfStack;
            }

            return b.baseItem.uid - a.baseItem.uid;
        }

        return bvalue - avalue;
    }
    //-------------------------------------------------------------------------
    public static int GetItemSortValue(InvGameItem item)
    {
        int nPriSortValue = 0;

        // Lower sort class and type numbers give larger values; example sort 2, type 3, level 5
        // gives 1000000000 - 20000000 - 300000 + 500 = 979700500.
        nPriSortValue += 1000000000 - item.GetItemSort() * 10000000 - item.GetItemType() * 100000;

        if (item.GetItemSort() != (int)eItemSort.ePosStrength)
        {
            // Level only orders items within the same sort and type, and is left out for
            // ePosStrength items.
            nPriSortValue += item.ItemLevel * 100;
        }
        return nPriSortValue;
    }
    //-------------------------------------------------------------------------
    public void SortItems()
    {
        for (int i = 0; i < ITEMMAXCOUNT; i++)
        {
            positionInfos[i] = 0;
        }

        int nCount = Hero.MyHero.myRoleData.BackpackItems.Count;
        // Sorting reorders the shared list in place; slots are then refilled from its front.
        Hero.MyHero.myRoleData.BackpackItems.Sort(ItemSort);

        // Items beyond the usable slot count stay in the list but get no slot.
        for (int i = 0; i < MaxCountOfBackpack && i < nCount; i++)
        {
            positionInfos[i] = Hero.MyHero.myRoleData.BackpackItems[i].ItemUID;

            Hero.MyHero.myRoleData.BackpackItems[i].IsUpdated = true;
        }
    }

    public bool IsLock(int indexOfBag, int index)
    {
        // Slots at or past the usable count are locked; bag 1, index 0 is slot 16, locked when 16
        // slots are usable.
        return (indexOfBag * BAGCAPACITY + index) >= MaxCountOfBackpack;
    }

    public InvGameItem PickupItemByIndex(int indexOfBag, int index)
    {
        return PickupItemByIndex(indexOfBag * BAGCAPACITY + index);
    }

    public InvGameItem PickupItemByIndex(int index)
    {
        if (index < MaxCountOfBackpack) //背包格子的数量
        {
            int nItemUID = positionInfos[index];
            // Empties the slot first, then takes the item out of the list by its UID.
            positionInfos[index] = 0;
            return PickupBackpackItemByUID(nItemUID);
        }

        return null;
    }

    //---------------------------------------------------------------------
    public InvGameItem PickupBackpackItemByUID(int uID)
    {
        int nCount = Hero.MyHero.myRoleData.BackpackItems.Count;

        for (int i = 0; i < nCount; i++)
        {
            InvGameItem tmp = Hero.MyHero.myRoleData.BackpackItems[i];
            if (tmp.ItemUID == uID)
            {
                // Clears the first slot holding this UID so the grid no longer shows the removed
                // item.
                for (int j = 0; j < MaxCountOfBackpack; j++)
                {
                    if (positionInfos[j] == uID)
                    {
                        positionInfos[j] = 0;
                        break;
                    }
                }
                Hero.MyHero.myRoleData.BackpackItems.RemoveAt(i);
                return tmp;
            }
        }
        return null;
    }
    //--------------------------------------------------------------------------
    public bool RemoveItem(int nBaseItemID, int nAmount)
    {
        // Checks the total across all stacks first, so nothing is changed when there isn't enough.
        if (GetItemAmount(nBaseItemID) >= nAmount)
        {
            int nCount = Hero.MyHero.myRoleData.BackpackItems.Count;
            int i = 0;
            while (i < nCount)
            {
                InvGameItem tmp = Hero.MyHero.myRoleData.BackpackItems[i];
                if (tmp.baseItem.uid == nBaseItemID)
                {
                    // A larger stack absorbs the rest; a stack equal to or smaller than what
                    // remains is removed whole.
                    if (tmp.CountOfStack > nAmount)
                    {
                        tmp.CountOfStack = tmp.CountOfStack - nAmount;
                        return true;
                    }
                    else
                    {
                        int uID = tmp.ItemUID;
                        for (int j = 0; j < MaxCountOfBackpack; j++)
                        {
                            if (positionInfos[j] == uID)
                            {
                                positionInfos[j] = 0;
                                break;
                            }
                        }

                        Hero.MyHero.myRoleData.BackpackItems.RemoveAt(i);
                        // No i++ after RemoveAt, because the next item has shifted into index i.
                        // Example: stacks 3 and 5, removing 6 deletes the 3-stack and leaves the
                        // 5-stack at 2.
                        nCount--;
                        nAmount -= tmp.CountOfStack;
                        if (nAmount <= 0)
                        {
                            return true;
                        }
                        continue;
                    }
                }
                i++;
            }
        }

        return false;
    }
    //--------------------------------------------------------------------------
    public int GetItemAmount(int nBaseItemID)
    {
        // Missing role data counts as no items.
        if (Hero.MyHero.myRoleData == null)
            return 0;

        int nCount = Hero.MyHero.myRoleData.BackpackItems.Count;
        int nAmount = 0;
        for (int i = 0; i < nCount; i++)
        {
            InvGameItem tmp = Hero.MyHero.myRoleData.BackpackItems[i];
            if (tmp.baseItem.uid == nBaseItemID)
            {
                nAmount += tmp.CountOfStack;
            }
        }
        return nAmount;
    }

    public bool IsExistedItemByIndex(int index)
    {
        InvGameItem tmp = GetItemByIndex(index);
        return tmp != null;
    }

    public bool TryGetTheFirstEmptyIndex(ref int index)
    {
        for (int i = 0; i < MaxCountOfBackpack; i++)
        {
            if (positionInfos[i] == 0)
            {
                // index is left unchanged when no empty slot exists.
                index = i;
                return true;
            }
        }

        return false;
    }

    //返回空余格子
    public int GridEmptyNum()
    {
        // Gives the same count as GetCountOfEmptyPosition.
        int num = 0;
        for (int i = 0; i < MaxCountOfBackpack; i++)
        {
            if (positionInfos[i] == 0)
            {
                ++num;
            }
        }
        return num;
    }

    public bool IsFull()
    {
        for (int i = 0; i < MaxCountOfBackpack; i++)
        {
            if (positionInfos[i] == 0)
            {
                return false;
            }
        }

        return true;
    }

    public int GetCountOfEmptyPosition()
    {
        int nRet = 0;
        for (int i = 0; i < MaxCountOfBackpack; i++)
        {
            if (positionInfos[i] == 0)
            {
                nRet++;
            }
        }

        return nRet;
    }

    //-------------------------------------------------------
    public bool AddItem(InvGameItem item, bool bIsSend)
    {
        int index = 0;
        // Puts the item in the first empty slot; fails without changing anything when all usable
        // slots are taken.
        if (!TryGetTheFirstEmptyIndex(ref index))
        {
            return false;
        }

        bool flag = InsertItemByIndex(item, index);

        // The pickup tip shows only when the insert succeeded and the tip singleton exists.
        if (flag && ShowTipsXX.Instance != null)
        {
            ShowTipsXX.Instance.OnHeroGetItem(item); //获得道具显示
        }

        return flag;
    }
    //--------------------------------------------------------------------------
    public bool InsertItemByIndex(InvGameItem item, int indexOfBag, int index)
    {
        // Same bag page mapping as GetItemFromBag.
        return InsertItemByIndex(item, indexOfBag * BAGCAPACITY + index);
    }
    //--------------------------------------------------------------------------
    public bool InsertItemByIndex(InvGameItem item, int index)
    {
        // A slot counts as free when its UID resolves to no item, so a stale UID doesn't block
        // insertion.
        InvGameItem tmp = GetItemByIndex(index);
        if (tmp == null)
        {
            Hero.MyHero.myRoleData.BackpackItems.Add(item);
            positionInfos[index] = item.ItemUID;
            return true;
        }

        return false;
    }

    public bool AddItemAmount(int nItemUID, int nNewValue)
    {
        if (nNewValue == 0)
        {
            return false;
        }

        InvGameItem item = GetItemByUID(nItemUID);
        if (item != null)
        {
            // Replaces the stack size rather than adding to it; zero is rejected without change.
            item.CountOfStack = nNewValue;
            return true;
        }

        return false;
    }

    public void ClearTempItem()
    {
        m_TempItems.Clear();
    }

    public void AddTempItem(InvGameItem item)
    {
        // Replaces an existing temp item with the same UID so each UID appears once; the break
        // leaves the loop before the enumerator sees the changed list.
        foreach (InvGameItem tmp in m_TempItems)
        {
            if (tmp.ItemUID == item.ItemUID)
            {
                m_TempItems.Remove(tmp);
                break;
            }
        }

        m_TempItems.Add(item);
    }

    public void RemoveTempItem(int nUID)
    {
        // The break right after Remove keeps the foreach from going on over the changed list.
        foreach (InvGameItem tmp in m_TempItems)
        {
            if (tmp.ItemUID == nUID)
            {
                m_TempItems.Remove(tmp);
                break;
            }
        }
    }

    public InvGameItem GetTempItemByIndex(int nIndex)
    {
        if (nIndex >= 0 && nIndex < m_TempItems.Count)
        {
            return m_TempItems[nIndex];
        }
        return null;
    }

    public InvGameItem GetTempItem(int nUID)
    {
        foreach (InvGameItem tmp in m_TempItems)
        {
            if (tmp.ItemUID == nUID)
            {
                return tmp;
            }
        }
        return null;
    }

    //------------------------------------------------

    public bool HasCanEnhanceEquip()
    {
        // True as soon as any backpack item reports it can be enhanced.
        foreach (InvGameItem item in Hero.MyHero.myRoleData.BackpackItems)
        {
            if (item.IsCanEnhance())
                return true;
        }
        return false;
    }

    public bool HasCanIndentifyEquip()
    {
        foreach (InvGameItem item in Hero.MyHero.myRoleData.BackpackItems)
        {
            if (item.IsCanIdentify())
                return true;
        }
        return false;
    }

    public bool HasCanEmbedEquip()
    {
        foreach (InvGameItem item in Hero.MyHero.myRoleData.BackpackItems)
        {
            if (item.IsCanEmbed())
                return true;
        }
        return false;
    }
}
