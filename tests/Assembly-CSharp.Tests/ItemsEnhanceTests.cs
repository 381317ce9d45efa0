/*
 * Drives the enhance panel through its enhance, identify, god bless and wash pages, and checks the
 * operation 180 requests the client sends and how it handles the server's answers. The constructor
 * builds a hero, connects the peer and places the city main menu, and every test shares that
 * menu's UIEnhancePanel.Instance through the panel field. Tests open a page through
 * GameUIMainMenu.SetCurStatue or by pressing a new Btn_EnhancePanel, pick an item by clicking a
 * list child, and confirm through GameUIMessageBox, while RunUntil and LastSent wait for the
 * request to go out. Answer feeds a server response with the op code in parameter 0, and a placed
 * NetMsgHandler passes it back to the panel and the items.
 */
using System.Collections.Generic;
using ExitGames.Client.Photon;
using UnityEngine;
using Xunit;

namespace AssemblyCSharp.Tests
{
    // The enhance panel: the candidate list, the chosen item's rates and cost, and the enhance request.
    public class ItemsEnhanceTests : ItemsStartTest
    {
        /// <summary>
        /// Set once in the constructor; it is the panel the main menu created, not one the test
        /// places.
        /// </summary>
        readonly UIEnhancePanel panel;

        // the enhancer as the city's main menu holds it
        public ItemsEnhanceTests()
        {
            ItemsKit.MakeHero();
            Connect();
            HudMenuTests.PlaceMainMenu();
            panel = UIEnhancePanel.Instance;
        }

        [Fact]
        public void ChosenItemShowsItsRatesAndTheConfirmSendsTheEnhance()
        {
            InvGameItem sword = ItemsKit.Give(1001);
            // Internal level 10 and enhance level 2 make the next step +3, and the rates below
            // refer to that step.
            sword.ItemInternalLevel = 10;
            sword.EnhancedLevel = 2;
            // This is the item counted as 1/1 for the metal stone and sent as parameter 20 below.
            ItemsKit.Give(440001);
            ItemsKit.Give(1003).EnhancedLevel = 12; // at the top already
            Assert.False(panel.RootUI.activeSelf);

            GameUIMainMenu.Instance.SetCurStatue(GameUIMainMenu.E_UISTATUS.E_ENHANCE);
            Assert.True(panel.Enhance_panel.activeSelf);
            // Only the sword is listed, because the armour is already at the top level.
            Assert.Equal(1, panel.ItemList_enhance.transform.childCount);
            Assert.Equal("Metal Crystal", panel.MetalStone.text);
            Assert.Equal("Protect Crystal", panel.ProtectStone.text);
            Assert.Equal("1/1", panel.MetalStoneNum.text);
            // No protect stone is held, so its count is red and its checkbox disabled.
            Assert.Equal("[ff0000]0/1", panel.ProtectStoneNum.text);
            Assert.True(panel.MetalCB.enabled);
            Assert.False(panel.ProtectCB.enabled);

            panel.ItemList_enhance.transform.GetChild(0).gameObject.SendMessage("OnClick");
            Assert.Same(sword, panel.kItem);
            // ButtonAddToIcon puts the chosen kItem into the slot and fills in the rates; the base
            // and final rates match until a stone is ticked.
            panel.ButtonAddToIcon();
            Assert.True(panel.SlotItem1.enabled);
            Assert.EndsWith("[0ac80a]80%", panel.BaseSuccessRate.text);  // to +3
            Assert.EndsWith("[0ac80a]80%", panel.FinalSuccessRate.text);
            Assert.EndsWith("[ff0000]10%", panel.DownRate.text);

            // Ticking the checkbox is followed by the OnStone message, after which the final rate
            // shows 100% and the stone's +100% bonus.
            panel.MetalCB.isChecked = true;
            panel.gameObject.SendMessage("OnStone");
            Assert.EndsWith("[0ac80a]100%", panel.FinalSuccessRate.text);
            Assert.EndsWith("+100%", panel.AddStone.text);

            StonePercentTip_Detail.Instance.SetData();
            panel.Btn_Enhance.SendMessage("OnClick");
            GameUIMessageBox.Instance.DoBtnYes();
            // RunUntil steps frames until the last operation 180 carries the enhance code in
            // parameter 0; parameter 1 then holds the item's UID and parameter 20 the stone's id.
            Assert.True(RunUntil(() => LastSent(180) != null && (byte)LastSent(180).Parameters[0] == (byte)ITEM_OP_CODE.EQUIP_ENHANCE));
            Dictionary<byte, object> request = LastSent(180).Parameters;
            Assert.Equal(sword.ItemUID, request[1]);
            Assert.Equal(440001, request[20]);
            Assert.Null(panel.kItem); // the list is refreshed
            ItemsKit.NoPartMissing();
        }

        [Fact]
        public void QuitButtonClosesThePanelAndDropsTheChoice()
        {
            InvGameItem sword = ItemsKit.Give(1001);
            // SelectSlot sets kItem directly, without the list click.
            panel.SetShow(true);
            panel.SelectSlot(sword);
            GameObject quit = new GameObject("Quit");
            quit.AddComponent<Btn_EnhancePanel>().Btn_EnhanceType = Btn_EnhancePanel.Btn_Enhance.Quit;

            // Quit hides the root, clears kItem and unticks the metal checkbox, so a reopened
            // panel starts empty.
            quit.SendMessage("OnClick");

            Assert.False(panel.RootUI.activeSelf);
            Assert.Null(panel.kItem);
            Assert.False(panel.MetalCB.isChecked);
        }

        /// <summary>
        /// Builds a one-off identify tip button of the given type and clicks it, as the tip's own
        /// buttons would be clicked.
        /// </summary>
        static void PressIdentify(Btn_IdentifyTip.Btn_Identify_Tip type)
        {
            GameObject button = new GameObject(type.ToString());
            button.AddComponent<Btn_IdentifyTip>().Btn_identifytip = type;
            button.SendMessage("OnClick");
        }

        /// <summary>
        /// Same as PressIdentify, for the panel's page tabs and buttons.
        /// </summary>
        static void Press(Btn_EnhancePanel.Btn_Enhance page)
        {
            GameObject tab = new GameObject(page.ToString());
            tab.AddComponent<Btn_EnhancePanel>().Btn_EnhanceType = page;
            tab.SendMessage("OnClick");
        }

        [Fact]
        public void IdentifyPicksTheItemShowsThePriceAndIdentifyPaysWithGoldOrTheStone()
        {
            InvGameItem helm = ItemsKit.Give(1004);
            helm.ItemInternalLevel = 10;
            helm.IsIdentify = 1;
            helm.m_HideEquipProperty = new Dictionary<int, int> { { 1, 5 } };
            ItemsKit.Give(1001); // nothing hidden to identify
            GameUIMainMenu.Instance.SetCurStatue(GameUIMainMenu.E_UISTATUS.E_ENHANCE);
            Press(Btn_EnhancePanel.Btn_Enhance.Identify);
            Assert.True(panel.Identify_panel.activeSelf);
            // Only the helm is listed; the sword has no hidden properties.
            Assert.Equal(1, panel.ItemList_identify.transform.childCount);

            panel.ItemList_identify.transform.GetChild(0).gameObject.SendMessage("OnClick");
            Assert.Same(helm, panel.kItem);
            panel.ButtonAddToIconIdentify();
            // With no identify stone held, the identify button opens the stone tip, which shows 0
            // of 1 stones in red and the gold price.
            panel.Btn_Identify.SendMessage("OnClick");
            IdentifyStoneTip stoneTip = IdentifyStoneTip.Instace;
            Assert.True(panel.IdentifyStoneTip.activeSelf);
            Assert.Equal("[ff0000]0/1", stoneTip.Num.text);
            Assert.Equal("Item_Stone_04", stoneTip.Icon.spriteName);
            Assert.Contains("3200", stoneTip.Price.text); // identified yellow helm: 2000 + 30 x 10 x 1 x 4 gold

            // Confirming without a stone sends the request with code 14, the helm's UID and 0 in
            // parameter 20, and closes the stone tip.
            PressIdentify(Btn_IdentifyTip.Btn_Identify_Tip.identify);
            Assert.True(RunUntil(() => LastSent(180) != null && (byte)LastSent(180).Parameters[0] == 14));
            Assert.Equal(helm.ItemUID, LastSent(180).Parameters[1]);
            Assert.Equal(0, LastSent(180).Parameters[20]);
            Assert.False(panel.IdentifyStoneTip.activeSelf);
            ItemsKit.NoPartMissing();

            // Again reopens the stone tip and hides the identify result tip.
            PressIdentify(Btn_IdentifyTip.Btn_Identify_Tip.again);
            Assert.True(panel.IdentifyStoneTip.activeSelf);
            Assert.False(panel.IdentifyTip.activeSelf);
            InvGameItem stone = ItemsKit.Give(480001);
            // OnActivate counts the inventory again: now that a stone is held, the tip becomes
            // free and its price drops to 0.
            stoneTip.gameObject.SendMessage("OnActivate");
            Assert.True(stoneTip.isfree);
            Assert.EndsWith("0[-]", stoneTip.Price.text);
            // The send count is taken so the wait below accepts only a new request, not the
            // earlier one with 0 in parameter 20.
            int sent = Peer.SentOperations.Count;
            PressIdentify(Btn_IdentifyTip.Btn_Identify_Tip.identify);
            Assert.True(RunUntil(() => Peer.SentOperations.Count > sent && LastSent(180).Parameters.ContainsKey(20) && (int)LastSent(180).Parameters[20] != 0));
            Assert.Equal(stone.ItemUID, LastSent(180).Parameters[20]);
        }

        [Fact]
        public void GodBlessListsAdvancedItemsAndBlessesOnceTheMaterialsAreThere()
        {
            InvGameItem staff = ItemsKit.Give(1002); // the sword's advanced form
            // Property 1 and the inlaid stone fill the effect grid and the stone row checked
            // below.
            staff.m_EquipProperty = new Dictionary<int, int> { { 1, 5 } };
            staff.m_HoleData[0] = 2002; // an Enhance Stone inlaid
            // The plain sword is given too, and only the staff makes it onto the god bless list.
            ItemsKit.Give(1001);
            GameUIMainMenu.Instance.SetCurStatue(GameUIMainMenu.E_UISTATUS.E_ENHANCE);

            Press(Btn_EnhancePanel.Btn_Enhance.GodBless);
            Assert.True(panel.GodBless_panel.activeSelf);
            Assert.Equal(1, panel.ItemList_godbless.transform.childCount);
            // The explain text stays visible until an item is chosen.
            Assert.True(panel.m_godblessLeftPanel.Explain.activeSelf);

            panel.ItemList_godbless.transform.GetChild(0).gameObject.SendMessage("OnClick");
            Assert.Same(staff, panel.kItem);
            Assert.False(panel.m_godblessLeftPanel.Explain.activeSelf);
            Transform stones = panel.m_godblessLeftPanel.AllData.AddstoneGrids.transform; // the pane's row of the inlaid stone
            Assert.Equal(1, stones.childCount);
            UIEquipPropertyAddStone stone = stones.GetChild(0).GetComponent<UIEquipPropertyAddStone>();
            Assert.Equal("Item_Stone_01", stone.stone.spriteName);
            Assert.Equal("Attack +10", stone.lbl_stoneEffect.text);
            // This fills the two material slots; neither material is held, so both read 0/1.
            panel.ButtonAddToIconGodbless();
            Assert.Equal("Enhance Stone", panel.BlessMaterial1Name.text);
            Assert.Equal("0/1", panel.BlessMaterial1Num.text);
            Assert.Equal("0/1", panel.BlessMaterial2Num.text);
            Assert.Equal(2, panel.m_girdEffect.m_slots.FindAll(r => r.lblEffect.enabled).Count); // property 1 and the weapon bonus
            Assert.Contains(staff.GodblessPrice.ToString(), panel.lblGodblessPrice.text);

            panel.Btn_Godbless.SendMessage("OnClick"); // no materials: nothing happens
            Assert.False(GameUIMessageBox.Instance.m_MsgBoxPanel.activeSelf);

            // The two materials are given, and ButtonAddToIconGodbless is called again so the
            // counts are refreshed before the button is pressed.
            ItemsKit.Give(2002);
            ItemsKit.Give(2001);
            panel.ButtonAddToIconGodbless();
            panel.Btn_Godbless.SendMessage("OnClick");
            GameUIMessageBox.Instance.DoBtnYes();
            Assert.True(RunUntil(() => LastSent(180) != null && (byte)LastSent(180).Parameters[0] == (byte)ITEM_OP_CODE.EQUIP_GODBLESS));
            Assert.Equal(staff.ItemUID, LastSent(180).Parameters[1]);
            ItemsKit.NoPartMissing();
        }

        [Fact]
        public void WashAgainRerollsTheChosenItemAndShowsTheStoneTip()
        {
            InvGameItem helm = ItemsKit.Give(1004);
            // kItem is set directly; the again button rerolls whichever item the panel holds.
            panel.kItem = helm;
            GameObject again = new GameObject("Again");
            again.AddComponent<Btn_WashTip>().Btn_Washtip = Btn_WashTip.Btn_Wash_Tip.again;

            again.SendMessage("OnClick");

            // The request goes out with code 14 and the helm's UID.
            Assert.True(RunUntil(() => LastSent(180) != null && (byte)LastSent(180).Parameters[0] == 14));
            Assert.Equal(helm.ItemUID, LastSent(180).Parameters[1]);
            Assert.True(panel.WashStoneTip.activeSelf);
            Assert.False(panel.WashTip.activeSelf);

            WashStoneTip stoneTip = panel.WashStoneTip.GetComponent<WashStoneTip>();
            ItemsKit.Give(480002);
            stoneTip.gameObject.SendMessage("OnActivate"); // the stone ticked
            Assert.Equal("Item_Stone_05", stoneTip.Icon.spriteName);
            Assert.Equal("1/1", stoneTip.Num.text);
            Assert.EndsWith(" [c81919]0[-]", stoneTip.Price.text);
            // Replacing kItem changes which item's fee the tip quotes.
            panel.kItem = ItemsKit.Give(1001);
            stoneTip.gameObject.SendMessage("OnActivate"); // not ticked: the fee of washing the chosen sword, in diamonds
            Assert.Equal("Cost: 52 diamonds", stoneTip.Price.text); // not the stone's own fee in gold
        }

        [Fact]
        public void GodBlessAnswerRaisesTheLevelAndShowsTheSuccessPanel()
        {
            // NetMsgHandler is placed so server responses reach the panel, and one frame runs
            // before the answer.
            Place<NetMsgHandler>();
            InvGameItem staff = ItemsKit.Give(1002);
            staff.m_GodBlessLevel = 3;
            Host.Run(1);
            // The success panel is hidden first, so the wait below shows that the answer opened it
            // again.
            panel.m_godblessSuccessPanel.SetActive(false);

            // Return code 1 with the staff's UID is a successful bless, taking the level from 3 to
            // 4.
            Peer.ServerRespond(new OperationResponse
            {
                OperationCode = 180, ReturnCode = 1,
                Parameters = new Dictionary<byte, object> { { 0, (byte)ITEM_OP_CODE.EQUIP_GODBLESS }, { 1, staff.ItemUID } }
            });

            Assert.True(RunUntil(() => panel.m_godblessSuccessPanel.activeSelf));
            Assert.Equal(4, staff.m_GodBlessLevel);
            Assert.True(panel.GodBless_panel.activeSelf);
            Assert.Equal(0, panel.ItemList_godbless.transform.childCount); // fully blessed: off the list
        }

        /// <summary>
        /// Writes the op code into parameter 0 of the dictionary passed in, changing it in place,
        /// then delivers the dictionary as an operation 180 response.
        /// </summary>
        static void Answer(ITEM_OP_CODE code, short returnCode, Dictionary<byte, object> parameters)
        {
            parameters[0] = (byte)code;
            Peer.ServerRespond(new OperationResponse { OperationCode = 180, ReturnCode = returnCode, Parameters = parameters });
        }

        [Fact]
        public void EnhanceAnswerSetsTheNewLevelOrReportsTheFailure()
        {
            Place<NetMsgHandler>();
            InvGameItem sword = ItemsKit.Give(1001);
            panel.SetShow(true);
            panel.SelectSlot(sword);

            // Return code 1 with parameter 10 set to 3 sets the sword's enhance level to 3 and
            // shows the success message.
            Answer(ITEM_OP_CODE.EQUIP_ENHANCE, 1, new Dictionary<byte, object> { { 1, sword.ItemUID }, { 10, 3 } });
            Assert.True(RunUntil(() => sword.EnhancedLevel == 3));
            Assert.StartsWith(GameConfig.GetString("MSGENHANCEOK"), GameUIMessageBox.Instance.m_txtOkBox.text);
            // Two frames give the page refresh time to clear kItem.
            Host.Run(2);
            Assert.Null(panel.kItem); // the page is refreshed

            // The OK box is hidden so the wait below sees the failure message open it again.
            GameUIMessageBox.Instance.m_MsgOkBox.SetActive(false);
            // Return code 2 is a failure: parameter 10 set to 9 is not applied and the level stays
            // at 3.
            Answer(ITEM_OP_CODE.EQUIP_ENHANCE, 2, new Dictionary<byte, object> { { 1, sword.ItemUID }, { 10, 9 } });
            Assert.True(RunUntil(() => GameUIMessageBox.Instance.m_MsgOkBox.activeSelf));
            Assert.Equal(GameConfig.GetString("MSGENHANCEFAIL"), GameUIMessageBox.Instance.m_txtOkBox.text);
            Assert.Equal(3, sword.EnhancedLevel);
        }

        [Fact]
        public void IdentifyAnswerMarksTheItemAndRerollAnswerReplacesItsHiddenProperties()
        {
            ItemsKit.Say(((EQUIP_PROPERTY)1).ToString(), "Power {0}");
            Place<NetMsgHandler>();
            InvGameItem helm = ItemsKit.Give(1004);
            helm.m_HideEquipProperty = new Dictionary<int, int> { { 1, 5 } };
            // The identify tip is hidden first; the answer opens it again.
            panel.IdentifyTip.SetActive(false);
            Dictionary<int, int> rolled = new Dictionary<int, int> { { 1, 5 } };

            // Parameter 12 carries the rolled hidden properties and parameter 32 an empty
            // dictionary.
            Answer(ITEM_OP_CODE.EQUIP_IDENTIFY, 1, new Dictionary<byte, object> { { 1, helm.ItemUID }, { 12, rolled }, { 32, new Dictionary<int, int>() } });
            Assert.True(RunUntil(() => helm.IsIdentify == 1));
            Assert.True(panel.IdentifyTip.activeSelf);
            Assert.Contains("Power 1  (10", panel.IdentifyTip.GetComponent<IdentifyTip>().Identify_detail.text); // below 10: shown as 1, ten stars

            Dictionary<int, int> rerolled = new Dictionary<int, int> { { 1, 3 }, { 2, 4 } };
            Answer(ITEM_OP_CODE.EQUIP_IDENTIFY, 1, new Dictionary<byte, object> { { 1, helm.ItemUID }, { 12, rerolled }, { 32, new Dictionary<int, int>() } });
            // This compares references: the helm takes the very dictionary sent in the answer, now
            // with two entries.
            Assert.True(RunUntil(() => helm.m_HideEquipProperty == rerolled));
        }
    }
}
