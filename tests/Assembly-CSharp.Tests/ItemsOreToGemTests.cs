using System.Collections.Generic;
using UnityEngine;
using Xunit;

namespace AssemblyCSharp.Tests
{
    // The ore-to-gem exchange: pick an ore from the bag, pick its gem, type the amount, confirm.
    public class ItemsOreToGemTests : HostTest
    {
        public ItemsOreToGemTests()
        {
            ItemsKit.MakeHero();
            ItemsKit.Stock(450001, 103, "Iron Ore");
            Connect();
        }

        public override void Dispose()
        {
            ItemsKit.Reset();
            base.Dispose();
        }

        static void Press(Btn_OreToGemPanel.Btn_OreToGem type)
        {
            GameObject button = new GameObject(type.ToString());
            button.AddComponent<Btn_OreToGemPanel>().Btn_OTGType = type;
            button.SendMessage("OnClick");
        }

        [Fact]
        public void ChosenOreIsExchangedForTheTypedAmountOfItsGem()
        {
            ItemsKit.Give(450001, 5);
            ItemsKit.Give(2001);
            PlaceMessageBox();
            Place<GameUIEquipment>();
            UIOreToGemPanel panel = Place<UIOreToGemPanel>();
            ItemsKit.UsePrefab(ref panel.m_ShowGrid.m_template, ItemsKit.Prefab<OreToGemSlot>());
            panel.m_ShowGrid.gameObject.AddComponent<UITable>();
            ItemsKit.Wire(Host.FillSceneReferences(panel.m_LeftShow.Data_NorDetail.AddComponent<UIEquipProperty>()));
            panel.m_TargetSelect.gameObject.AddComponent<BoxCollider>();
            Host.Run(1);

            panel.SetShow(true);
            Assert.Equal(1, panel.m_ShowGrid.transform.childCount); // the ore, not the potion
            OreToGemSlot oreSlot = panel.m_ShowGrid.transform.GetChild(0).GetComponent<OreToGemSlot>();
            Assert.Equal("5", oreSlot.label.text);

            Press(Btn_OreToGemPanel.Btn_OreToGem.OTG_ToGem); // nothing chosen yet
            Assert.True(GameUIMessageBox.Instance.m_MsgOkBox.activeSelf);

            oreSlot.gameObject.SendMessage("OnClick");
            Assert.True(oreSlot.UIcheck.enabled);
            Press(Btn_OreToGemPanel.Btn_OreToGem.OTG_OreInIcon);
            Assert.True(panel.HoleItem.enabled);
            Assert.Equal(new List<string> { GameConfig.GetString("PleaseChoose"), "Enhance Stone" }, panel.m_TargetSelect.items);
            panel.gameObject.SendMessage("OnTargetSelect", "Enhance Stone");

            Press(Btn_OreToGemPanel.Btn_OreToGem.OTG_ToGem);
            Assert.True(GameUIMessageBox.Instance.m_inputBoxPanel.activeSelf);
            GameUIMessageBox.Instance.m_inputBox.text = "3";
            GameUIMessageBox.Instance.DoInputBox(true);
            GameUIMessageBox.Instance.DoBtnYes();

            Assert.True(RunUntil(() => LastSent(157) != null));
            Dictionary<byte, object> request = LastSent(157).Parameters;
            Assert.Equal(2, request[(byte)ExchangeCode.MSG_EXCHANGE_ID]);
            Assert.Equal(450001, request[(byte)ExchangeCode.MSG_SHOP_ID]);
            Assert.Equal(3, request[(byte)ExchangeCode.MSG_ITEM_AMOUNT]);
            Assert.Equal(1, request[(byte)ExchangeCode.MSG_SHOP_TYPE]);

            int sent = Peer.SentOperations.Count;
            Press(Btn_OreToGemPanel.Btn_OreToGem.OTG_ToGem); // more than the bag holds
            GameUIMessageBox.Instance.m_inputBox.text = "6";
            GameUIMessageBox.Instance.DoInputBox(true);
            GameUIMessageBox.Instance.DoBtnYes();
            Assert.True(GameUIMessageBox.Instance.m_MsgOkBox.activeSelf);
            Host.Run(5);
            Assert.Equal(sent, Peer.SentOperations.Count);
        }
    }
}
