/*
 * Drives the ore-to-gem panel through its buttons. The grid lists only ore from the bag. Choosing
 * an ore, moving it into the icon and picking a target gem from m_TargetSelect enables the
 * exchange. The exchange asks for an amount, confirms with yes and sends an op 157 request.
 * Pressing exchange with nothing chosen, or asking for more than the stack holds, ends in an OK
 * box and no request.
 */
using System.Collections.Generic;
using System.Linq;
using ExitGames.Client.Photon;
using UnityEngine;
using Xunit;

namespace AssemblyCSharp.Tests
{
    // The ore-to-gem exchange: pick an ore from the bag, pick its gem, type the amount, confirm.
    public class ItemsOreToGemTests : ItemsStartTest
    {
        /// <summary>
        /// Makes a throwaway button set to the given action and fires OnClick as a click would.
        /// </summary>
        static void Press(Btn_OreToGemPanel.Btn_OreToGem type)
        {
            GameObject button = new GameObject(type.ToString());
            button.AddComponent<Btn_OreToGemPanel>().Btn_OTGType = type;
            button.SendMessage("OnClick");
        }

        [Fact]
        public void ChosenOreIsExchangedForTheTypedAmountOfItsGem()
        {
            EnterWithTheBag(ItemsKit.Item(11, 450001, 5, 0), ItemsKit.Item(12, 2001, 1, 1));
            UIOreToGemPanel panel = UIOreToGemPanel.Instance;
            GameUIMainMenu.Instance.SetCurStatue(GameUIMainMenu.E_UISTATUS.E_ORETOGEM);
            Assert.Equal(1, panel.m_ShowGrid.transform.childCount); // the ore, not the potion
            OreToGemSlot oreSlot = panel.m_ShowGrid.transform.GetChild(0).GetComponent<OreToGemSlot>();
            // The ore slot shows its stack count, 5.
            Assert.Equal("5", oreSlot.label.text);

            Press(Btn_OreToGemPanel.Btn_OreToGem.OTG_ToGem); // nothing chosen yet
            Assert.True(GameUIMessageBox.Instance.m_MsgOkBox.activeSelf);

            oreSlot.gameObject.SendMessage("OnClick");
            Assert.True(oreSlot.UIcheck.enabled);
            Press(Btn_OreToGemPanel.Btn_OreToGem.OTG_OreInIcon);
            // Moving the ore into the icon enables the target list, which offers the ore's gems
            // after a prompt entry.
            Assert.True(panel.HoleItem.enabled);
            Assert.True(panel.m_TargetSelect.collider.enabled);
            Assert.Equal(new List<string> { GameConfig.GetString("PleaseChoose"), "Enhance Stone" }, panel.m_TargetSelect.items);
            // The target is chosen by its text, as the popup's selection would send it.
            panel.gameObject.SendMessage("OnTargetSelect", "Enhance Stone");

            Press(Btn_OreToGemPanel.Btn_OreToGem.OTG_ToGem);
            Assert.True(GameUIMessageBox.Instance.m_inputBoxPanel.activeSelf);
            GameUIMessageBox.Instance.m_inputBox.text = "3";
            GameUIMessageBox.Instance.DoInputBox(true);
            GameUIMessageBox.Instance.DoBtnYes();

            Assert.True(RunUntil(() => Exchanges().Any()));
            Dictionary<byte, object> request = Exchanges().Single().Parameters;
            // Exchange id 2 with the ore's id as shop id, the typed amount 3 and shop type 1.
            Assert.Equal(2, request[(byte)ExchangeCode.MSG_EXCHANGE_ID]);
            Assert.Equal(450001, request[(byte)ExchangeCode.MSG_SHOP_ID]);
            Assert.Equal(3, request[(byte)ExchangeCode.MSG_ITEM_AMOUNT]);
            Assert.Equal(1, request[(byte)ExchangeCode.MSG_SHOP_TYPE]);
            ItemsKit.NoPartMissing();

            // 6 is more than the five ore held, so the request count stays at one.
            Press(Btn_OreToGemPanel.Btn_OreToGem.OTG_ToGem); // more than the bag holds
            GameUIMessageBox.Instance.m_inputBox.text = "6";
            GameUIMessageBox.Instance.DoInputBox(true);
            GameUIMessageBox.Instance.DoBtnYes();
            Assert.True(GameUIMessageBox.Instance.m_MsgOkBox.activeSelf);
            Host.Run(5);
            Assert.Single(Exchanges());
        }

        // the exchanges asked (op 157 with an exchange id; the New Year page asks its list by the same op)
        static IEnumerable<SentOperation> Exchanges()
        {
            // The exchange id key tells exchange requests apart from other op 157 traffic.
            return Peer.SentOperations.Where(o => o.OperationCode == 157 && o.Parameters.ContainsKey((byte)ExchangeCode.MSG_EXCHANGE_ID));
        }
    }
}
