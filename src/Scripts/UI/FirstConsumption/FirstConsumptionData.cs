/*
 * Keeps the first-payment state shared by the first-consumption UI: a reward-button status, the
 * pay amount to show and a list of reward items. LoadDictionary fills a lazily created singleton
 * from server data keyed by byte. It rebuilds the reward list through LoadRewardItems and load,
 * then pushes the new values into FirstConsumptionBox when that panel exists. Slots read the list
 * back by index through GetItem, and SendCmdReward sends a request carrying an op code.
 */
using ExitGames.Client.Photon;
using System;
using System.Collections.Generic;
using UnityEngine;

public class FirstConsumptionData
{
    private List<EveryDayItem> mFristPayRewardItems;
    /// <summary>
    /// Passed to FirstConsumptionBox.SetButton, where 1 shows the open button and 2 gives the
    /// DayRewardHave label. Key 10 overwrites it and key 11 sets it to 0.
    /// </summary>
    public int GetRewardButtonStatus = 2;
    /// <summary>
    /// This is the amount shown until server data arrives. The first field of each reward entry
    /// replaces it.
    /// </summary>
    public int PayNum = 521;

    /// <summary>
    /// The list is created on first read, so callers never get null.
    /// </summary>
    public List<EveryDayItem> FristPayRewardItems
    {
        get
        {
            if (mFristPayRewardItems == null)
            {
                mFristPayRewardItems = new List<EveryDayItem>();
            }

            return mFristPayRewardItems;
        }
    }

    private static FirstConsumptionData mInstance = null;
    public static FirstConsumptionData instance
    {
        get
        {
            if (mInstance == null)
            {
                mInstance = new FirstConsumptionData();
            }

            return mInstance;
        }
    }

    /// <summary>
    /// Key 10 carries 'status;rewards'. For example, '1;50,3001' sets the status to 1 and loads
    /// rewards '50,3001'. Only the second segment is handed on, so later segments are not read
    /// here. Key 11 sets status 0 and loads the whole value as rewards, and key 12 only opens the
    /// success dialog. Keys are handled in the dictionary's enumeration order.
    /// </summary>
    public void LoadDictionary(Dictionary<byte, object> dict)
    {
        foreach (var item in dict)
        {
            if (item.Key == 10)
            {
                string[] s = item.Value.ToString().Split(';');
                if (s.Length > 0)
                {
                    // A first segment that does not parse sets the status to 0, since TryParse
                    // writes 0 on failure.
                    int.TryParse(s[0], out GetRewardButtonStatus);
                }

                if (s.Length > 1)
                {
                    LoadRewardItems(s[1]);
                }

                if (FirstConsumptionBox.instance)
                {
                    FirstConsumptionBox.instance.SetButton(GetRewardButtonStatus);
                }
            }

            if (item.Key == 11)
            {
                GetRewardButtonStatus = 0;///Disable Button
                LoadRewardItems(item.Value.ToString());
                if (FirstConsumptionBox.instance)
                {
                    FirstConsumptionBox.instance.SetButton(GetRewardButtonStatus);
                }
                
            }

            if (item.Key == 12)
            {
                if (FirstConsumptionBox.instance)
                {
                    FirstConsumptionBox.instance.SetDialog(true, FirstConsumptionType.success);
                }
            }
        }
    }

    /// <summary>
    /// Returns true when the hero's backpack has fewer than dNeed (one) empty grids, that is when
    /// it is full. It returns false when at least one grid is free.
    /// </summary>
    public bool IsEmpty()
    {
        int dNeed = 1;

        int dEmpty = Hero.MyHero.HeroBackpack.GridEmptyNum();
        if (dEmpty >= dNeed)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Each ';' entry is 'price,itemId'. The list is cleared once and then every entry appends to
    /// it, while PayNum is overwritten per entry. So the last entry's price wins: '30,100;60,200'
    /// leaves PayNum at 60 and the list holding the rewards of both items.
    /// </summary>
    private void LoadRewardItems(string ReardString)
    {
        string[] items = ReardString.Split(';');

        FristPayRewardItems.Clear();

        for (int i = 0; i < items.Length; i++)
        {
            string[] item = items[i].Split(',');

            // Split always returns at least one element, so this branch runs for every entry. An
            // empty entry gives price 0.
            if (item.Length > 0)
            {
                int price = 0;
                int.TryParse(item[0], out price);
                PayNum = price;

                if (FirstConsumptionBox.instance)
                {
                    FirstConsumptionBox.instance.SetLabelNum(instance.PayNum.ToString());
                }
            }

            if (item.Length > 1)
            {
                int equipId = 0;
                int.TryParse(item[1], out equipId);

                load(equipId);
            }
        }
    }

    /// <summary>
    /// Returns null for a slot at or past the end of the list, which lets unused slots hide
    /// themselves.
    /// </summary>
    public EveryDayItem GetItem(int slot)
    {
        if (slot < FristPayRewardItems.Count)
        {
            EveryDayItem item = FristPayRewardItems[slot];
            return item;
        }
        return null;
    }

    /// <summary>
    /// The op code is sent as the only key, with a null value, under request code 162.
    /// </summary>
    public void SendCmdReward(AWARD_OP_CODE type)
    {
        Dictionary<byte, object> data = new Dictionary<byte, object>();
        data.Add((byte)type, null);
        Game.Instance.SendToServer(162, data, true);
    }

    /// <summary>
    /// Resolves an item id to gift rewards. The item's action holds four parameters, and the hero's
    /// role type 1 to 4 picks which one is parsed as the gift id. Any other role type keeps a fresh
    /// GiftBase. Up to four rewards are appended, each only when its item id resolves to an item.
    /// </summary>
    public void load(int id)
    {
        ItemBase equip = new ItemBase();
        equip = GameConfig.Instance.ItemDatabase.FindItemByID(id);
        if (equip == null)
        {
            return;
        }
        ActionBase action = new ActionBase();
        action = GameConfig.Instance.ActionDB.FindActionByID(equip.actionID);

        GiftBase EverydayBase = new GiftBase();
        switch (Hero.MyHero.RoleType)
        {
            case 1:
                int id1 = 0;
                int.TryParse(action.param1, out id1);
                EverydayBase = GameConfig.Instance.GiftDB.FindDataByID(id1);
                break;

            case 2:
                int id2 = 0;
                int.TryParse(action.param2, out id2);
                EverydayBase = GameConfig.Instance.GiftDB.FindDataByID(id2);
                break;
            case 3:
                int id3 = 0;
                int.TryParse(action.param3, out id3);
                EverydayBase = GameConfig.Instance.GiftDB.FindDataByID(id3);
                break;
            case 4:
                int id4 = 0;
                int.TryParse(action.param4, out id4);
                EverydayBase = GameConfig.Instance.GiftDB.FindDataByID(id4);
                break;
            default:
                break;
        }

        EveryDayItem EveryDayItem1 = new EveryDayItem();
        EveryDayItem1.item = GameConfig.Instance.ItemDatabase.FindItemByID(EverydayBase.RewardOne);
        EveryDayItem1.num = EverydayBase.AmountOne;
        if (EveryDayItem1.item != null)
        {
            FristPayRewardItems.Add(EveryDayItem1);
        }

        EveryDayItem EveryDayItem2 = new EveryDayItem();
        EveryDayItem2.item = GameConfig.Instance.ItemDatabase.FindItemByID(EverydayBase.RewardTwo);
        EveryDayItem2.num = EverydayBase.AmountTwo;
        if (EveryDayItem2.item != null)
        {
            FristPayRewardItems.Add(EveryDayItem2);
        }

        EveryDayItem EveryDayItem3 = new EveryDayItem();
        EveryDayItem3.item = GameConfig.Instance.ItemDatabase.FindItemByID(EverydayBase.RewardThree);
        EveryDayItem3.num = EverydayBase.AmountThree;
        if (EveryDayItem3.item != null)
        {
            FristPayRewardItems.Add(EveryDayItem3);
        }

        EveryDayItem EveryDayItem4 = new EveryDayItem();
        EveryDayItem4.item = GameConfig.Instance.ItemDatabase.FindItemByID(EverydayBase.RewardFour);
        EveryDayItem4.num = EverydayBase.AmountFour;
        if (EveryDayItem4.item != null)
        {
            FristPayRewardItems.Add(EveryDayItem4);
        }
    }
}
