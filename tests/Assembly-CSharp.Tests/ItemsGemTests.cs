/*
 * Drives the gem workshop panel end to end on a connected test host. Each test gives items to the
 * hero, opens one workshop page (punch, inset, pickup or combine) and clicks its rows and buttons
 * through SendMessage("OnClick"). It then checks the grid rows, the tip labels and the last op 180
 * request that the test peer recorded. The tests tell requests apart by parameter 0, the sub-code:
 * 16 combine, 17 inset, 18 punch, 19 pickup. The constructor caches the workshop and hole-tip
 * singletons, so every test in the class works on those two instances. Server answers are fed back
 * through Peer.ServerRespond, which reaches the game once a NetMsgHandler is placed.
 */
using System;
using System.Collections.Generic;
using ExitGames.Client.Photon;
using UnityEngine;
using Xunit;

namespace AssemblyCSharp.Tests
{
    // The gem workshop's hole punching: the candidate grid, the success and price tip, and the confirm request.
    public class ItemsGemTests : ItemsStartTest
    {
        readonly UIInsetStonePanel workshop;
        readonly HitHoleTipShow holeTip;

        // the gem workshop as the city's main menu holds it
        public ItemsGemTests()
        {
            // Hero first, then the connection, then the menu; the two fields are read only after
            // PlaceMainMenu, so they take the panel instances the menu holds.
            ItemsKit.MakeHero();
            Connect();
            HudMenuTests.PlaceMainMenu();
            workshop = UIInsetStonePanel.Instance;
            holeTip = HitHoleTipShow.Instance;
        }

        /// <summary>
        /// Makes a throwaway GameObject named after the button class and adds that component. The
        /// caller's action, despite its parameter name, configures the new component (usually its
        /// button kind). OnClick is then fired the way the UI would fire it.
        /// </summary>
        static void Press<T>(Action<T> type) where T : Component
        {
            GameObject button = new GameObject(typeof(T).Name);
            type(button.AddComponent<T>());
            button.SendMessage("OnClick");
        }

        [Fact]
        public void HoleGridListsTheEquipmentWithAHoleLeftToPunch()
        {
            // In m_HoleData, as these tests use it, 0 is an unpunched hole, 1 an open hole and a
            // larger value the gem set in it.
            InvGameItem sword = ItemsKit.Give(1001);
            InvGameItem full = ItemsKit.Give(1003);
            // The full item has no 0 left, so there is nothing to punch and it must not be listed.
            full.m_HoleData = new[] { 1, 1, 1, 2002 };
            // Worn items are listed too, after the bag items.
            InvGameItem helm = ItemsKit.Wear(1004, 1);
            // The potion is not equipment and stays out of the grid.
            ItemsKit.Give(2001);

            workshop.InsetStoneStatus(UIInsetStonePanel.InsetStone_Status.hitHole);

            // Choosing the hitHole status sets button type 2 and shows only the punch page.
            Assert.Equal(2, workshop.BtnType);
            Assert.True(workshop.HitHole_panel.activeSelf);
            Assert.False(workshop.InsetStone_panel.activeSelf);
            Transform grid = workshop.ItemList_hithole.transform;
            // Two rows: the sword first, then the worn helm; the full item and the potion are left
            // out.
            Assert.Equal(2, grid.childCount);
            Assert.Equal(sword.ItemUID, grid.GetChild(0).GetComponent<InsetStoneSlot>().slot);
            Assert.Equal(string.Empty, grid.GetChild(0).GetComponent<InsetStoneSlot>().label.text);
            Assert.Equal(helm.ItemUID, grid.GetChild(1).GetComponent<InsetStoneSlot>().slot);
            // Only the worn piece gets the "E" label; the bag item's label is empty.
            Assert.Equal("E", grid.GetChild(1).GetComponent<InsetStoneSlot>().label.text);
            // One check mark per row, and none is ticked before a row is clicked.
            Assert.Equal(2, workshop.UIinsetstoneSlotcheck.Count);
            Assert.False(workshop.UIinsetstoneSlotcheck[0].enabled);
        }

        [Fact]
        public void HoleTipCountsTheStonesAndTheHelpMakesThePunchFree()
        {
            InvGameItem sword = ItemsKit.Give(1001);
            // The internal level feeds into the punch price checked below.
            sword.ItemInternalLevel = 10;
            ItemsKit.Give(440001);
            ItemsKit.Give(480003);
            workshop.kItem_equip = sword;

            // Both material icons are set before SetData, so the labels, the success rate and the
            // price reflect both materials in use.
            holeTip.SetIcon1();
            holeTip.SetIcon2();
            holeTip.SetData();
            Assert.EndsWith("]Metal Crystal", holeTip.ItemName1.text);
            Assert.EndsWith("]Blacksmith's Aid", holeTip.ItemName2.text);
            Assert.Equal("1/1", holeTip.ItemNum1.text);
            Assert.True(holeTip.m_Check1.enabled);
            Assert.EndsWith("100%", holeTip.addsuccess.text);
            Assert.True(holeTip.CheckUseIcon1);
            Assert.Equal("0", holeTip.price.text); // the blacksmith's help pays
            Assert.True(holeTip.coins.enabled);

            holeTip.gameObject.SendMessage("Icon2"); // the help unticked
            // Worked price at internal level 10: (500 + 60 × 10 × 2) × 2 = (500 + 1200) × 2 = 3400
            // gold once the help no longer pays.
            Assert.Equal(((500 + 60 * 10 * 2) * 2).ToString(), holeTip.price.text);
            Assert.False(holeTip.CheckUseIcon2);
            // The hero's starting gold covers 3400; at 100 gold the flag only turns false after
            // SetData runs again.
            Assert.True(holeTip.enoughtprice);
            Hero.MyHero.myRoleData.Gold = 100;
            holeTip.SetData();
            Assert.False(holeTip.enoughtprice);
        }

        [Fact]
        public void ConfirmingThePunchSendsTheStonesUsedOrAsksForGold()
        {
            InvGameItem sword = ItemsKit.Give(1001);
            ItemsKit.Give(440001);
            workshop.kItem_equip = sword;
            // SetData fills the tip's counts and price before the confirm button reads them.
            holeTip.SetData();
            GameObject confirm = new GameObject("Confirm");
            // Btn_type selects which of the final-tip actions this generic button takes.
            confirm.AddComponent<Btn_InsetStoneFinalTips>().Btn_type = Btn_InsetStoneFinalTips.TipType.HitHoleComfirm;

            confirm.SendMessage("OnClick");
            // The request is awaited with RunUntil, polling the last op 180 until its sub-code is
            // 18.
            Assert.True(RunUntil(() => LastSent(180) != null && (byte)LastSent(180).Parameters[0] == 18));
            Dictionary<byte, object> request = LastSent(180).Parameters;
            // Parameter 1 carries the item uid and 20 the stone used; 21 is 0 here, where only the
            // stone and not the help was given.
            Assert.Equal(sword.ItemUID, request[1]);
            Assert.Equal(440001, request[20]);
            Assert.Equal(0, request[21]);
            // Confirming closes the tip but leaves the punch page open.
            Assert.False(workshop.HitHoleTip.activeSelf);
            Assert.True(workshop.HitHole_panel.activeSelf);

            // The count taken now lets the end of the test prove that no second request went out.
            int sent = Peer.SentOperations.Count;
            workshop.kItem_equip = sword;
            // With no gold and the tip recomputed, confirming must open the not-enough-money box
            // instead of sending.
            Hero.MyHero.myRoleData.Gold = 0;
            holeTip.SetData();
            confirm.SendMessage("OnClick");
            Assert.True(GameUIMessageBox.Instance.m_notEnoughMoneyBox.activeSelf);
            // Runs the host a few steps so any late send would show in the count.
            Host.Run(5);
            Assert.Equal(sent, Peer.SentOperations.Count);
        }

        [Fact]
        public void GemCombinePageCountsTheGemsPricesTheCombineAndSendsIt()
        {
            // Two of gem 2003 are listed; three of 2002 would be enough to combine, yet they are
            // not listed.
            InvGameItem gems = ItemsKit.Give(2003, 2);
            ItemsKit.Give(2002, 3); // the top gems combine no further
            GameUIMainMenu.Instance.SetCurStatue(GameUIMainMenu.E_UISTATUS.E_JEWEL);
            Press<Btn_StoneHome>(tab => tab.Btn_Type = Btn_StoneHome.Btn_StoneHomeType.stoneCombine);
            // One row: the 2003 stack.
            Assert.Equal(1, workshop.ItemList_stonecombine.transform.childCount);

            workshop.ItemList_stonecombine.transform.GetChild(0).gameObject.SendMessage("OnClick");
            UIStoneCombineLeftshow pane = UIStoneCombineLeftshow.Instance;
            Assert.Same(gems, workshop.kItem_equip);
            // Two held of the three needed, shown in red because the count falls short.
            Assert.Equal("[ed1c24]2/3", pane.itemNum.text);
            Assert.Equal("[f6ff00]500", pane.lbl_price.text); // StoneCombine: 500 coins
            Assert.True(pane.coins.enabled);
            Assert.True(pane.enoughtprice);
            // The unmet-condition label stays red while gems are missing.
            Assert.StartsWith("[ed1c24]", pane.lbl_dissatisfy.text);

            // Three gems now meet the need; gold set one below the 500 price. setdata is called
            // directly, since nothing else refreshes the pane.
            gems.CountOfStack = 3;
            Hero.MyHero.myRoleData.Gold = 499;
            pane.setdata(gems);
            Assert.Equal("3/3", pane.itemNum.text);
            // The count loses its colour, and the price turns red because 499 < 500.
            Assert.Equal("[ed1c24]500", pane.lbl_price.text);
            Assert.False(pane.enoughtprice);

            // Exactly 500 is enough; the row is clicked again so the pane rereads the item before
            // the combine button is pressed.
            Hero.MyHero.myRoleData.Gold = 500;
            workshop.ItemList_stonecombine.transform.GetChild(0).gameObject.SendMessage("OnClick");
            workshop.Btn_stoneCombine.SendMessage("OnClick");
            GameUIMessageBox.Instance.DoBtnYes(); // the combined gem is bound
            Assert.True(RunUntil(() => LastSent(180) != null && (byte)LastSent(180).Parameters[0] == 16));
            // For a combine, parameter 1 is the gem's item id, not a uid.
            Assert.Equal(2003, LastSent(180).Parameters[1]);
            ItemsKit.NoPartMissing();
        }

        [Fact]
        public void PunchAnswerOpensTheHoleAndTheFullItemLeavesTheGrid()
        {
            // Without the handler in the scene, the fake server answer would reach no item code.
            Place<NetMsgHandler>();
            InvGameItem sword = ItemsKit.Give(1001);
            // One unpunched hole (index 3) remains, so the sword is listed.
            sword.m_HoleData = new[] { 1, 1, 1, 0 };
            workshop.InsetStoneStatus(UIInsetStonePanel.InsetStone_Status.hitHole);
            Assert.Equal(1, workshop.ItemList_hithole.transform.childCount);

            // The answer carries sub-code 18, the item uid and, in parameter 30, hole index 3, the
            // one still at 0.
            Peer.ServerRespond(new OperationResponse
            {
                OperationCode = 180, ReturnCode = 1,
                Parameters = new Dictionary<byte, object> { { 0, (byte)18 }, { 1, sword.ItemUID }, { 30, 3 } }
            });

            // Hole 3 turns from 0 to 1 when the answer is handled while the host runs.
            Assert.True(RunUntil(() => sword.m_HoleData[3] == 1));
            Assert.Equal(GameConfig.GetString("LBL_HITHOLESUCCESS"), GameUIMessageBox.Instance.m_txtOkBox.text);
            // With no unpunched hole left, the rebuilt grid drops the sword.
            Assert.Equal(0, workshop.ItemList_hithole.transform.childCount);
        }

        [Fact]
        public void PickingAnItemAndPressingPunchOpensTheTipThenConfirmSends()
        {
            // The same punch flow, this time driven from the jewel menu's tab instead of calling
            // InsetStoneStatus.
            InvGameItem sword = ItemsKit.Give(1001);
            GameUIMainMenu.Instance.SetCurStatue(GameUIMainMenu.E_UISTATUS.E_JEWEL);
            Press<Btn_StoneHome>(tab => tab.Btn_Type = Btn_StoneHome.Btn_StoneHomeType.hitHole);
            UIHitHoleLeftShowPanel left = UIHitHoleLeftShowPanel.Instance;

            workshop.ItemList_hithole.transform.GetChild(0).gameObject.SendMessage("OnClick");
            Assert.Same(sword, workshop.kItem_equip);
            Assert.True(left.LeftShow_HitHole_normal.activeSelf);
            workshop.Btn_Hithole.SendMessage("OnClick"); // still disabled: nothing put in the hole
            Assert.False(workshop.HitHoleTip.activeSelf);

            // The add button moves the chosen item into the hole icon, which the punch button
            // needs before it opens the tip.
            Press<Btn_insetAddToIcon>(add => add.type = Btn_insetAddToIcon.AddBtnType.HitHole);
            Assert.True(left.HoleItem.enabled);
            workshop.Btn_Hithole.SendMessage("OnClick");
            Assert.True(workshop.HitHoleTip.activeSelf);
            // 0/1 in red: no 440001 stone was given.
            Assert.Equal("[ff0000]0/1", holeTip.ItemNum1.text);
            // The stone is missing, but the gold still covers the price, so confirming goes ahead
            // and sends.
            Assert.True(holeTip.enoughtprice);

            Press<Btn_InsetStoneFinalTips>(confirm => confirm.Btn_type = Btn_InsetStoneFinalTips.TipType.HitHoleComfirm);
            Assert.True(RunUntil(() => LastSent(180) != null && (byte)LastSent(180).Parameters[0] == 18));
            Assert.Equal(sword.ItemUID, LastSent(180).Parameters[1]);
            Assert.Equal(0, LastSent(180).Parameters[20]); // no punch stone
            ItemsKit.NoPartMissing();
        }

        [Fact]
        public void PickupTipNamesTheGemsAndConfirmTakesTheChosenOneOut()
        {
            // Sets the localised text so the quoted price can be compared as a plain string.
            ItemsKit.Say("LBL_PICKUPSTONEMONEY", "Take it out for {0} gold?");
            InvGameItem sword = ItemsKit.Give(1001);
            sword.ItemInternalLevel = 10;
            // Hole 0 open, hole 1 holding gem 2002, holes 2 and 3 unpunched.
            sword.m_HoleData = new[] { 1, 2002, 0, 0 };
            GameUIMainMenu.Instance.SetCurStatue(GameUIMainMenu.E_UISTATUS.E_JEWEL);
            Press<Btn_StoneHome>(tab => tab.Btn_Type = Btn_StoneHome.Btn_StoneHomeType.stonePickup);
            workshop.ItemList_stonepickup.transform.GetChild(0).gameObject.SendMessage("OnClick");
            Press<Btn_insetAddToIcon>(add => add.type = Btn_insetAddToIcon.AddBtnType.StonePickup);

            workshop.Btn_stonePickup.SendMessage("OnClick");
            PickUpTipControl pickTip = PickUpTipControl.Instance;
            Assert.True(workshop.PickupTip.activeSelf);
            // The first hole is open, so its gem label is hidden; stoneNum starts at 1, pointing
            // at that hole.
            Assert.False(pickTip.lbl_stone1.enabled); // an empty hole
            Assert.EndsWith("Enhance Stone", pickTip.lbl_stone2.text);
            Assert.Equal(1, pickTip.stoneNum);

            // With stoneNum at 1, the pickup targets the open hole, so an OK box appears and no
            // yes/no box.
            Press<Btn_InsetStoneFinalTips>(confirm => confirm.Btn_type = Btn_InsetStoneFinalTips.TipType.PickupComfirm); // no gem there
            Assert.True(GameUIMessageBox.Instance.m_MsgOkBox.activeSelf);
            Assert.False(GameUIMessageBox.Instance.m_MsgBoxPanel.activeSelf);

            // stoneNum counts from 1; choosing 2 targets the gem, and the request carries it as
            // zero-based hole 1.
            pickTip.stoneNum = 2;
            Press<Btn_InsetStoneFinalTips>(confirm => confirm.Btn_type = Btn_InsetStoneFinalTips.TipType.PickupComfirm);
            Assert.Equal("Take it out for 4000 gold?", GameUIMessageBox.Instance.m_txtContent.text); // 2000 + 50 x 10 x 2 x 2
            GameUIMessageBox.Instance.DoBtnYes();
            Assert.True(RunUntil(() => LastSent(180) != null && (byte)LastSent(180).Parameters[0] == 19));
            Assert.Equal(sword.ItemUID, LastSent(180).Parameters[1]);
            Assert.Equal(1, LastSent(180).Parameters[30]);
            ItemsKit.NoPartMissing();
        }

        [Fact]
        public void InsetConfirmPutsTheGemInTheFirstEmptyHole()
        {
            InvGameItem sword = ItemsKit.Give(1001);
            // Hole 0 is filled, holes 1 and 2 are open and hole 3 is unpunched; the first open
            // hole is index 1.
            sword.m_HoleData = new[] { 2002, 1, 1, 0 };
            ItemsKit.Give(2002);
            GameUIMainMenu.Instance.SetCurStatue(GameUIMainMenu.E_UISTATUS.E_JEWEL);
            Transform grid = workshop.ItemList_insetstone.transform;
            // Rows: the sword, then the loose gem.
            Assert.Equal(2, grid.childCount);
            foreach (int row in new[] { 0, 1 }) // the sword, then the gem, each put in its hole
            {
                grid.GetChild(row).gameObject.SendMessage("OnClick");
                Press<Btn_insetAddToIcon>(add => add.type = Btn_insetAddToIcon.AddBtnType.InsetStone);
            }

            // The inset button opens a yes/no box; the request is sent only after DoBtnYes.
            workshop.Btn_InsetStone.SendMessage("OnClick");
            GameUIMessageBox.Instance.DoBtnYes();
            Assert.True(RunUntil(() => LastSent(180) != null && (byte)LastSent(180).Parameters[0] == 17));
            Dictionary<byte, object> request = LastSent(180).Parameters;
            Assert.Equal(sword.ItemUID, request[1]);
            // Parameter 20 is the gem id and 30 the hole it goes into.
            Assert.Equal(2002, request[20]);
            Assert.Equal(1, request[30]);
            ItemsKit.NoPartMissing();

            sword.m_HoleData = new[] { 2002, 2002, 2002, 0 }; // no punched hole left
            int sent = Peer.SentOperations.Count;
            workshop.Btn_InsetStone.SendMessage("OnClick");
            GameUIMessageBox.Instance.DoBtnYes();
            // With no open hole, confirming ends in an OK box, and the count check proves nothing
            // was sent.
            Assert.True(GameUIMessageBox.Instance.m_MsgOkBox.activeSelf);
            Host.Run(5);
            Assert.Equal(sent, Peer.SentOperations.Count);
        }
    }
}
