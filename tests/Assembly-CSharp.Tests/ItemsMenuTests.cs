/*
 * Tests the item tip: showitem fills one or two property panes and decides which UIUnEquip buttons
 * are active. That choice depends on the item, where it sits and which panels are open. Clicking a
 * button then acts on the hero's bag, equipment, award list or shortcut bar, or records op 180 and
 * op 177 requests on the test peer. Drag and drop goes through the static UIItemSlot.s_cursorItem
 * and a UIDropItemSlot that sells when bSellItem is set and otherwise drops on the ground. The tip
 * item, the UnEquiped flag, the cursor item and the action cooldowns are statics, so Dispose
 * clears them for the next test.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

namespace AssemblyCSharp.Tests
{
    // The item tip with its action buttons, the actions they take, and selling or dropping by drag and drop.
    public class ItemsMenuTests : ItemsStartTest
    {
        readonly GameUIEquipProperty tip;

        // the item tip, its panes and its eight buttons as the city's main menu holds them
        public ItemsMenuTests()
        {
            ItemsKit.MakeHero();
            Connect();
            HudMenuTests.PlaceMainMenu();
            tip = GameUIEquipProperty.Instance;
        }

        /// <summary>
        /// Statics are cleared before base.Dispose; left set, a shown item, cursor item or running
        /// cooldown would carry into the next test.
        /// </summary>
        public override void Dispose()
        {
            GameUIEquipProperty.deliItem = null;
            UIUnEquip.UnEquiped = 0;
            UIItemSlot.s_cursorItem.CleanItem();
            ActionManager.Instance.CleanCD();
            base.Dispose();
        }

        /// <summary>
        /// Walks ms_unEquip by key 0 to Count − 1, so the result is in button order and the
        /// expected arrays must list types in that order. Only active buttons are kept; the first
        /// shown one reports type None.
        /// </summary>
        static List<UIUnEquip.EquipBtnType> ShownButtons()
        {
            return Enumerable.Range(0, UIUnEquip.ms_unEquip.Count).Select(i => UIUnEquip.ms_unEquip[i])
                .Where(b => b.gameObject.activeSelf).Select(b => b.equipbtntype).ToList();
        }

        /// <summary>
        /// Clicks the first active button of that type; First throws when no such button is shown,
        /// which fails the test.
        /// </summary>
        static void Click(UIUnEquip.EquipBtnType type)
        {
            UIUnEquip.ms_unEquip.Values.First(b => b.gameObject.activeSelf && b.equipbtntype == type).gameObject.SendMessage("OnClick");
        }

        [Fact]
        public void TipOfAStackedPotionInADungeonOffersItsActions()
        {
            InvGameItem potions = ItemsKit.Give(2001, 5);

            // A stack of five shows every action: drop, both quick slots, use, split and merge.
            tip.showitem(potions, true, false, GameUIEquipProperty.E_WHERE.E_NONE);

            Assert.Equal(new[]
            {
                UIUnEquip.EquipBtnType.None, UIUnEquip.EquipBtnType.Drop, UIUnEquip.EquipBtnType.Quick2, UIUnEquip.EquipBtnType.Quick1,
                UIUnEquip.EquipBtnType.UseItem, UIUnEquip.EquipBtnType.ItemSplit, UIUnEquip.EquipBtnType.ItemMerge,
            }, ShownButtons());
            // The shown item is kept in the static deliItem.
            Assert.Same(potions, GameUIEquipProperty.deliItem);
            // No matching worn item, so only the first pane is shown.
            Assert.Equal(GameUIEquipProperty.SHOWITEMTYPE.onetip, tip.show);
            Assert.True(tip.AllData_one.activeSelf);
            Assert.False(tip.AllData_two.activeSelf);
        }

        [Fact]
        public void TipOfASwordBesideTheWornOneShowsBothAndItsButtonSwapsOrTakesItOff()
        {
            InvGameItem worn = ItemsKit.Wear(1001, 0);
            InvGameItem sword = ItemsKit.Give(1001);

            // A worn sword in the same slot makes the tip show both items.
            tip.showitem(sword, true, true, GameUIEquipProperty.E_WHERE.E_NONE);

            Assert.Equal(new[] { UIUnEquip.EquipBtnType.None, UIUnEquip.EquipBtnType.Drop, UIUnEquip.EquipBtnType.Equip, UIUnEquip.EquipBtnType.SendToChat },
                ShownButtons());
            Assert.Equal(GameUIEquipProperty.SHOWITEMTYPE.twotip, tip.show);
            // The shown item's pane sits at x 160 and the worn item's at x −220.
            Assert.Equal(new Vector3(160f, 0, -170f), tip.AllData_one.transform.localPosition);
            Assert.Equal(new Vector3(-220f, 0, -170f), tip.AllData_two.transform.localPosition);
            // A CurDurability of 50 on the worn sword is shown as 5/10; the tip is shown again so
            // the label picks up the change.
            worn.CurDurability = 50;
            tip.showitem(sword, true, true, GameUIEquipProperty.E_WHERE.E_NONE);
            Assert.EndsWith("5/10", tip.AllData_two.GetComponent<UIEquipProperty>().BaseCurDurability.text); // the worn sword's

            // A null item hides the tip and its return screen.
            tip.showitem(null);
            Assert.False(tip.AllData_one.activeSelf);
            Assert.False(tip.ReturnScreen.activeSelf);

            tip.showitem(sword);
            // With a sword worn, Equip swaps: the new one goes on and the old one returns to the
            // bag.
            Click(UIUnEquip.EquipBtnType.Equip); // change
            Assert.Same(sword, Hero.MyHero.myRoleData.Equipments[0]);
            Assert.Same(worn, Hero.MyHero.HeroBackpack.GetItemByUID(worn.ItemUID));
            // A worn item's tip has no Drop button, and its Equip button now takes the sword off.
            tip.showitem(sword);
            Assert.DoesNotContain(UIUnEquip.EquipBtnType.Drop, ShownButtons());
            Click(UIUnEquip.EquipBtnType.Equip); // take off
            Assert.Null(Hero.MyHero.myRoleData.Equipments[0]);
            Assert.Same(sword, Hero.MyHero.HeroBackpack.GetItemByUID(sword.ItemUID));
            ItemsKit.NoPartMissing();
        }

        [Fact]
        public void AwardSlotTipOffersToTakeTheAwardIntoTheBag()
        {
            // createNewItem makes an item outside the bag; AddAwardItem places it in award slot 0.
            InvGameItem sword = InvGameItem.createNewItem(1001, 1);
            Hero.MyHero.AddAwardItem(sword);
            GameUIItemAward.Instance.SetShow(true);
            UIAwardItemSlot slot = GameUIItemAward.Instance.AwardSlot1.GetComponent<UIAwardItemSlot>();
            slot.UpdateItem();
            Assert.True(slot.icon.enabled);

            slot.OnTooltip(true);
            // The award slot's tooltip sets UnEquiped to 3, which Dispose resets to 0, and shows
            // only the GetAward action.
            Assert.Equal(3, UIUnEquip.UnEquiped);
            Assert.Equal(new[] { UIUnEquip.EquipBtnType.None, UIUnEquip.EquipBtnType.GetAward }, ShownButtons());

            // Taking the award empties award index 0, clears the slot icon and closes the tip.
            Click(UIUnEquip.EquipBtnType.GetAward);
            Assert.Null(Hero.MyHero.GetAwardItemByIndex(0));
            Assert.False(slot.icon.enabled);
            Assert.False(tip.AllData_one.activeSelf);
            ItemsKit.NoPartMissing();
        }

        [Fact]
        public void SplitButtonAsksHowManyAndSendsTheSplit()
        {
            InvGameItem potions = ItemsKit.Give(2001, 5);
            tip.showitem(potions);

            Click(UIUnEquip.EquipBtnType.ItemSplit);
            Assert.True(GameUIMessageBox.Instance.m_inputBoxPanel.activeSelf);
            Assert.False(tip.AllData_one.activeSelf); // the tip closes behind the box
            GameUIMessageBox.Instance.m_inputBox.text = "2";
            // The typed 2 goes out as parameter 5 of the split request.
            GameUIMessageBox.Instance.DoInputBox(true);

            Assert.True(RunUntil(() => LastSent(180) != null && (byte)LastSent(180).Parameters[0] == (byte)ITEM_OP_CODE.ITEM_SPLIT));
            Assert.Equal(potions.ItemUID, LastSent(180).Parameters[1]);
            Assert.Equal(2, LastSent(180).Parameters[5]);
        }

        [Fact]
        public void BoundItemsAreNotDroppedAndSocketedOnesNotSold()
        {
            InvGameItem sword = ItemsKit.Give(1001);
            // A bound item: Drop is refused with an OK box.
            sword.BindFlag = 1;
            tip.showitem(sword);
            Click(UIUnEquip.EquipBtnType.Drop);
            Assert.True(GameUIMessageBox.Instance.m_MsgOkBox.activeSelf);

            // The box is hidden so the next check sees a box the sell attempt opened.
            GameUIMessageBox.Instance.m_MsgOkBox.SetActive(false);
            // A gem in hole 0 makes the sword unsellable.
            sword.m_HoleData[0] = 2002;
            tip.showitem(sword);
            UIUnEquip.ms_unEquip[1].SetFunction("Sell", UIUnEquip.EquipBtnType.Sale); // the town's button in that place
            Click(UIUnEquip.EquipBtnType.Sale);
            Assert.True(GameUIMessageBox.Instance.m_MsgOkBox.activeSelf);
            // After a few host steps, neither a drop (op 177) nor a sell request has been sent.
            Host.Run(5);
            Assert.Null(LastSent(177));
            Assert.DoesNotContain(Peer.SentOperations, o => o.OperationCode == 180 && (byte)o.Parameters[0] == (byte)ITEM_OP_CODE.SELL_ITEM);
        }

        [Fact]
        public void DroppingAStackOnTheSellSlotSellsTheTypedCountAtMost()
        {
            InvGameItem potions = ItemsKit.Give(2001, 5);
            GameObject sellSlot = new GameObject("SellSlot");
            sellSlot.AddComponent<UIDropItemSlot>().bSellItem = true;
            // Puts the stack on the cursor as a drag would.
            UIItemSlot.s_cursorItem.SetItem(potions);

            sellSlot.SendMessage("OnDrop", (GameObject)null);
            // The count box opens pre-filled with the whole stack, 5.
            Assert.Equal("5", GameUIMessageBox.Instance.m_inputBox.text);
            GameUIMessageBox.Instance.m_inputBox.text = "9";
            // 9 is more than the stack; a yes/no box still follows, and the request carries at
            // most 5.
            GameUIMessageBox.Instance.DoInputBox(true);
            Assert.True(GameUIMessageBox.Instance.m_MsgBoxPanel.activeSelf);
            GameUIMessageBox.Instance.DoBtnYes();

            Assert.True(RunUntil(() => LastSent(180) != null && (byte)LastSent(180).Parameters[0] == (byte)ITEM_OP_CODE.SELL_ITEM));
            Assert.Equal(potions.ItemUID, LastSent(180).Parameters[1]);
            Assert.Equal(5, LastSent(180).Parameters[5]);
        }

        [Fact]
        public void DroppingOnTheGroundSlotThrowsTheItemAway()
        {
            InvGameItem sword = ItemsKit.Give(1001);
            GameObject ground = new GameObject("Ground");
            // Without bSellItem the slot is the ground, and dropping there throws the item away.
            ground.AddComponent<UIDropItemSlot>();
            UIItemSlot.s_cursorItem.SetItem(sword);

            ground.SendMessage("OnDrop", (GameObject)null);

            Assert.True(RunUntil(() => LastSent(177) != null));
            // Op 177 carries a Hashtable in parameter 11 whose byte key 1 holds the item uid.
            Assert.Equal(sword.ItemUID, ((System.Collections.Hashtable)LastSent(177).Parameters[11])[(byte)1]);
            // The cursor is emptied once the item is thrown.
            Assert.False(UIItemSlot.s_cursorItem.IsExist);
        }

        [Fact]
        public void QuickButtonsPutThePotionInTheShortcutBar()
        {
            InvGameItem potions = ItemsKit.Give(2001, 5);
            tip.showitem(potions);
            Click(UIUnEquip.EquipBtnType.Quick2);
            // The tip is shown again before the second button is pressed.
            tip.showitem(potions);
            Click(UIUnEquip.EquipBtnType.Quick1);

            // Each quick button fills one of the first two non-skill shortcut slots with the item
            // id.
            Assert.Equal(2001, Hero.MyHero.heroShortCut.GetShortCutValue(false, 0));
            Assert.Equal(2001, Hero.MyHero.heroShortCut.GetShortCutValue(false, 1));
        }

        [Fact]
        public void UseButtonDrinksThePotionOnceUntilItsCooldownEnds()
        {
            // A hero GameObject is given and cooldowns cleared so the first use can play.
            Hero.MyHero.heroObj = new GameObject("Hero");
            ActionManager.Instance.CleanCD();
            InvGameItem potions = ItemsKit.Give(2001, 5);

            tip.showitem(potions);
            Click(UIUnEquip.EquipBtnType.UseItem);
            Assert.True(RunUntil(() => LastSent(180) != null && (byte)LastSent(180).Parameters[0] == (byte)ITEM_OP_CODE.USE_ITEM));
            Assert.Equal(potions.ItemUID, LastSent(180).Parameters[1]);

            tip.showitem(potions);
            Click(UIUnEquip.EquipBtnType.UseItem); // still cooling down
            Host.Run(5);
            // Only the first use was sent; the second press during the cooldown is dropped.
            Assert.Single(Peer.SentOperations, o => o.OperationCode == 180 && (byte)o.Parameters[0] == (byte)ITEM_OP_CODE.USE_ITEM);
            ActionManager.Instance.CleanCD();
        }

        [Fact]
        public void DroppingASingleItemOnTheSellSlotQuotesThePriceWithTheVipBonus()
        {
            ItemsKit.Say("CONFIRM_SELL_ITEM", "Sell {0} for {1}?");
            InvGameItem sword = ItemsKit.Give(1001);
            sword.ItemInternalLevel = 10;
            Hero.MyHero.VipLevel = 1; // VipConfig: sell price +5 %
            GameObject sellSlot = new GameObject("SellSlot");
            sellSlot.AddComponent<UIDropItemSlot>().bSellItem = true;
            UIItemSlot.s_cursorItem.SetItem(sword);

            sellSlot.SendMessage("OnDrop", (GameObject)null);
            // 240 × 1.05 = 252.
            Assert.Equal("Sell Iron Sword for 252?", GameUIMessageBox.Instance.m_txtContent.text); // 240 + 5 %
            GameUIMessageBox.Instance.DoBtnYes();

            Assert.True(RunUntil(() => LastSent(180) != null && (byte)LastSent(180).Parameters[0] == (byte)ITEM_OP_CODE.SELL_ITEM));
            // A single item is sold without a count box; the count is 1.
            Assert.Equal(1, LastSent(180).Parameters[5]);
        }

        [Fact]
        public void WarehouseOpenTipStoresTheTypedCountButNotMoreThanTheStack()
        {
            // An open warehouse replaces every bag action with PutIntoWarehouse alone.
            GameUIWarehouse.Instance.m_uiRoot.SetActive(true);
            InvGameItem potions = ItemsKit.Give(2001, 5);

            tip.showitem(potions);
            Assert.Equal(new[] { UIUnEquip.EquipBtnType.None, UIUnEquip.EquipBtnType.PutIntoWarehouse }, ShownButtons());
            Click(UIUnEquip.EquipBtnType.PutIntoWarehouse);
            GameUIMessageBox.Instance.m_inputBox.text = "9";
            // 9 exceeds the stack of 5, so no move request goes out.
            GameUIMessageBox.Instance.DoInputBox(true);
            Host.Run(5);
            Assert.DoesNotContain(Peer.SentOperations, o => o.OperationCode == 180 && (byte)o.Parameters[0] == (byte)ITEM_OP_CODE.MOVETO_WAREHOUSE);

            tip.showitem(potions);
            Click(UIUnEquip.EquipBtnType.PutIntoWarehouse);
            GameUIMessageBox.Instance.m_inputBox.text = "3";
            GameUIMessageBox.Instance.DoInputBox(true);
            Assert.True(RunUntil(() => LastSent(180) != null && (byte)LastSent(180).Parameters[0] == (byte)ITEM_OP_CODE.MOVETO_WAREHOUSE));
            // 3 is within the stack and is sent as the count in parameter 5.
            Assert.Equal(3, LastSent(180).Parameters[5]);

            tip.showitem(potions, true, false, GameUIEquipProperty.E_WHERE.E_WAREHOUSE); // the tip of a warehouse stack
            MultiplayManager.Instance.AddNewEvent(MPETypes.ITEM_DETAIL, potions.ItemUID); // its details arrive
            MultiplayManager.Instance.UpdateEvent();
            Assert.Equal(new[] { UIUnEquip.EquipBtnType.None, UIUnEquip.EquipBtnType.TakeOutFromWarehouse }, ShownButtons()); // still "Take out"
        }
    }
}
