using System.Collections.Generic;
using ExitGames.Client.Photon;
using UnityEngine;
using Xunit;

namespace AssemblyCSharp.Tests
{
    // The enhance panel: the candidate list, the chosen item's rates and cost, and the enhance request.
    public class ItemsEnhanceTests : HostTest
    {
        readonly UIEnhancePanel panel;
        readonly UIEnhanceLeftShowPanel left;

        public ItemsEnhanceTests()
        {
            ItemsKit.MakeHero();
            Connect();
            PlaceMessageBox();
            Place<GameUIEquipment>();
            Place<StonePercentTip_Detail>();
            left = Place<UIEnhanceLeftShowPanel>();
            left.Grids.AddComponent<UIDetailDisableTween>();
            left.Grids.AddComponent<UITable>();
            ItemsKit.Wire(Host.FillSceneReferences(left.Data_NorDetail.AddComponent<UIEquipProperty>()));
            Host.FillSceneReferences(left.Data_EnhDetail.AddComponent<Data_Enhance_Detail>());
            panel = Place<UIEnhancePanel>();
            ItemsKit.UsePrefab(ref panel.ItemList_enhance.m_template, ItemsKit.Prefab<UIEnhanceSlot>());
            panel.ItemList_enhance.gameObject.AddComponent<UITable>();
            Host.Run(1);
        }

        public override void Dispose()
        {
            ItemsKit.Reset();
            base.Dispose();
        }

        [Fact]
        public void ChosenItemShowsItsRatesAndTheConfirmSendsTheEnhance()
        {
            InvGameItem sword = ItemsKit.Give(1001);
            sword.ItemInternalLevel = 10;
            sword.EnhancedLevel = 2;
            ItemsKit.Give(440001);
            ItemsKit.Give(1003).EnhancedLevel = 12; // at the top already
            Assert.False(panel.RootUI.activeSelf);

            panel.SetShow(true);
            Assert.True(panel.Enhance_panel.activeSelf);
            Assert.Equal(1, panel.ItemList_enhance.transform.childCount);
            Assert.Equal("Metal Crystal", panel.MetalStone.text);
            Assert.Equal("Protect Crystal", panel.ProtectStone.text);
            Assert.Equal("1/1", panel.MetalStoneNum.text);
            Assert.Equal("[ff0000]0/1", panel.ProtectStoneNum.text);
            Assert.True(panel.MetalCB.enabled);
            Assert.False(panel.ProtectCB.enabled);

            panel.ItemList_enhance.transform.GetChild(0).gameObject.SendMessage("OnClick");
            Assert.Same(sword, panel.kItem);
            panel.ButtonAddToIcon();
            Assert.True(panel.SlotItem1.enabled);
            Assert.EndsWith("[0ac80a]80%", panel.BaseSuccessRate.text);  // to +3
            Assert.EndsWith("[0ac80a]80%", panel.FinalSuccessRate.text);
            Assert.EndsWith("[ff0000]10%", panel.DownRate.text);

            panel.MetalCB.isChecked = true;
            panel.gameObject.SendMessage("OnStone");
            Assert.EndsWith("[0ac80a]100%", panel.FinalSuccessRate.text);
            Assert.EndsWith("+100%", panel.AddStone.text);

            StonePercentTip_Detail.Instance.SetData();
            panel.ButtonEnhance();
            GameUIMessageBox.Instance.DoBtnYes();
            Assert.True(RunUntil(() => LastSent(180) != null && (byte)LastSent(180).Parameters[0] == (byte)ITEM_OP_CODE.EQUIP_ENHANCE));
            Dictionary<byte, object> request = LastSent(180).Parameters;
            Assert.Equal(sword.ItemUID, request[1]);
            Assert.Equal(440001, request[20]);
            Assert.Null(panel.kItem); // the list is refreshed
        }

        [Fact]
        public void QuitButtonClosesThePanelAndDropsTheChoice()
        {
            InvGameItem sword = ItemsKit.Give(1001);
            panel.SetShow(true);
            panel.SelectSlot(sword);
            GameObject quit = new GameObject("Quit");
            quit.AddComponent<Btn_EnhancePanel>().Btn_EnhanceType = Btn_EnhancePanel.Btn_Enhance.Quit;

            quit.SendMessage("OnClick");

            Assert.False(panel.RootUI.activeSelf);
            Assert.Null(panel.kItem);
            Assert.False(panel.MetalCB.isChecked);
        }

        static void PressIdentify(Btn_IdentifyTip.Btn_Identify_Tip type)
        {
            GameObject button = new GameObject(type.ToString());
            button.AddComponent<Btn_IdentifyTip>().Btn_identifytip = type;
            button.SendMessage("OnClick");
        }

        [Fact]
        public void IdentifyAgainShowsThePriceAndIdentifyPaysWithGoldOrTheStone()
        {
            IdentifyStoneTip stoneTip = Place<IdentifyStoneTip>();
            Host.Run(1);
            InvGameItem helm = ItemsKit.Give(1004);
            helm.ItemInternalLevel = 10;
            helm.IsIdentify = 1;
            panel.kItem = helm;

            PressIdentify(Btn_IdentifyTip.Btn_Identify_Tip.again);
            Assert.True(panel.IdentifyStoneTip.activeSelf);
            Assert.False(panel.IdentifyTip.activeSelf);
            Assert.Equal("[ff0000]0/1", stoneTip.Num.text);
            Assert.Equal("Item_Stone_04", stoneTip.Icon.spriteName);
            Assert.Contains("3200", stoneTip.Price.text); // identified yellow helm: 2000 + 30 x 10 x 1 x 4 gold

            PressIdentify(Btn_IdentifyTip.Btn_Identify_Tip.identify);
            Assert.True(RunUntil(() => LastSent(180) != null && (byte)LastSent(180).Parameters[0] == 14));
            Assert.Equal(helm.ItemUID, LastSent(180).Parameters[1]);
            Assert.Equal(0, LastSent(180).Parameters[20]);
            Assert.False(panel.IdentifyStoneTip.activeSelf);

            InvGameItem stone = ItemsKit.Give(480001);
            stoneTip.gameObject.SendMessage("OnActivate");
            Assert.True(stoneTip.isfree);
            Assert.EndsWith("0[-]", stoneTip.Price.text);
            int sent = Peer.SentOperations.Count;
            PressIdentify(Btn_IdentifyTip.Btn_Identify_Tip.identify);
            Assert.True(RunUntil(() => Peer.SentOperations.Count > sent && LastSent(180).Parameters.ContainsKey(20) && (int)LastSent(180).Parameters[20] != 0));
            Assert.Equal(stone.ItemUID, LastSent(180).Parameters[20]);
        }

        [Fact]
        public void GodBlessListsAdvancedItemsAndBlessesOnceTheMaterialsAreThere()
        {
            ItemsKit.UsePrefab(ref panel.ItemList_godbless.m_template, ItemsKit.Prefab<UIEnhanceSlot>());
            foreach (GodblessEffectGrid effects in new[] { panel.m_girdEffect, panel.m_girdSuccessEffect })
                for (int i = 0; i < 6; i++) // the effect rows the panel holds
                {
                    GameObject row = new GameObject("row" + i);
                    row.transform.parent = effects.transform;
                    effects.m_slots.Add(Host.FillSceneReferences(row.AddComponent<GodblessEffectItem>()));
                }
            ItemsKit.Wire(panel.m_godblessLeftPanel.AllData);
            InvGameItem staff = ItemsKit.Give(1002); // the sword's advanced form
            staff.m_EquipProperty = new Dictionary<int, int> { { 1, 5 } };
            ItemsKit.Give(1001);
            GameObject godBless = new GameObject("GodBless");
            godBless.AddComponent<Btn_EnhancePanel>().Btn_EnhanceType = Btn_EnhancePanel.Btn_Enhance.GodBless;

            godBless.SendMessage("OnClick");
            Assert.True(panel.GodBless_panel.activeSelf);
            Assert.Equal(1, panel.ItemList_godbless.transform.childCount);
            Assert.True(panel.m_godblessLeftPanel.Explain.activeSelf);

            panel.ItemList_godbless.transform.GetChild(0).gameObject.SendMessage("OnClick");
            Assert.Same(staff, panel.kItem);
            Assert.False(panel.m_godblessLeftPanel.Explain.activeSelf);
            panel.ButtonAddToIconGodbless();
            Assert.Equal("Enhance Stone", panel.BlessMaterial1Name.text);
            Assert.Equal("0/1", panel.BlessMaterial1Num.text);
            Assert.Equal("0/1", panel.BlessMaterial2Num.text);
            Assert.Equal(2, panel.m_girdEffect.m_slots.FindAll(r => r.lblEffect.enabled).Count); // property 1 and the weapon bonus
            Assert.Contains(staff.GodblessPrice.ToString(), panel.lblGodblessPrice.text);

            panel.ButtonGodbless(); // no materials: nothing happens
            Assert.False(GameUIMessageBox.Instance.m_MsgBoxPanel.activeSelf);

            ItemsKit.Give(2002);
            ItemsKit.Give(2001);
            panel.ButtonGodbless();
            GameUIMessageBox.Instance.DoBtnYes();
            Assert.True(RunUntil(() => LastSent(180) != null && (byte)LastSent(180).Parameters[0] == (byte)ITEM_OP_CODE.EQUIP_GODBLESS));
            Assert.Equal(staff.ItemUID, LastSent(180).Parameters[1]);
        }

        [Fact]
        public void WashAgainRerollsTheChosenItemAndShowsTheStoneTip()
        {
            InvGameItem helm = ItemsKit.Give(1004);
            panel.kItem = helm;
            GameObject again = new GameObject("Again");
            again.AddComponent<Btn_WashTip>().Btn_Washtip = Btn_WashTip.Btn_Wash_Tip.again;

            again.SendMessage("OnClick");

            Assert.True(RunUntil(() => LastSent(180) != null && (byte)LastSent(180).Parameters[0] == 14));
            Assert.Equal(helm.ItemUID, LastSent(180).Parameters[1]);
            Assert.True(panel.WashStoneTip.activeSelf);
            Assert.False(panel.WashTip.activeSelf);

            WashStoneTip stoneTip = Host.FillSceneReferences(panel.WashStoneTip.AddComponent<WashStoneTip>());
            ItemsKit.Give(480002);
            stoneTip.gameObject.SendMessage("OnActivate"); // the stone ticked
            Assert.Equal("Item_Stone_05", stoneTip.Icon.spriteName);
            Assert.Equal("1/1", stoneTip.Num.text);
            Assert.EndsWith(" [c81919]0[-]", stoneTip.Price.text);
        }

        [Fact]
        public void GodBlessAnswerRaisesTheLevelAndShowsTheSuccessPanel()
        {
            Place<NetMsgHandler>();
            ItemsKit.Wire(panel.m_godblessLeftPanel.AllData);
            ItemsKit.UsePrefab(ref panel.ItemList_godbless.m_template, ItemsKit.Prefab<UIEnhanceSlot>());
            InvGameItem staff = ItemsKit.Give(1002);
            staff.m_GodBlessLevel = 3;
            Host.Run(1);
            panel.m_godblessSuccessPanel.SetActive(false);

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

            Answer(ITEM_OP_CODE.EQUIP_ENHANCE, 1, new Dictionary<byte, object> { { 1, sword.ItemUID }, { 10, 3 } });
            Assert.True(RunUntil(() => sword.EnhancedLevel == 3));
            Assert.StartsWith(GameConfig.GetString("MSGENHANCEOK"), GameUIMessageBox.Instance.m_txtOkBox.text);
            Host.Run(2);
            Assert.Null(panel.kItem); // the page is refreshed

            GameUIMessageBox.Instance.m_MsgOkBox.SetActive(false);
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
            Host.FillSceneReferences(panel.IdentifyTip.AddComponent<IdentifyTip>());
            InvGameItem helm = ItemsKit.Give(1004);
            helm.m_HideEquipProperty = new Dictionary<int, int> { { 1, 5 } };
            panel.IdentifyTip.SetActive(false);
            Dictionary<int, int> rolled = new Dictionary<int, int> { { 1, 5 } };

            Answer(ITEM_OP_CODE.EQUIP_IDENTIFY, 1, new Dictionary<byte, object> { { 1, helm.ItemUID }, { 12, rolled }, { 32, new Dictionary<int, int>() } });
            Assert.True(RunUntil(() => helm.IsIdentify == 1));
            Assert.True(panel.IdentifyTip.activeSelf);
            Assert.Contains("Power 1  (10", panel.IdentifyTip.GetComponent<IdentifyTip>().Identify_detail.text); // below 10: shown as 1, ten stars

            Dictionary<int, int> rerolled = new Dictionary<int, int> { { 1, 3 }, { 2, 4 } };
            Answer(ITEM_OP_CODE.EQUIP_IDENTIFY, 1, new Dictionary<byte, object> { { 1, helm.ItemUID }, { 12, rerolled }, { 32, new Dictionary<int, int>() } });
            Assert.True(RunUntil(() => helm.m_HideEquipProperty == rerolled));
        }
    }
}
