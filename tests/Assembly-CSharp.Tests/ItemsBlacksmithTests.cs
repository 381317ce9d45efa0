/*
 * Opens the blacksmith through the main menu status after EnterWithTheBag has loaded the server's
 * item list, then changes pages with Btn_Fixpanel tabs and clicks rows and buttons as the UI
 * would. Press builds a new tab object on each call, Row finds an item's row by its uid, and Click
 * presses a button and then confirms the message box it opens. Requests are read as operation 180
 * with the item op code in parameter 0. Each test ends with NoPartMissing, which fails on
 * exceptions the scripts logged.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace AssemblyCSharp.Tests
{
    // The blacksmith, opened from the main menu of the city with the server's bag: repairing one or everything worn,
    // and the dismantle, chip combine and convert pages.
    public class ItemsBlacksmithTests : ItemsStartTest
    {
        static UIFixPanel OpenTheBlacksmith()
        {
            UIFixPanel smith = UIFixPanel.Instance;
            // Switching the main menu to E_BLACKSMITH is what brings up the panel's first page.
            GameUIMainMenu.Instance.SetCurStatue(GameUIMainMenu.E_UISTATUS.E_BLACKSMITH);
            return smith;
        }

        static void Press(Btn_Fixpanel.Btn_fix page)
        {
            GameObject tab = new GameObject(page.ToString());
            tab.AddComponent<Btn_Fixpanel>().Btn_FixType = page;
            tab.SendMessage("OnClick");
        }

        // the row of that item in a page's list
        static GameObject Row(GameObject list, int uid)
        {
            // First throws when no row has that uid, so a missing row fails the test at once.
            return list.GetComponentsInChildren<UIFixSlot>().First(row => row.slot == uid).gameObject;
        }

        static void Click(GameObject button)
        {
            button.SendMessage("OnClick");
            GameUIMessageBox.Instance.DoBtnYes();
        }

        [Fact]
        public void RepairPageListsTheDamagedAndRepairsAllOrTheChosenOne()
        {
            // Uid 11 is worn, uids 12 and 13 lie in bag slots 0 and 1.
            EnterWithTheBag(ItemsKit.Item(11, 1001, 1, 0, true), ItemsKit.Item(12, 1003, 1, 0), ItemsKit.Item(13, 1004, 1, 1));
            InvGameItem worn = Hero.MyHero.myRoleData.Equipments[0];
            worn.ItemInternalLevel = 10;
            // The worn item and the helm start at full durability and the bagged armour at 10, so
            // the first list has a single row.
            worn.CurDurability = worn.baseItem.durabilityValue;
            InvGameItem bagged = Hero.MyHero.HeroBackpack.GetItemByUID(12);
            bagged.CurDurability = 10;
            InvGameItem helm = Hero.MyHero.HeroBackpack.GetItemByUID(13);
            helm.CurDurability = helm.baseItem.durabilityValue;
            UIFixPanel smith = OpenTheBlacksmith();
            Assert.True(smith.Fix_panel.activeSelf);
            Assert.Equal(1, smith.ItemList_fix.transform.childCount);
            smith.Btn_Fix_all.SendMessage("OnClick"); // nothing worn needs repair: the button stays off
            Assert.False(GameUIMessageBox.Instance.m_MsgBoxPanel.activeSelf);

            // Now the worn item is damaged too; pressing the tab rebuilds the list, and the coin
            // label shows the 100000 gold EnterWithTheBag set.
            worn.CurDurability = 50;
            Press(Btn_Fixpanel.Btn_fix.fix);
            Assert.Equal(100000.ToString(), smith.lbl_Coins.text);
            Transform grid = smith.ItemList_fix.transform;
            Assert.Equal(2, grid.childCount); // the full helm is not listed
            Assert.Equal(bagged.ItemUID, grid.GetChild(0).GetComponent<UIFixSlot>().slot);
            // The bagged armour comes first and the worn item second, labelled "E".
            Assert.Equal("E", grid.GetChild(1).GetComponent<UIFixSlot>().label.text);

            // Clicking a row makes its item kItem and opens the left-side detail.
            grid.GetChild(0).gameObject.SendMessage("OnClick");
            Assert.Same(bagged, smith.kItem);
            Assert.True(UIFixLeftShowPanel.Instance.LeftShow_Fix.activeSelf);
            // Repairing one item sends REPAIR_EQUIP with that item's uid in parameter 1.
            Click(smith.Btn_Fix_one);
            Assert.True(RunUntil(() => LastSent(180) != null && (byte)LastSent(180).Parameters[0] == (byte)ITEM_OP_CODE.REPAIR_EQUIP));
            Assert.Equal(bagged.ItemUID, LastSent(180).Parameters[1]);
            Assert.True(RunUntil(() => grid.childCount == 1)); // the stand-in's echo: the armour repaired

            // The last op 180 is already a REPAIR_EQUIP, so the send count is taken first to be
            // sure a new request went out; repair-all sends uid 0.
            int sent = Peer.SentOperations.Count;
            Click(smith.Btn_Fix_all);
            Assert.True(RunUntil(() => Peer.SentOperations.Count > sent && (byte)LastSent(180).Parameters[0] == (byte)ITEM_OP_CODE.REPAIR_EQUIP));
            Assert.Equal(0, LastSent(180).Parameters[1]);
            ItemsKit.NoPartMissing();
        }

        [Fact]
        public void ChipCombineDismantleAndConvertPagesListTheirItemsAndThePreviewShowsWhatIsMissing()
        {
            // Four of chip 430001 in bag slot 0, an armour in slot 1, and ten of chip 430002 in
            // slot 2.
            EnterWithTheBag(ItemsKit.Item(11, 430001, 4, 0), ItemsKit.Item(12, 1003, 1, 1), ItemsKit.Item(13, 430002, 10, 2));
            InvGameItem chips = Hero.MyHero.HeroBackpack.GetItemByUID(11);
            UIFixPanel smith = OpenTheBlacksmith();

            Press(Btn_Fixpanel.Btn_fix.dispart);
            Assert.True(smith.Dispart_panel.activeSelf);
            Assert.Equal(1, smith.ItemList_dispart.transform.childCount); // the armour, not the chips
            smith.ItemList_dispart.transform.GetChild(0).gameObject.SendMessage("OnClick");
            Assert.Equal(12, smith.kItem.ItemUID);
            Assert.True(smith.m_DispartShow_Left.LeftShow_Dispart.activeSelf);

            // The Qupdate and Lupdate pages each list one item.
            Press(Btn_Fixpanel.Btn_fix.Qupdate);
            Assert.Equal(1, smith.ItemList_Qupdate.transform.childCount); // the armour chips
            Press(Btn_Fixpanel.Btn_fix.Lupdate);
            Assert.Equal(1, smith.ItemList_Lupdate.transform.childCount);

            Press(Btn_Fixpanel.Btn_fix.combine);
            // The combine page lists both chip stacks.
            Assert.Equal(2, smith.ItemList_combine.transform.childCount);
            Row(smith.ItemList_combine, 11).SendMessage("OnClick");
            UICombineShowPanel preview = UICombineShowPanel.Instance;
            Assert.Same(chips, smith.kItem);
            Assert.Equal("[ed1c24]4/10", preview.itemNum.text); // quality 2 needs 10
            Assert.Contains("[f6ff00]18000G[-]", preview.Details.text); // 2000 + 2000 x (level 1 + 1) x 4
            Assert.Contains("[f6ff00]10-19", preview.Details.text);

            // setdata refreshes the preview without a click: 10 of 10 chips but 17999 gold, one
            // short of 18000, so the cost turns red, dissatisfy starts red and CheckCombineBtn
            // refuses.
            chips.CountOfStack = 10;
            Hero.MyHero.myRoleData.Gold = 17999;
            preview.setdata(chips);
            Assert.Equal("10/10", preview.itemNum.text);
            Assert.Contains("[ed1c24]18000\n", preview.Details.text);
            Assert.StartsWith("[ed1c24]", preview.dissatisfy.text);
            Assert.False(UIFixCalculate.CheckCombineBtn(chips));

            // The wing chips cost 200 diamonds, and VipGold 200 covers them, so dissatisfy is
            // empty.
            Hero.MyHero.VipGold = 200;
            Row(smith.ItemList_combine, 13).SendMessage("OnClick"); // the wing chips
            Assert.Contains("[f6ff00]200" + GameConfig.GetString("LBL_DIAMOND"), preview.Details.text);
            Assert.Equal(string.Empty, preview.dissatisfy.text);
            // Confirming the combine sends OP_INSERT on op 180.
            Click(smith.Btn_Combine);
            Assert.True(RunUntil(() => LastSent(180) != null && (byte)LastSent(180).Parameters[0] == (byte)ITEM_OP_CODE.OP_INSERT));
            ItemsKit.NoPartMissing();
        }
    }
}
