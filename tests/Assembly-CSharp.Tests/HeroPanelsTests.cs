/*
 * Drives the hero's UI panels and the kite pet's network handling through the host. Each test
 * builds a hero or places scripts, runs frames with Host.Run or RunUntil, and then checks panel
 * state, sprite names, positions or requests. The constructor loads the config tables and
 * connects, so every test starts with tables loaded and a live game. Dispose empties the hero
 * singleton, the static backpack-tab registry and the kite tables before the base teardown,
 * because statics outlive a test in the same process. Requests are read back through
 * HeroTests.Sent, and server answers are injected with Peer.ServerRespond.
 */
using System.Collections;
using System.Collections.Generic;
using ExitGames.Client.Photon;
using UnityEngine;
using Xunit;

namespace AssemblyCSharp.Tests
{
    // The hero's panels and the kite pet's messages, placed as the host places scripts.
    public class HeroPanelsTests : HostTest
    {
        public HeroPanelsTests()
        {
            HeroTablesTests.LoadConfig();
            Connect();
        }

        public override void Dispose()
        {
            // The hero singleton, the tab registry that active ButtonBackpackIndex scripts fill,
            // and the kite lists filled by the sprite-detail answer are static. Clearing them here
            // means the next test's Count and ContainsKey checks start from empty.
            Hero.mInstance = null;
            ButtonBackpackIndex.ms_slots.Clear();
            KiteDatas.KITEDATA_list.Clear();
            KiteDatas.KiteSkills.Clear();
            // The base teardown runs last, so the disconnect and host reset come after these
            // statics are cleared.
            base.Dispose();
        }

        [Fact]
        public void CspRecoveryAsksToPayThePriceOfTheLevelThenSendsIt()
        {
            Hero hero = HeroTests.MakeHero(1, 10);
            hero.CurCSP = 10;
            // CSPRecove 2 selects the row FindByRecoverTime(2), whose costs are 30, 60 and 150.
            // RecoverCSP's argument indexes that array, so 2 gives 150 and 1 gives 60.
            hero.CSPRecove = 2;
            hero.VipGold = 100;
            // The box's buttons get their MessageBoxButton components by hand. The later
            // SendMessage("OnClick") on m_Yes needs a component that has OnClick.
            GameUIMessageBox box = Place<GameUIMessageBox>();
            YesNoButton(box.m_Yes, MessageBoxButton.MSGBOXBUTTONTYPE.BUTTONYES);
            YesNoButton(box.m_No, MessageBoxButton.MSGBOXBUTTONTYPE.BUTTONNO);
            GameUICSP csp = Place<GameUICSP>();
            // Two frames let the placed scripts run their Start before the panel is shown.
            Host.Run(2);
            csp.SetShow(true);

            csp.RecoverCSP(2); // 150 > 100 diamonds
            Assert.True(box.m_notEnoughMoneyBox.activeSelf);
            // The warning box is closed first, so the next check sees the confirm panel and not
            // the leftover warning.
            box.CloseNotEnoughMoneyBox();

            csp.RecoverCSP(1); // second level costs 60 at the third recovery
            Assert.True(box.m_MsgBoxPanel.activeSelf);
            Assert.Equal(string.Format(GameConfig.GetString("CSP_RECOVER_COST"), 60), box.m_txtContent.text);
            // Confirming sends the recovery request, and its parameter 1 carries the level that
            // was asked for.
            box.m_Yes.SendMessage("OnClick");
            Assert.Equal(1, HeroTests.Sent(188).Parameters[1]);

            csp.RecoverCSP(1); // a second recovery before the server's answer is not asked for again
            Assert.False(box.m_MsgBoxPanel.activeSelf);
        }

        // the box's buttons as its prefab holds them
        static void YesNoButton(GameObject go, MessageBoxButton.MSGBOXBUTTONTYPE type)
        {
            // Adds the button script with its type, and fills label with a UILabel on the same
            // object so the button's label field is not null.
            MessageBoxButton button = go.AddComponent<MessageBoxButton>();
            button.btnType = type;
            button.label = go.AddComponent<UILabel>();
        }

        [Fact]
        public void BackpackTabClickSelectsItsPage()
        {
            GameObject[] tabs = new GameObject[3];
            for (int i = 0; i < 3; i++)
            {
                tabs[i] = new GameObject("Tab" + i);
                // Each tab is inactive while its fields are set and is activated afterwards, so
                // its enable-time code already sees indexOfBag and m_background. Activation is
                // also what puts the tab into ms_slots, and deactivation takes it out again.
                tabs[i].SetActive(false);
                ButtonBackpackIndex tab = tabs[i].AddComponent<ButtonBackpackIndex>();
                tab.indexOfBag = i;
                tab.m_background = new GameObject("Bg" + i).AddComponent<UISprite>();
                tabs[i].SetActive(true);
            }
            // Tab 0 starts selected. Sprite names are numbered from 1, so tab i uses button_{i+1},
            // with _down while it is selected.
            Assert.Equal("button_1_down", tabs[0].GetComponent<ButtonBackpackIndex>().m_background.spriteName);

            // The click sets the hero's bag page and relights every registered tab: tab 0 goes
            // back to button_1 and tab 2 becomes button_3_down.
            tabs[2].SendMessage("OnClick");
            Assert.Equal(2, Hero.MyHero.CurIndexOfBagForBackpack);
            Assert.Equal("button_1", tabs[0].GetComponent<ButtonBackpackIndex>().m_background.spriteName);
            Assert.Equal("button_3_down", tabs[2].GetComponent<ButtonBackpackIndex>().m_background.spriteName);
            // Deactivating a tab drops its key from the static registry.
            tabs[1].SetActive(false);
            Assert.False(ButtonBackpackIndex.ms_slots.ContainsKey(1));
        }

        [Fact]
        public void SoulLiquidMovesTowardsItsRateAtItsSpeed()
        {
            SoulLiquid liquid = Place<SoulLiquid>();
            liquid.m_MinPos = new GameObject("Min").transform; // the gauge's ends lie outside the moving marker
            liquid.m_MaxPos = new GameObject("Max").transform;
            // With Min at the origin and Max at y 100, a rate r puts the marker at y = 100·r.
            liquid.m_MaxPos.position = new Vector3(0, 100, 0);
            liquid.m_Speed = 1f;
            // The marker starts at rate 0, which is y 0.
            liquid.SetRateImmediately(0f);
            liquid.SetDestRate(2f); // clamped to 1
            Host.Run(15); // half a second
            // At speed 1 per second, half a second moves the rate by about 0.5, so y lands near
            // 50. The 40–60 range absorbs frame timing.
            Assert.InRange(liquid.transform.position.y, 40f, 60f);
            Host.Run(30);
            // Thirty more frames, about one second, are more than enough to reach rate 1, and the
            // marker stops at the clamped destination, y 100.
            Assert.Equal(100f, liquid.transform.position.y, 3);
        }

        [Fact]
        public void SpriteDetailAnswerFillsTheKiteData()
        {
            Hero hero = HeroTests.MakeHero(1, 10);
            // NetMsgHandler is placed so that the injected answer below is dispatched to the
            // sprite handler.
            Place<NetMsgHandler>();
            SpriteMsgHandler.Instance.RequestSpriteDetail();
            // The request carries byte 1 in parameter 0, and the answer below uses the same byte
            // in its key 0.
            Assert.Equal((byte)1, HeroTests.Sent(145).Parameters[0]);

            Hashtable level = new Hashtable();
            // Level keys run from 4 to 16, each holding ten times its key (4→40 … 16→160).
            for (byte k = 4; k <= 16; k++) level[k] = (int)k * 10;
            Hashtable skill = new Hashtable { { (byte)20, 9001 }, { (byte)21, 5 }, { (byte)22, 1 }, { (byte)23, 5 }, { (byte)2, 1 } };
            Peer.ServerRespond(new OperationResponse
            {
                OperationCode = 145,
                Parameters = new Dictionary<byte, object>
                {
                    { 0, (byte)1 }, { 33, 560001 }, { 34, 3 }, { 35, 10 }, { 24, level }, { 26, new Hashtable { { 1, skill } } },
                },
            });
            Assert.True(RunUntil(() => KiteDatas.KITEDATA_list.Count == 1, 30));
            // m_Atk 110 is the value put under level key 11.
            Assert.Equal(110, KiteDatas.KITEDATA_list[0].m_Atk);
            // The max level comes from parameter 35, the only 10 in the answer.
            Assert.Equal(10, KiteDatas.m_nMaxLevel);
            // Skill 9001 is keyed by its id from key 20. The exp 5 matches keys 21 and 23 alike,
            // so this check can't tell which of them is read.
            Assert.Equal(5, KiteDatas.KiteSkills[9001].m_nExp);

            // The box is placed after the first answer, so only the error answer below writes into
            // its OK text.
            GameUIMessageBox box = PlaceMessageBox();
            Peer.ServerRespond(new OperationResponse { OperationCode = 145,
                Parameters = new Dictionary<byte, object> { { 0, (byte)9 }, { 1, (byte)SPRITE_MSG_RESULT.ESMR_MAXLEVEL } } });
            Assert.True(RunUntil(() => box.m_txtOkBox.text == "The spirit is already at the highest level."));
        }
    }
}
