/*
 * Drives the public zone's main menu, the in-level HUD, the hint ticker and a few small UI scripts
 * through the host. Most tests build a hero with HeroTests.MakeHero and place the menu's UI root
 * with PlaceMainMenu. They then click buttons made by Prepared, or call SetCurStatue, and check
 * which panel roots are active, what the message box says and which requests reach the peer. The
 * first test instead walks the full login into the main city and collects every script exception
 * with Thrown, apart from a fixed list. Dispose puts back the global switches these tests can
 * change.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

namespace AssemblyCSharp.Tests
{
    // The main menu of the public zone: its state router and button dispatcher, the hint ticker, and the HUD's shortcut buttons.
    public class HudMenuTests : HostTest
    {
        public HudMenuTests()
        {
            // Only the tables are loaded here, and tests that need the server call Connect
            // themselves.
            HeroTablesTests.LoadConfig();
        }

        public override void Dispose()
        {
            Hero.mInstance = null;
            // Time scale, player input, the unlocks set by the test buttons, the room flag and
            // Unity's network message queue are global. Left changed, they would start later tests
            // paused, unlocked or with input off.
            Time.timeScale = 1f;
            PlayerInput.ms_active = true;
            UnLock_Datas.Instance.ClearAllUnlocks();
            MultiplayManager.Instance.IsInRoom = false;
            Network.isMessageQueueRunning = true;
            base.Dispose();
        }

        // the public zone's UI root as the start holds it: the menu with every panel its router hides or shows
        internal static GameUIMainMenu PlaceMainMenu()
        {
            RegisterScenes();
            // Instantiating the prefab creates the menu and every panel under it, and one frame
            // lets them set their Instance fields before the menu's is returned.
            UnityEngine.Object.Instantiate(Resources.Load("UIRootPublicZone"));
            Host.Run(1);
            return GameUIMainMenu.Instance;
        }

        // Every state of the main menu in the main city, and of the HUD in the forest road, entered from the start: the UI
        // roots hold each part that a state reaches. What throws still waits for what the server or the player gives first
        // (the prize prices, an NPC or a story), or is a handler reading the stand-in's echo.
        [Fact]
        public void MainMenuAndHudOpenEveryStateInTheCityAndInTheForestRoad()
        {
            // These are Class.method names that Thrown may report and that this test accepts. They
            // are removed from the result before Assert.Empty.
            string[] unprepared = { "GameUIGaQia.SetCoin", "GameUIDialog.Refresh", "GameUIScore.Refresh" };
            // The whole walk runs inside Thrown, so every exception logged along the way is
            // collected.
            Assert.Empty(Thrown(() =>
            {
                EnterTheMainCity();
                foreach (GameUIMainMenu.E_UISTATUS state in Enum.GetValues(typeof(GameUIMainMenu.E_UISTATUS)))
                {
                    // Each state is entered through SendMessage, with one frame after it. Only the
                    // friend and zone states have their roots checked.
                    GameUIMainMenu.Instance.SendMessage("SetCurStatue", state);
                    Host.Run(1);
                    if (state == GameUIMainMenu.E_UISTATUS.E_FRIEND) Assert.True(GameUIFriend.Instance.m_uiRoot.activeSelf);
                    if (state == GameUIMainMenu.E_UISTATUS.E_PUBLICZONE) Assert.True(GameUIZone.Instance.m_uiRoot.activeSelf);
                }
                GameUIMainMenu.Instance.SetCurStatue(GameUIMainMenu.E_UISTATUS.E_ONLINESHOP);
                InGameDummy tryOn = GameUIShop.Instance.m_dummy;
                // The test waits up to 10 frames for the try-on model to be dressed.
                // ShowAttributes then switches the view, and the model's collider is disabled.
                Assert.True(RunUntil(() => tryOn.CurrentDress != null, 10)); // the shop's try-on model, then its attributes instead
                GameUIShop.Instance.ShowAttributes();
                Assert.False(tryOn.GetComponent<Collider>().enabled);
                // Map 201 is the forest road, and the HUD's states are walked the same way there.
                EnterMap(201);
                foreach (GameUIHUD.E_UISTATUS state in Enum.GetValues(typeof(GameUIHUD.E_UISTATUS)))
                {
                    GameUIHUD.Instance.SendMessage("SetCurStatue", state);
                    Host.Run(1);
                    if (state == GameUIHUD.E_UISTATUS.E_MAINHUD) Assert.True(GameUIHUDChatBox.Instance.m_uiRoot.activeSelf);
                }
            }).Except(unprepared));
        }

        [Fact]
        public void MenuRouterShowsTheAskedPanelAfterHidingTheOthers()
        {
            Hero hero = HeroTests.MakeHero(1, 10);
            hero.VipLevel = 3;
            // VIP 3 is set before the menu is placed, and the VIP panel later shows it as VIP3.
            GameUIMainMenu menu = PlaceMainMenu();
            Assert.Same(menu, GameUIMainMenu.Instance);

            // Each SetCurStatue hides the previous state's panel before showing the new one, and
            // the asserts below check each pair.
            menu.SetCurStatue(GameUIMainMenu.E_UISTATUS.E_PAUSE);
            Assert.True(GameUIPause.Instance.m_rootUI.activeSelf);

            menu.SetCurStatue(GameUIMainMenu.E_UISTATUS.E_SHOWVIP);
            Assert.False(GameUIPause.Instance.m_rootUI.activeSelf);
            Assert.True(UIVIPPanel.Instance.m_rootUI.activeSelf);
            Assert.Equal("VIP3", UIVIPPanel.Instance.m_lblVipLevel.text);

            menu.SetCurStatue(GameUIMainMenu.E_UISTATUS.E_EQUIPMENT); // the character root with its tab lit
            Assert.False(UIVIPPanel.Instance.m_rootUI.activeSelf);
            Assert.True(GameUIEquipment.Instance.m_characterRootUI.activeSelf);
            Assert.True(GameUIChooseIcon.instance.chooseIcon[(int)GameUIChooseIconType.Character].activeSelf);

            // E_GAMESTART records the status and hides the character root, and shows no panel of
            // its own in these checks.
            menu.SetCurStatue(GameUIMainMenu.E_UISTATUS.E_GAMESTART);
            Assert.Equal(GameUIMainMenu.E_UISTATUS.E_GAMESTART, menu.mCurStatus);
            Assert.False(GameUIEquipment.Instance.m_characterRootUI.activeSelf);
        }

        static MainMenuButton MenuButton(MainMenuButton.E_MPBUTTON_TYPE type)
        {
            // The type is set inside Prepared, before the button is activated, so its wake-up code
            // already sees it. The VIP button's label text comes out as "VIP".
            return Prepared<MainMenuButton>(b => b.mType = type);
        }

        [Fact]
        public void MenuButtonsOpenTheirPanelsAndRefuseWhatIsClosedHere()
        {
            Hero hero = HeroTests.MakeHero(1, 10);
            GameUIMainMenu menu = PlaceMainMenu();
            GameUIMessageBox box = GameUIMessageBox.Instance;

            MenuButton(MainMenuButton.E_MPBUTTON_TYPE.SHOWSKILL).OnClick(); // out of the public zone: skills are learnt in the zone only
            Assert.True(box.m_MsgOkBox.activeSelf);
            Assert.Equal(GameConfig.GetString("SKILL_LIMIT_ZONE"), box.m_txtOkBox.text);

            MainMenuButton vip = MenuButton(MainMenuButton.E_MPBUTTON_TYPE.SHOW_PlAYERVIP);
            Assert.Equal("VIP", vip.m_lblText.text);
            // A disabled button ignores the click, so the VIP panel stays hidden.
            vip.SetDisable(true);
            vip.OnClick();
            Assert.False(UIVIPPanel.Instance.m_rootUI.activeSelf);
            vip.SetDisable(false);
            vip.OnClick();
            Assert.Equal(GameUIMainMenu.E_UISTATUS.E_SHOWVIP, menu.mCurStatus);
            Assert.True(UIVIPPanel.Instance.m_rootUI.activeSelf);

            MenuButton(MainMenuButton.E_MPBUTTON_TYPE.SHOW_PVP).OnClick(); // the server keeps PVP rooms closed
            Assert.Equal(GameConfig.GetString("UI_NOFUNCTION"), box.m_txtOkBox.text);
            Assert.True(UIVIPPanel.Instance.m_rootUI.activeSelf);
            // With the PVP_ROOM bit set, the same button opens the PVP main state and hides the
            // VIP panel.
            hero.IsPVP = (int)TW_VER_OPEN.PVP_ROOM;
            MenuButton(MainMenuButton.E_MPBUTTON_TYPE.SHOW_PVP).OnClick();
            Assert.Equal(GameUIMainMenu.E_UISTATUS.E_PVPMAIN, menu.mCurStatus);
            Assert.False(UIVIPPanel.Instance.m_rootUI.activeSelf);
        }

        [Fact]
        public void MenuButtonLeavesTheDungeonAfterConfirmingAndReturnsToTheTown()
        {
            Connect();
            Hero hero = HeroTests.MakeHero(1, 10);
            hero.LastLoginMapID = 101;
            PlaceMainMenu();
            GameUIMessageBox box = GameUIMessageBox.Instance;
            // An object with this clone name is hidden by leaving and stays shown when the player
            // refuses.
            GameObject joystick = new GameObject("Joystick(Clone)");

            MainMenuButton back = MenuButton(MainMenuButton.E_MPBUTTON_TYPE.BACKTOCHARACTER);
            back.OnClick();
            Assert.True(box.m_MsgBoxPanel.activeSelf);
            Assert.Equal(GameConfig.GetString("UI_CONFIRM_LEAVE_GAME"), box.m_txtContent.text);
            box.m_No.SendMessage("OnClick");
            Assert.True(joystick.activeSelf);

            back.OnClick();
            // Yes hides the joystick, marks the level finished and turns player input off. The
            // enter-room request then waits for the camera fade.
            box.m_Yes.SendMessage("OnClick");
            Assert.False(joystick.activeSelf);
            Assert.True(hero.m_curLevelFinish);
            Assert.False(PlayerInput.ms_active);
            back.SendMessage("CameraFadeInOk"); // the camera has faded out
            Assert.True(RunUntil(() => LastSent(179) != null, 10));
            // The enter-room request names LastLoginMapID 101 in parameter 1.
            Assert.Equal(101, LastSent(179).Parameters[1]);
        }

        [Fact]
        public void MenuButtonInTheZoneGoesBackToTheRoleList()
        {
            Connect();
            HeroTests.MakeHero(1, 10);
            PlaceMainMenu();
            // With the zone controller placed, the back button asks QUIT_CONFIRM instead of the
            // leave-game question.
            Place<PublicZoneController>();
            Host.Run(1);
            GameUIMessageBox box = GameUIMessageBox.Instance;
            MultiplayManager.Instance.IsInRoom = true;

            MenuButton(MainMenuButton.E_MPBUTTON_TYPE.BACKTOCHARACTER).OnClick();
            Assert.Equal(GameConfig.GetString("QUIT_CONFIRM"), box.m_txtContent.text);
            // The loading scene and the role-list scene are registered before confirming, so the
            // scene loads that follow Yes have something to load.
            Host.RegisterScene("Loading", typeof(LoadingController));
            Host.RegisterScene("Ayala", typeof(NetMsgHandler));
            box.m_Yes.SendMessage("OnClick");
            // Confirming leaves the room before the role-list request goes out.
            Assert.False(MultiplayManager.Instance.IsInRoom);
            Assert.True(RunUntil(() => LastSent(236) != null, 10)); // the server is asked for the role list
            Assert.True(RunUntil(() => Application.loadedLevelName == "Ayala", 20)); // through the loading screen
        }

        [Fact]
        public void HintTickerListsWhatTheHeroCanDoAndItsClickLeadsThere()
        {
            NetworkTests.Connect(); // through the login scene's kept network handler
            Hero hero = HeroTests.MakeHero(1, 25); // talent points to spend, no guild yet
            hero.RemainTalentPoint = 2;
            PlaceMainMenu();
            ShowTipsXX tips = ShowTipsXX.Instance;
            SpringPosition slide = tips.m_TipShowPanel.GetComponent<SpringPosition>();
            // With no hint to show, the panel's spring target is (240, 0, 0), off to the side.
            // Vector3.zero slides it in.
            Assert.Equal(new Vector3(240f, 0f, 0f), slide.target); // nothing to tell: slid away

            MultiplayManager.Instance.UpdateEvent(); // the menu has loaded (its root's event)
            Assert.True(RunUntil(() => LastSent(143) != null && LastSent(144) != null, 30));
            Host.Run(1);
            Assert.Equal((byte)1, LastSent(143).Parameters[0]); // the events are asked for
            Assert.Equal((byte)3, LastSent(144).Parameters[0]);
            // The talent-point hint shows first because RemainTalentPoint is 2.
            Assert.Equal("You have unused talent points.", tips.m_TipShowText.text);
            Assert.Equal(Vector3.zero, slide.target);

            Answer(144, new Dictionary<byte, object> { { 0, (byte)3 }, { 1, 1 } }); // the wild event is on; hints go by weight
            Assert.True(RunUntil(() => tips.HasTipsType(E_TIP_TYPE.ETT_ACTION) != null));
            // TipTextRight steps forward through m_AllTips, with one frame to redraw the label.
            tips.TipTextRight();
            Host.Run(1);
            Assert.Equal("Wild Hunt is open now.", tips.m_TipShowText.text);
            tips.TipTextRight();
            Host.Run(1);
            Assert.Equal("Join a guild, fight together with friends.", tips.m_TipShowText.text);
            // One step back returns to the Wild Hunt hint, which the click below acts on.
            tips.TipTextLeft();
            Host.Run(1);

            tips.OnClick(); // the event hint opens the activity panel and goes away
            Assert.True(UIActivityPanel.instance.rootObject.activeSelf);
            Host.Run(1);
            // The clicked event hint is removed, two hints remain, and the ticker falls back to
            // the talent hint.
            Assert.Equal(2, tips.m_AllTips.Count);
            Assert.Equal("You have unused talent points.", tips.m_TipShowText.text);

            hero.HeroBackpack.AddItem(InvGameItem.createNewItem(1001), false); // a sword got: it can be enhanced
            tips.TipTextRight();
            Host.Run(1);
            Assert.Equal("Your equipment can be enhanced.", tips.m_TipShowText.text);
            hero.HeroBackpack.AddItem(InvGameItem.createNewItem(520001), false); // an exchange ticket got: the Storekeeper takes it
            Assert.NotNull(tips.HasTipsType(E_TIP_TYPE.ETT_EXCHANGE));
        }

        [Fact]
        public void HintTickerRemindsOfTowerAndNianAttemptsAndDismissesThemOnClick()
        {
            Connect();
            Hero hero = HeroTests.MakeHero(1, 10);
            hero.SurvivalDailyTimes = 1;
            hero.NianDailyTimes = 2;
            ShowTipsXX tips = Place<ShowTipsXX>();
            // The SpringPosition is added before the first frame, so the ticker's slide has one to
            // drive.
            tips.m_TipShowPanel.AddComponent<SpringPosition>();
            Host.Run(1);

            // DoAllCheck is started by hand and given one frame. With one tower attempt and two
            // Nian attempts it lists the tower hint before the Nian hint.
            tips.StartCoroutine(tips.DoAllCheck());
            Host.Run(1);
            Assert.Equal(new[] { (int)E_TIP_TYPE.ETT_TOWER, (int)E_TIP_TYPE.ETT_NIAN }, tips.m_AllTips.ConvertAll(t => t.m_Type).ToArray());
            Assert.Equal("The tower still has attempts for you today.", tips.m_TipShowText.text);
            tips.OnClick(); // nothing to open: the hint just goes
            Host.Run(1);
            Assert.Equal("Nian is waiting to be fought today.", tips.m_TipShowText.text);
        }

        [Fact]
        public void HudShortcutsPauseGateTheWarehouseByVipAndCloseTheGame()
        {
            Connect();
            Hero hero = HeroTests.MakeHero(1, 10);
            hero.GameMapId = 201;
            // The text log and warehouse are placed beside the HUD, so the refusal text and the
            // warehouse root can be checked.
            GameUIHUD hud = HudMoreLevelTests.PlaceHud();
            GameUITextLog log = Place<GameUITextLog>();
            Place<GameUIWarehouse>();
            GameUIMessageBox box = GameUIMessageBox.Instance;
            Host.Run(1);
            HUDButton pause = Prepared<HUDButton>(b => b.btnType = HUDButton.HUDButtonType.SHOWHUDPAUSE);

            pause.OnClick();
            Assert.True(GameUIPause.Instance.m_rootUI.activeSelf);
            // The HUD goes back to its main state before the second pause click.
            hud.SetCurStatue(GameUIHUD.E_UISTATUS.E_MAINHUD);
            hero.SceneMapId = 401; // no pause on this map
            pause.OnClick();
            Assert.False(GameUIPause.Instance.m_rootUI.activeSelf);
            // This refusal goes to the text log's system line, not to the message box.
            Assert.Equal(GameConfig.GetString("UI_NOFUNCTION"), log.m_systemText.text);

            HUDButton warehouse = Prepared<HUDButton>(b => b.btnType = HUDButton.HUDButtonType.SHOWWAREHOUSE);
            warehouse.OnClick(); // VIP 0 has no remote warehouse
            Assert.True(box.m_MsgOkBox.activeSelf);
            Assert.Equal(GameConfig.GetString("WARN_BODYSHOP"), box.m_txtOkBox.text);
            Assert.False(GameUIWarehouse.Instance.m_uiRoot.activeSelf);
            // At VIP 3 the same button opens the remote warehouse.
            hero.VipLevel = 3;
            warehouse.OnClick();
            Assert.True(GameUIWarehouse.Instance.m_uiRoot.activeSelf);

            Prepared<HUDButton>(b => b.btnType = HUDButton.HUDButtonType.QUITAPPLICATION).OnClick();
            Assert.Equal(GameConfig.GetString("UI_CONFIRM_CLOSE_APPLICATION"), box.m_txtContent.text);
            // No keeps the connection. Yes below disconnects the game.
            box.m_No.SendMessage("OnClick");
            Assert.True(Game.Instance.Connected);
            Prepared<HUDButton>(b => b.btnType = HUDButton.HUDButtonType.QUITAPPLICATION).OnClick();
            box.m_Yes.SendMessage("OnClick");
            Assert.False(Game.Instance.Connected);
        }

        [Fact]
        public void TestButtonsOpenTheRewardPanelAndUnlockEveryFeature()
        {
            HeroTests.MakeHero(1, 10);
            PlaceMainMenu();
            // Features start locked in this test, and the reward button leaves them as they are.
            Assert.False(UnLock_Datas.Instance.IsFuncUnlock(UIUnLockBtn.UnLockID.ul_enhancepanel));

            Prepared<UIENHANCEBTNTEST>(b => b.mytype = UIENHANCEBTNTEST.type.getreward).SendMessage("OnClick");
            Assert.Equal(GameUIMainMenu.E_UISTATUS.E_GETREWARD, GameUIMainMenu.Instance.mCurStatus);
            Assert.True(GameGetRewardPanel.Instance.m_rootUI.activeSelf);

            Prepared<UIENHANCEBTNTEST>(b => b.mytype = UIENHANCEBTNTEST.type.firstBlood).SendMessage("OnClick");
            // firstBlood unlocks features, which is checked here on the enhance and skill panels.
            Assert.True(UnLock_Datas.Instance.IsFuncUnlock(UIUnLockBtn.UnLockID.ul_enhancepanel));
            Assert.True(UnLock_Datas.Instance.IsFuncUnlock(UIUnLockBtn.UnLockID.ul_skill));
        }

        [Fact]
        public void FixedLabelSitsBelowTheTallestWidgetOfItsTarget()
        {
            GameObject target = new GameObject("target");
            target.transform.localPosition = new Vector3(0f, 100f, 0f);
            UIWidget small = new GameObject("small").AddComponent<UIWidget>();
            small.relativeSize = new Vector2(1f, 20f);
            UIWidget tall = new GameObject("tall").AddComponent<UIWidget>();
            tall.relativeSize = new Vector2(1f, 2f);
            tall.transform.localScale = new Vector3(1f, 30f, 1f);
            small.transform.parent = target.transform;
            tall.transform.parent = target.transform;
            // The target and offset are set before the label wakes. ResetPosition keeps the
            // label's own x (7) and sets y to the target's 100, minus the tallest widget's height,
            // minus the offset: 100 − 20 − 5 = 75.
            LabelFixed label = Prepared<LabelFixed>(l => { l.target = target.transform; l.offset = 5f; });
            label.transform.localPosition = new Vector3(7f, 0f, 0f);

            label.ResetPosition();
            Assert.Equal(new Vector3(7f, 100f - 20f - 5f, 0f), label.transform.localPosition); // 20 high beats 2 high, whatever the scale
        }

        [Fact]
        public void SoundChannelPlayerPutsThreeSourcesOnTheCamera()
        {
            GameObject cam = new GameObject("camera");
            // The MainCamera tag is what makes Camera.main return this object.
            cam.tag = "MainCamera";
            cam.AddComponent<Camera>();
            Place<SoundControlManager>();
            Assert.NotNull(cam.GetComponent<AudioListener>());
            // The manager adds one AudioListener and three AudioSources to the camera.
            Assert.Equal(3, cam.GetComponents<AudioSource>().Length);
        }

        [Fact]
        public void BackKeyHandlerRemovesItselfOffAndroid()
        {
            GameObject go = Host.Place(typeof(ADInputHandler));
            // Two frames let Start run and remove the component, since Destroy takes effect only
            // at the end of a frame.
            Host.Run(2);
            Assert.Null(go.GetComponent<ADInputHandler>()); // not an Android device
        }
    }
}
