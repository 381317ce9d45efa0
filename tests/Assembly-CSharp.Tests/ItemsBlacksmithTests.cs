using UnityEngine;
using Xunit;

namespace AssemblyCSharp.Tests
{
    // The blacksmith's repair page: the damaged items, and repairing one or everything worn.
    public class ItemsBlacksmithTests : HostTest
    {
        public ItemsBlacksmithTests()
        {
            ItemsKit.MakeHero();
            Connect();
        }

        public override void Dispose()
        {
            ItemsKit.Reset();
            base.Dispose();
        }

        static void Click(GameObject button)
        {
            button.SendMessage("OnClick");
            GameUIMessageBox.Instance.DoBtnYes();
        }

        [Fact]
        public void RepairPageListsTheDamagedAndRepairsAllOrTheChosenOne()
        {
            InvGameItem worn = ItemsKit.Wear(1001, 0);
            worn.ItemInternalLevel = 10;
            worn.CurDurability = 50;
            InvGameItem bagged = ItemsKit.Give(1003);
            bagged.CurDurability = 10;
            ItemsKit.Give(1004);
            PlaceMessageBox();
            Place<GameUIEquipment>();
            UIFixLeftShowPanel left = Place<UIFixLeftShowPanel>();
            ItemsKit.Wire(Host.FillSceneReferences(left.Data_NorDetail.AddComponent<UIEquipProperty>()));
            UIFixPanel smith = Place<UIFixPanel>();
            Host.FillSceneReferences(smith.Btn_Fix_one.AddComponent<Btn_FixTip>()).Type = Btn_FixTip.Btn_Fix_Tip.fixone;
            Host.FillSceneReferences(smith.Btn_Fix_all.AddComponent<Btn_FixTip>()).Type = Btn_FixTip.Btn_Fix_Tip.fixall;
            foreach (GameObject button in new[] { smith.Btn_Dispart, smith.Btn_Combine, smith.Btn_Qupdate, smith.Btn_Lupdate })
                Host.FillSceneReferences(button.AddComponent<Btn_FixTip>());
            smith.ItemList_fix.AddComponent<UIFixGrid>().m_template = ItemsKit.Prefab<UIFixSlot>();
            smith.ItemList_fix.AddComponent<UITable>();
            Host.Run(1);

            smith.SetShow(true);
            Assert.True(smith.Fix_panel.activeSelf);
            Assert.Equal(100000.ToString(), smith.lbl_Coins.text);
            Transform grid = smith.ItemList_fix.transform;
            Assert.Equal(2, grid.childCount); // the full helm is not listed
            Assert.Equal(bagged.ItemUID, grid.GetChild(0).GetComponent<UIFixSlot>().slot);
            Assert.Equal("E", grid.GetChild(1).GetComponent<UIFixSlot>().label.text);

            Click(smith.Btn_Fix_all);
            Assert.True(RunUntil(() => LastSent(180) != null && (byte)LastSent(180).Parameters[0] == (byte)ITEM_OP_CODE.REPAIR_EQUIP));
            Assert.Equal(0, LastSent(180).Parameters[1]);

            grid.GetChild(1).gameObject.SendMessage("OnClick");
            Assert.Same(worn, smith.kItem);
            Assert.True(left.LeftShow_Fix.activeSelf);
            int sent = Peer.SentOperations.Count;
            Click(smith.Btn_Fix_one);
            Assert.True(RunUntil(() => Peer.SentOperations.Count > sent && (int)LastSent(180).Parameters[1] == worn.ItemUID));
        }

        [Fact]
        public void FixButtonsStayOffWhenNothingWornNeedsRepair()
        {
            ItemsKit.Give(1003).CurDurability = 10;
            PlaceMessageBox();
            UIFixPanel smith = Place<UIFixPanel>();
            foreach (GameObject button in new[] { smith.Btn_Fix_one, smith.Btn_Fix_all, smith.Btn_Dispart, smith.Btn_Combine, smith.Btn_Qupdate, smith.Btn_Lupdate })
                Host.FillSceneReferences(button.AddComponent<Btn_FixTip>());
            smith.Btn_Fix_all.GetComponent<Btn_FixTip>().Type = Btn_FixTip.Btn_Fix_Tip.fixall;
            smith.ItemList_fix.AddComponent<UIFixGrid>().m_template = ItemsKit.Prefab<UIFixSlot>();
            smith.ItemList_fix.AddComponent<UITable>();
            Host.Run(1);

            smith.SetShow(true);
            smith.Btn_Fix_all.SendMessage("OnClick");

            Assert.False(GameUIMessageBox.Instance.m_MsgBoxPanel.activeSelf);
            Host.Run(5);
            Assert.DoesNotContain(Peer.SentOperations, o => o.OperationCode == 180);
        }

        [Fact]
        public void ChipCombinePreviewShowsTheChipsAndPriceStillMissing()
        {
            ItemsKit.Stock(430001, 102, "Armour Chip");
            ItemsKit.Stock(430002, 114, "Wing Chip");
            InvGameItem chips = ItemsKit.Give(430001, 4);
            UICombineShowPanel preview = Place<UICombineShowPanel>();
            Host.Run(1);

            preview.setdata(chips);
            Assert.Equal("[ed1c24]4/10", preview.itemNum.text); // quality 2 needs 10
            Assert.Contains("[f6ff00]18000G[-]", preview.Details.text); // 2000 + 2000 x (level 1 + 1) x 4
            Assert.Contains("[f6ff00]10-19", preview.Details.text);

            ItemsKit.Give(430001, 6);
            Hero.MyHero.myRoleData.Gold = 17999;
            preview.setdata(chips);
            Assert.Equal("10/10", preview.itemNum.text);
            Assert.Contains("[ed1c24]18000\n", preview.Details.text);
            Assert.StartsWith("[ed1c24]", preview.dissatisfy.text);
            Assert.False(UIFixCalculate.CheckCombineBtn(chips));

            InvGameItem wingChips = ItemsKit.Give(430002, 10);
            Hero.MyHero.VipGold = 200;
            preview.setdata(wingChips);
            Assert.Contains("[f6ff00]200" + GameConfig.GetString("LBL_DIAMOND"), preview.Details.text);
            Assert.Equal(string.Empty, preview.dissatisfy.text);
            Assert.True(UIFixCalculate.CheckCombineBtn(wingChips));
        }
    }
}
