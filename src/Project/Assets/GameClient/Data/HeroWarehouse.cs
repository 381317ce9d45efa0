/*
 * Manages the hero's warehouse as a slot grid over Hero.MyHero.myRoleData.WarehouseItems, using
 * the same scheme as the backpack: positionInfos holds an item UID per slot, 0 means empty, and
 * only the first MaxCount slots are used. Adding puts the item in the list and its UID in the
 * first free slot, removing takes it out of both, and sorting reorders the list with
 * HeroBackpack.ItemSort and refills the slots from its front.
 */
using System;
using UnityEngine;

/// <summary>
/// 仓库
/// </summary>
public class HeroWarehouse
{

    public const int BAGMAXCOUNT = 5;
    //背包容量
    public const int BAGCAPACITY = 24;

    public const int ITEMMAXCOUNT = 120;

    public const int BAG_UNLOCK_SIZE = 4; //已解锁的页数
    public const int BAG_PAGE_SIZE = 6; //每一页数量
    
    public int[] positionInfos = null;
    //当前背包开启格子
    public int SizeOfBackpack = BAG_UNLOCK_SIZE;

    //初始化
    public HeroWarehouse()
    {
        Init();
    }

    public int MaxCount
    {
        get
        {
            // With the default SizeOfBackpack of 4 this gives 16 usable slots out of the 120 in
            // the array.
            return SizeOfBackpack * 4;
        }
    }
    //赋值成0
    public void Init()
    {
        positionInfos = new int[ITEMMAXCOUNT];

        for (int i = 0; i < ITEMMAXCOUNT; i++)
        {
            positionInfos[i] = 0;
        }
    }

    //位置ID[0--n-1]---道具
    public InvGameItem GetItemByIndex(int index)
    {
        if (index < MaxCount)
        {
            int nItemUID = positionInfos[index];
            // Looks the UID up through the hero rather than in WarehouseItems; an empty slot
            // passes 0.
            return Hero.MyHero.GetItemByUID(nItemUID);
        }

        return null;
    }

    public InvGameItem GetItemByUID(int nItemUID)
    {
        int nCount = Hero.MyHero.myRoleData.WarehouseItems.Count;

        for (int i = 0; i < nCount; i++)
        {
            InvGameItem tmp = Hero.MyHero.myRoleData.WarehouseItems[i];
            if (tmp.ItemUID == nItemUID)
                return tmp;
        }
        return null;
    }


    public InvGameItem GetItemFromBag(int indexOfBag, int index)
    {
        if (index < MaxCount)
        {
            // Pages are BAGCAPACITY (24) apart: page 1, index 3 is slot 27.
            return GetItemByIndex(indexOfBag * BAGCAPACITY + index);
        }

        return null;
    }

    //数组清空重新排序
    public void SortItems()
    {
        for (int i = 0; i < ITEMMAXCOUNT; i++)
        {
            positionInfos[i] = 0;
        }

        int nCount = Hero.MyHero.myRoleData.WarehouseItems.Count;
        Hero.MyHero.myRoleData.WarehouseItems.Sort(HeroBackpack.ItemSort);

        // Items beyond MaxCount stay in the list without a slot; unlike the backpack sort, no
        // IsUpdated flag is set.
        for (int i = 0; i < MaxCount && i < nCount; i++)
        {
            positionInfos[i] = Hero.MyHero.myRoleData.WarehouseItems[i].ItemUID;
        }
    }

    public bool IsLock(int indexOfBag, int index)
    {
        return (indexOfBag * BAGCAPACITY + index) >= MaxCount;
    }

    public void AddItem(InvGameItem item)
    {
        //先判断仓库包内数据已经保存过了不用addto
        if (!Hero.MyHero.myRoleData.WarehouseItems.Contains(item))
        {
            // Only items not yet in the list are tagged as held in the warehouse and appended.
            item.m_Postion = InvGameItem.E_ITEM_POSITION.E_WAREHOUSE;
            Hero.MyHero.myRoleData.WarehouseItems.Add(item);
        }
        // If every usable slot is taken, the item stays in the list without a slot.
        for (int i = 0; i < MaxCount; i++)
        {
            if (positionInfos[i] == 0)
            {
                positionInfos[i] = item.ItemUID;
                break;
            }
        }
    }
    //仓库数据中移除
    public void RemoveItem(int uid)
    {
        // Removes only the first list entry and the first slot that hold this UID.
        for (int i = 0; i < Hero.MyHero.myRoleData.WarehouseItems.Count; i++) 
        {
            if (Hero.MyHero.myRoleData.WarehouseItems[i].ItemUID == uid)
            {
                Hero.MyHero.myRoleData.WarehouseItems.RemoveAt(i);
                break;
            }
        }
        //清空地址
        for (int i = 0; i < MaxCount; i++)
        {
            if (positionInfos[i] == uid)
            {
                positionInfos[i] = 0;
                break;
            }
        }
    }


    public bool IsFull()
    {
        for (int i = 0; i < MaxCount; i++)
        {
            if (positionInfos[i] == 0)
            {
                return false;
            }
        }

        return true;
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


}
