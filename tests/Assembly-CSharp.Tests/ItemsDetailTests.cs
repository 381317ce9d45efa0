/*
 * Exercises the item detail pane, the mouse tip, the enchant table and the forge repair slot
 * against a hero that ItemsKit builds in the constructor. Each test places the UI components it
 * needs through Place, sets up items with ItemsKit.Give or Wear, and then reads the labels and
 * child objects those components fill in. Dispose clears the static
 * UIForgeStorageSlot.SelectedItem and resets ItemsKit before the base teardown, so a selection or
 * item left by one test does not carry over into the next.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

namespace AssemblyCSharp.Tests
{
    // What the item detail panes and tips show, and the legacy forge's client-side repair.
    public class ItemsDetailTests : HostTest
    {
        /// <summary>
        /// xUnit builds the class anew for every Fact, so each test starts with a fresh hero.
        /// </summary>
        public ItemsDetailTests()
        {
            ItemsKit.MakeHero();
        }

        public override void Dispose()
        {
            // SelectedItem is static and outlives the test instance, so the armour the repair test
            // selects would otherwise still be selected in later tests.
            UIForgeStorageSlot.SelectedItem = null;
            ItemsKit.Reset();
            base.Dispose();
        }

        [Fact]
        public void DetailPaneShowsTheSuitPiecesWornAndTheGems()
        {
            // The sword goes into slot 0 and the armour into slot 2, so two suit pieces are worn
            // and the helm is not; the green and grey colours checked below follow from that.
            InvGameItem sword = ItemsKit.Wear(1001, 0);
            ItemsKit.Wear(1003, 2);
            // Hole 0 holds gem 2002, listed as Enhance Stone, and hole 1 holds 1, which the pane
            // lists as a null entry for an empty hole.
            sword.m_HoleData[0] = 2002;
            sword.m_HoleData[1] = 1;
            Place<GameUIEquipment>();
            RegisterScenes();
            UIEquipProperty pane = Place<UIEquipProperty>(); // its grids as the start's table holds them

            pane.ShowItemDetails(sword, false);

            Assert.Equal(sword.nameHtml, pane.BaseTitleName.text);
            Assert.Contains("[0ac80a] Iron Sword\n", pane.SuitDetail.text);
            Assert.Contains("[0ac80a] Leather Armour\n", pane.SuitDetail.text);
            Assert.Contains("[949494] Steel Helm\n", pane.SuitDetail.text);
            Assert.Contains(ItemTipPanel.kRed, pane.SuitDetail.text);  // the two-piece bonus is on
            Assert.Contains("[949494]" + string.Format(GameConfig.GetString("TIPITEMSUITCOUNT"), 3), pane.SuitDetail.text); // the three-piece one not
            Assert.Contains(ItemTipPanel.kBlue + "     Strength +1\n", pane.SuitDetail.text);
            Assert.Contains("[949494] Vitality +1\n", pane.SuitDetail.text);
            UIInsetStoneGrids gems = pane.AddstoneGrids.GetComponent<UIInsetStoneGrids>();
            Assert.Equal(2, gems.stone_list.Count);    // the gem and the empty punched hole
            Assert.Equal("Enhance Stone", gems.stone_list[0].name);
            Assert.Null(gems.stone_list[1]);
            // The grid also has one child object per entry, the empty hole included.
            Assert.Equal(2, pane.AddstoneGrids.transform.childCount);

            // Say gives property 1 the display format "Power {0}", so the identify line below can
            // be matched as plain text.
            ItemsKit.Say(((EQUIP_PROPERTY)1).ToString(), "Power {0}");
            InvGameItem helm = ItemsKit.Give(1004);
            helm.IsIdentify = 1; // as the first identify answer leaves it: identified, no stars yet
            helm.m_HideEquipProperty = new Dictionary<int, int> { { 1, 5 } };
            pane.ShowItemDetails(helm, false);
            Assert.Contains("Power 1\n", pane.IdentifyDetail.text); // the small hidden property shown, without stars
        }

        [Fact]
        public void MouseTipShowsTheSuitPanelForSuitItemsAndFadesIn()
        {
            ItemTipPanel tip = Place<ItemTipPanel>();
            tip.transform.parent = new GameObject("UIRoot").transform;
            Host.Run(1);
            InvGameItem sword = ItemsKit.Give(1001);

            // The sword is a suit item, so SetItem turns on the suit panel and hides the plain
            // one; the potion further down does the reverse.
            tip.SetItem(sword);
            Assert.True(tip.m_itemPanelSuit.gameObject.activeSelf);
            Assert.False(tip.m_itemPanel.gameObject.activeSelf);
            Assert.Equal("[ffdc00]12", tip.m_itemPanelSuit.m_lblBaseValue.text);
            Assert.Contains("[949494] Steel Helm", tip.m_itemPanelSuit.m_lblSuitContent.text);
            // Right after SetItem, the suit panel's background keeps its default height scale.
            Assert.Equal(ItemTipPanel.m_defaultHeight, tip.m_itemPanelSuit.m_background.transform.localScale.y);
            // Sixty frames give the fade-in time to finish before the scale is checked.
            Host.Run(60);
            Assert.Equal(Vector3.one, tip.transform.localScale); // grown from 1.5 to full size

            InvGameItem potion = ItemsKit.Give(2001);
            tip.SetItem(potion);
            Assert.True(tip.m_itemPanel.gameObject.activeSelf);
            Assert.False(tip.m_itemPanelSuit.gameObject.activeSelf);
            // The potion shows no base value, so the label is left empty.
            Assert.Equal(string.Empty, tip.m_itemPanel.m_lblBaseValue.text);
            Assert.Contains("Restores a little health.", tip.m_itemPanel.m_lblContent.text);

            // Clear disables the icon and empties the content label, so the panel is ready for
            // another item.
            tip.m_itemPanel.Clear();
            Assert.False(tip.m_itemPanel.m_icon.enabled);
            Assert.Equal(string.Empty, tip.m_itemPanel.m_lblContent.text);
        }

        [Fact]
        public void EnchantTableListsTheArmourPropertiesForArmour()
        {
            // The enchant table starts with 11 row children, and RefreshTable switches them on or
            // off.
            EnchantTable table = ItemsKit.PlaceEnchantTable();
            Assert.Equal(11, table.transform.childCount);

            table.RefreshTable(InvGameItem.createNewItem(1003, 1));
            // The armour rows are the run of EQUIP_PROPERTY values from physical immunity to
            // debuff immunity inclusive, hence the last value minus the first plus one.
            int armourRows = EQUIP_PROPERTY.EQUIP_PROPERTY_DEBUFF_IMMUNITY - EQUIP_PROPERTY.EQUIP_PROPERTY_PHYICAL_IMMUNITY + 1;
            // Rows below that count must be active and the rest inactive, so the armour properties
            // fill the table from the top.
            for (int i = 0; i < 11; i++)
                Assert.Equal(i < armourRows, table.transform.GetChild(i).gameObject.activeSelf);
            Assert.Equal("Physical immunity", table.transform.GetChild(0).GetComponent<EnchantTableData>().m_Label.text);
            Assert.Equal("Debuff immunity", table.transform.GetChild(armourRows - 1).GetComponent<EnchantTableData>().m_Label.text);

            // A null item turns the rows off.
            table.RefreshTable(null);
            Assert.False(table.transform.GetChild(0).gameObject.activeSelf);
        }

        [Fact]
        public void RepairSlotRepairsTheSelectedItemForGoldHere()
        {
            // The message box is placed first because the repair click asks for the price through
            // it.
            PlaceMessageBox();
            InvGameItem armour = ItemsKit.Give(1003);
            armour.ItemLevel = 10;
            // Durability 25 is the worn state behind the 3/4 factor in the price below.
            armour.CurDurability = 25;
            UIForgeStorageSlot.SelectedItem = armour;
            GameObject repair = new GameObject("Repair");
            repair.AddComponent<UIRepairSlot>();

            // SendMessage invokes the slot's OnClick by name, as a click on it would.
            repair.SendMessage("OnClick");
            Assert.Equal("You need pay 2250 to repair Leather Armour", GameUIMessageBox.Instance.m_txtContent.text); // 100 x 10 x quality 2 x body 1.5 x 3/4 worn
            // Yes restores durability to the base maximum and takes the price from the hero's
            // 100000 gold.
            GameUIMessageBox.Instance.DoBtnYes();

            Assert.Equal(armour.baseItem.durabilityValue, armour.CurDurability);
            Assert.Equal(100000 - 2250, Hero.MyHero.Gold);
            GameUIMessageBox.Instance.m_MsgBoxPanel.SetActive(false);
            repair.SendMessage("OnClick"); // nothing left to repair
            Assert.False(GameUIMessageBox.Instance.m_MsgBoxPanel.activeSelf);
        }
    }
}
