/*
 * Tests for the in-level HUD: its panel switch, the death and revive panel, pause, settings, sound
 * manager, score and ticket screens, and the end-of-level countdown. The constructor loads the
 * config tables before each test. Dispose resets the statics that the tests change: the hero
 * instance, time scale, volumes, the sound manager's private statics, the settings tab, the
 * graphic quality and the player input flag. The helpers build the scenes that the tests share: a
 * dead local player, the HUD prefab, a settings panel with its bars and boxes, and one scored run
 * of a story level.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

namespace AssemblyCSharp.Tests
{
    // The in-level HUD: its state switch, death and revive, pause, score screen and the end of a level.
    public class HudMoreLevelTests : HostTest
    {
        public HudMoreLevelTests()
        {
            // The tests read their texts and tables through GameConfig, so the config is loaded
            // before every test.
            HeroTablesTests.LoadConfig();
        }

        public override void Dispose()
        {
            Hero.mInstance = null;
            Time.timeScale = 1f;
            SoundManager.ms_volumeMusic = SoundManager.ms_volumeSound = 1f;
            // These private statics are cleared by reflection so that the next test's SoundManager
            // does not reuse a listener or sources from a destroyed scene.
            foreach (string field in new[] { "mListener", "ms_asUISound", "ms_asMusic" })
                typeof(SoundManager).GetField(field, BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
            ButtonTitleSettings.screen = ButtonTitleSettings.TITLE_STYLE.GAMESETTING;
            GameConfig.Instance.SetCurQuality(GameConfig.E_GRAPHIC_QUALITY.E_MID);
            PlayerInput.ms_active = true;
            base.Dispose();
        }


        // the local player's controller, lying dead
        static PlayerController DeadPlayer()
        {
            GameObject go = new GameObject("player");
            // The object is inactive, so the controller runs no frame logic of its own while the
            // tests drive it.
            go.SetActive(false);
            PlayerController pc = go.AddComponent<PlayerController>();
            pc.m_bIsMaster = true;
            pc.m_bDieing = true;
            // The controller is registered on the hero so that the death panel and revive code can
            // find the dying local player.
            Hero.MyHero.SetPlayerController(pc);
            return pc;
        }

        [Fact]
        public void StoryDeathOffersAPaidReviveAndLeavesWhenTheTwoMinutesRunOut()
        {
            // Connect lets the sent packets be recorded, so that packet 167 and packet 179 can be
            // checked.
            Connect();
            Hero hero = HeroTests.MakeHero(1, 10);
            hero.GameMapId = 201; // a story map
            hero.LastLoginMapID = 101;
            hero.VipGold = 500;
            DeadPlayer();
            GameUIMessageBox box = PlaceMessageBox();
            GameUIDeath death = Place<GameUIDeath>();
            // After the first frame the death panel is still hidden. The next step, setting
            // ReviveLeftTime to zero, is what brings it up.
            Host.Run(1);
            Assert.False(death.m_uiRoot.activeSelf);

            hero.ReviveLeftTime = 0f;
            Assert.True(death.m_uiRoot.activeSelf);
            Assert.Equal(GameConfig.GetString("REVIVE_CENTER"), death.m_lblCenter.text);
            Assert.Equal(GameConfig.GetString("REVIVE_STORY"), death.m_lblContent.text);
            // The countdown starts at 120 seconds. On a story map the forced revive button stays
            // hidden.
            Assert.Equal(string.Format(GameConfig.GetString("TEAM_LEFTSEC"), 120), death.m_lbLeftTime.text);
            Assert.False(death.m_btnForceRevive.gameObject.activeSelf);

            death.m_btnRevive.SendMessage("OnClick"); // no revive potion: pay 300 VIP gold?
            Assert.Equal(GameConfig.GetString("GAMEOVER2"), box.m_txtContent.text);
            box.m_Yes.SendMessage("OnClick");
            // Parameter 0xF4 is the revive kind, where 2 means diamonds, and parameter 0xF5 is the
            // price of 300.
            Assert.Equal((byte)2, HeroTests.Sent(167).Parameters[0xF4]);
            Assert.Equal(300, LastSent(167).Parameters[0xF5]);

            // At 30 frames a second, 31 frames pass one second, so the label drops from 120 to
            // 119.
            Host.Run(31);
            Assert.Equal(string.Format(GameConfig.GetString("TEAM_LEFTSEC"), 119), death.m_lbLeftTime.text);
            // The countdown restarts at one second, and 61 frames run it out, after which the
            // client asks to leave.
            death.StartDeathCountDown(1); // the last second of the two minutes
            Host.Run(61);
            Assert.True(RunUntil(() => LastSent(179) != null, 10));
            // The leave packet 179 carries LastLoginMapID, which is 101 here.
            Assert.Equal(101, LastSent(179).Parameters[1]); // back to the town
        }

        // Dead in map 201, where a new player first goes: the revive asks for diamonds; once the bag holds a revive potion
        // the revive uses it, and the forced revive of a wild map asks to use it.
        [Fact]
        public void DeathInTheFirstStoryMapAsksForDiamondsThenUsesTheRevivePotionOfTheBag()
        {
            EnterTheMainCity();
            EnterMap(201);
            GameUIMessageBox box = GameUIMessageBox.Instance;
            PlayerController player = Hero.MyHero.heroController;
            // DoDie alone does not bring up the panel; the DieAniEnd message that follows the die
            // animation does.
            player.DoDie();
            player.SendMessage("DieAniEnd"); // the die animation's event
            GameUIDeath death = GameUIDeath.Instance;
            Assert.True(death.m_uiRoot.activeSelf);
            death.m_btnRevive.SendMessage("OnClick");
            Assert.Equal("Pay 300 diamonds to revive here?", box.m_txtContent.text);

            // A potion item entry with uid 901 and a stack of one, unbound. It is sent inside an
            // answer to packet 180 with result 1, under key 15.
            Hashtable potion = new Hashtable { { (byte)ITEM_OP_PARAM.PARAM_ITEM_UID, 901 }, { (byte)ITEM_OP_PARAM.PARAM_ITEM_BASEUID, 888888 },
                { (byte)ITEM_OP_PARAM.PARAM_ITEM_COUNTOFSTACK, 1 }, { (byte)ITEM_OP_PARAM.PARAM_ITEM_BINDFLAG, 0 }, { (byte)2, 2 }, { (byte)3, 0 } };
            Answer(180, new Dictionary<byte, object> { { 0, (byte)1 }, { 15, new Hashtable { { 1, potion } } } });
            // The bag is filled by the answer on a later frame, so the test waits until the hero
            // reports a revive potion.
            Assert.True(RunUntil(() => Hero.MyHero.HadRevivePotion()));
            death.m_btnRevive.SendMessage("OnClick");
            Assert.Equal((byte)1, HeroTests.Sent(167).Parameters[0xF4]); // the potion, not diamonds

            death.SetDeathUI(GameUIDeath.E_DEATH_TYPE.E_WILD); // as a wild map shows it (the map table has none)
            death.m_btnForceRevive.SendMessage("OnClick");
            Assert.Equal("Use a revive potion to revive here?", box.m_txtContent.text);

            death.SetDeathUI(GameUIDeath.E_DEATH_TYPE.E_GUILD); // in a guild map, once the countdown ends the revive is the free one
            // A negative value ends the countdown at once, so the revive that follows is the free
            // one.
            death.StartDeathCountDown(-1);
            death.m_btnRevive.SendMessage("OnClick");
            Assert.Equal((byte)0, HeroTests.Sent(167).Parameters[0xF4]); // not the potion (1) nor diamonds (2)
        }

        [Fact]
        public void PauseOverlayShowsWithoutTheServiceButton()
        {
            GameUIPause pause = Place<GameUIPause>();
            Host.Run(1);
            Assert.False(pause.m_rootUI.activeSelf);

            pause.SetShow(true);
            Assert.True(pause.m_rootUI.activeSelf);
            // The service button stays hidden even while the pause overlay shows.
            Assert.False(pause.m_btn91service.activeSelf);
            pause.SetShow(false);
            Assert.False(pause.m_rootUI.activeSelf);
        }
    
        /// <summary>
        /// Makes count new GameObjects, each with one T, named after the type and index.
        /// </summary>
        static T[] Parts<T>(int count) where T : Component
        {
            T[] parts = new T[count];
            for (int i = 0; i < count; i++) parts[i] = new GameObject(typeof(T).Name + i).AddComponent<T>();
            return parts;
        }

        // the level's UI root as the start holds it: the HUD with every panel its switch hides or shows
        internal static GameUIHUD PlaceHud()
        {
            RegisterScenes();
            // The HUD prefab is instantiated, and one frame lets every panel start and register
            // its Instance.
            UnityEngine.Object.Instantiate(Resources.Load("UIRootHUD"));
            Host.Run(1);
            return GameUIHUD.Instance;
        }

        [Fact]
        public void HudSwitchShowsOnePanelAtATimeAndTheDeathPanelOnAStoryMap()
        {
            Hero hero = HeroTests.MakeHero(1, 10);
            hero.GameMapId = 201;
            GameUIHUD hud = PlaceHud();
            GameUISurvivalWin win = GameUISurvivalWin.Instance;
            GameUISurvivalLose lose = GameUISurvivalLose.Instance;

            hud.SetCurStatue(GameUIHUD.E_UISTATUS.E_PAUSE);
            Assert.True(GameUIPause.Instance.m_rootUI.activeSelf);
            // DoDeathPanel replaces the pause panel with the death panel, so only one panel is up
            // at a time.
            hud.DoDeathPanel();
            Assert.False(GameUIPause.Instance.m_rootUI.activeSelf);
            Assert.True(GameUIDeath.Instance.m_uiRoot.activeSelf);

            hud.SetCurStatue(GameUIHUD.E_UISTATUS.E_MAINHUD);
            Assert.False(GameUIDeath.Instance.m_uiRoot.activeSelf);
            Assert.True(GameUIHUDChatBox.Instance.m_uiRoot.activeSelf);

            // The survival win and lose panels exclude each other, and going back to the main HUD
            // hides both.
            hud.SetCurStatue(GameUIHUD.E_UISTATUS.E_SURVIVALWIN);
            Assert.True(win.m_rootUI.activeSelf);
            hud.SetCurStatue(GameUIHUD.E_UISTATUS.E_SURVIVALGAMEOVER);
            Assert.False(win.m_rootUI.activeSelf);
            Assert.True(lose.m_rootUI.activeSelf);
            hud.SetCurStatue(GameUIHUD.E_UISTATUS.E_MAINHUD);
            Assert.False(lose.m_rootUI.activeSelf);
        }
    
        // the settings panel as its prefab holds it: 21 music and 21 sound bars, quality and frame-rate boxes; the sound manager
        static GameUISettings PlaceSettings()
        {
            // A listener is placed first, for the sound manager to use when it starts.
            new GameObject("camera").AddComponent<AudioListener>();
            Place<SoundManager>();
            Place<FPSShowControl>();
            GameUISettings settings = Place<GameUISettings>();
            // The loop runs from 0 to 20 inclusive, so each style gets 21 bars.
            for (int i = 0; i <= 20; i++)
            {
                // A for loop's variable is shared by all iterations, so the copy gives each lambda
                // its own index.
                int index = i;
                Prepared<ButtonUIGameSettings>(b => { b.style = ButtonUIGameSettings.PROGRESS_STYLE.MUSIC; b.index = index; });
                Prepared<ButtonUIGameSettings>(b => { b.style = ButtonUIGameSettings.PROGRESS_STYLE.SOUND; b.index = index; });
            }
            // Three boxes each, in E_GRAPHIC_QUALITY order: box 0 is high and box 1 is mid.
            settings.m_boxs = Parts<UICheckbox>(3);
            settings.m_fpsboxs = Parts<UICheckbox>(3);
            string[] quality = { "OnHigh", "OnMid", "OnLow" }, fps = { "OnFpsHigh", "OnFpsMid", "OnFpsLow" };
            for (int i = 0; i < 3; i++)
            {
                // Checking a box sends its function name, such as OnHigh or OnFpsLow, to the
                // settings object.
                settings.m_boxs[i].eventReceiver = settings.m_fpsboxs[i].eventReceiver = settings.gameObject;
                settings.m_boxs[i].functionName = quality[i];
                settings.m_fpsboxs[i].functionName = fps[i];
            }
            Host.Run(1);
            return settings;
        }

        static int MusicBarsLit()
        {
            int lit = 0;
            // Counts the bars in the static music dictionary whose image is enabled. The tests
            // show that a volume v lights bars 0 to v*20, so 0.5 lights 11.
            foreach (ButtonUIGameSettings bar in ButtonUIGameSettings.musicDict.Values) if (bar.imgBar.enabled) lit++;
            return lit;
        }

        [Fact]
        public void SettingsPanelShowsTheVolumesAndQualityAndSavesTheChanges()
        {
            // The volume is saved before the panel starts, so that the panel reads 0.5 from the
            // prefs.
            PlayerPrefs.SetFloat("SAV_MUSIC", 0.5f);
            GameUISettings settings = PlaceSettings();
            Assert.False(settings.m_rootUI.activeSelf);

            settings.SetShow(true);
            Assert.True(settings.m_GameRoot.activeSelf);
            Assert.False(settings.m_FunRoot.activeSelf);
            Assert.Equal("chatchannel_s", settings.gameImgBg.spriteName);
            Assert.Equal(11, MusicBarsLit()); // half of 21 bars
            Assert.Equal("checkbox_selected", settings.autoShootImg.spriteName); // shooting and aiming on by default
            Assert.Equal("checkbox_normal", settings.autoPickImg.spriteName);
            Assert.True(settings.m_boxs[(int)GameConfig.E_GRAPHIC_QUALITY.E_MID].isChecked);

            settings.m_boxs[0].isChecked = true;
            // Checking box 0 messages OnHigh, which sets the config's quality to high.
            Assert.Equal(GameConfig.E_GRAPHIC_QUALITY.E_HIGH, GameConfig.Instance.GetCurQuality());
            settings.SilentGBM();
            Assert.Equal(1, MusicBarsLit()); // the first bar stays
            // Silencing the music also saves 0 to the prefs.
            Assert.Equal(0f, PlayerPrefs.GetFloat("SAV_MUSIC"));

            settings.Default(); // on the game tab: volumes back to 3/4
            Assert.Equal(0.75f, SoundManager.ms_volumeMusic);
            // 0.75 times 20 is 15, so bars 0 to 15 light, 16 in all.
            Assert.Equal(16, MusicBarsLit());
            // Confirm closes the panel with the changes kept.
            settings.Confirm();
        }

        [Fact]
        public void SettingsButtonsSwitchTabsToggleFunctionsSetTheVolumeAndShowTheFrameRate()
        {
            GameUISettings settings = PlaceSettings();
            settings.SetShow(true);

            // The title button with the function style switches from the game tab to the function
            // tab.
            Prepared<ButtonTitleSettings>(b => b.style = ButtonTitleSettings.TITLE_STYLE.FUNSETTING).SendMessage("OnClick");
            Assert.True(settings.m_FunRoot.activeSelf);
            Assert.False(settings.m_GameRoot.activeSelf);
            ButtonUIFunSettings pick = Prepared<ButtonUIFunSettings>(b => b.style = ButtonUIFunSettings.FUN_STYLE.AUTOPICK);
            pick.SendMessage("OnClick");
            Assert.Equal("checkbox_selected", settings.autoPickImg.spriteName);
            Assert.Equal(1, PlayerPrefs.GetInt("SAV_AUTOPICK"));
            // A second click turns auto pick off again and saves 0.
            pick.SendMessage("OnClick");
            Assert.Equal(0, PlayerPrefs.GetInt("SAV_AUTOPICK"));

            Prepared<ButtonUIFunSettings>(b => b.style = ButtonUIFunSettings.FUN_STYLE.AUTOFPS).SendMessage("OnClick");
            Assert.True(FPSShowControl.Instance.UIRoot.activeSelf);
            // One second of frames lets the counter measure its first rate.
            Host.Run(31);
            Assert.Matches("^FPS: (29|30) fps$", FPSShowControl.Instance.lbl_ShowFps.text); // 30 frames a second
            Assert.Equal(Color.yellow, FPSShowControl.Instance.lbl_ShowFps.color);

            // Bar 6 sets the music to 6/20 = 0.3 and lights bars 0 to 6, seven bars in all.
            ButtonUIGameSettings.musicDict[6].SendMessage("OnClick");
            Assert.Equal(0.3f, PlayerPrefs.GetFloat("SAV_MUSIC"), 3);
            Assert.Equal(7, MusicBarsLit());
        }
    
        // the login scene's sound manager, as the start holds it
        [Fact]
        public void SoundManagerPutsTwoSourcesOnTheCamerasListenerAtTheSavedVolumes()
        {
            // Both volumes are saved before the scene loads, so the sound manager starts with
            // them.
            PlayerPrefs.SetFloat("SAV_SOUND", 0.4f);
            PlayerPrefs.SetFloat("SAV_MUSIC", 0.6f);
            RegisterScenes();
            Application.LoadLevel("Ayala");
            Host.Run(2);

            // The sound source comes first and the music source second, both on the main camera's
            // listener object.
            AudioSource[] sources = Camera.main.GetComponent<AudioListener>().GetComponents<AudioSource>();
            Assert.Equal(2, sources.Length);
            Assert.Equal(0.4f, sources[0].volume);
            Assert.Equal(0.6f, sources[1].volume);
            Assert.True(sources[1].loop); // the music

            // A music volume of zero stops the music, and any higher volume plays it again.
            SoundManager.Instance.SetMusicVolume(0f);
            Assert.False(sources[1].isPlaying);
            SoundManager.Instance.SetMusicVolume(0.2f);
            Assert.True(sources[1].isPlaying);
            SoundManager.Instance.SetSoundVolume(0.9f);
            Assert.Equal(0.9f, sources[0].volume);
            // The sound volume is applied to the first source and saved to the prefs.
            Assert.Equal(0.9f, PlayerPrefs.GetFloat("SAV_SOUND"));
        }
    
        // a run of Forest Road I (damage 2000, inflicted 500, 180 s, combo 20): half the damage, 300 taken, a 10-hit combo
        static void PlayForestRoad(Hero hero)
        {
            // The story table is loaded so that story 2001 gives the limits in the comment above.
            // Reset and start come before the counts are added.
            GameConfig.Instance.StorymodeDB.Init();
            hero.CurStoryID = 2001;
            hero.SetLevelReset();
            hero.SetLevelStart();
            hero.IncAmountOfDamage(1000);
            hero.IncAmountOfInflicted(300);
            for (int i = 0; i < 10; i++) hero.IncComboCount();
        }

        [Fact]
        public void ScoreScreenRatesEachPartAndTheMeanThenAsksForTheTicketOfThatRank()
        {
            Connect();
            Hero hero = HeroTests.MakeHero(1, 10);
            PlayForestRoad(hero);
            // The level is finished before the HUD is placed, so that the score screen rates the
            // finished run.
            hero.SetLevelFinish();
            PlaceHud();
            GameUITicket ticket = GameUITicket.Instance;
            GameUIScore score = GameUIScore.Instance;
            Assert.False(score.m_uiRoot.activeSelf);
            Assert.Equal(GameConfig.GetString("TOTALDAMAGE"), score.txtDamage.text);

            score.SetShow(true);
            Assert.Equal("B", score.lblDamageScore.text);   // 50
            Assert.Equal("SSS", score.lblInflictedScore.text); // 100
            Assert.Equal("SSS", score.lblTimeScore.text);
            Assert.Equal("B", score.lblComboScore.text);    // 50
            // The four marks are 50, 100, 100 and 50. Their mean, 300 / 4 = 75, rates S.
            Assert.Equal("S", score.GetScoreString());       // mean 75
            // A one-letter rank uses only the second sprite, so the first is switched off.
            Assert.False(score.score1.enabled);
            Assert.Equal("s", score.score2.spriteName);

            // Confirming the score closes the score screen and opens the ticket screen.
            Prepared<ScoreButton>(b => b.btnType = ScoreButton.ButtonType.CONFIREMSCORE).SendMessage("OnClick");
            Assert.False(score.m_uiRoot.activeSelf);
            Assert.True(ticket.m_uiRoot.activeSelf);
            Assert.Equal(5, HeroTests.Sent(195).Parameters[1]); // rank S asks for ticket level 5
        }

        [Fact]
        public void LevelEndCountsDownThenCheersAndShowsTheScore()
        {
            Hero hero = HeroTests.MakeHero(1, 10);
            hero.GameMapId = 301; // survival: story maps end their own way
            PlayForestRoad(hero);
            // The same player, now alive, stands as the hero's object while the level ends.
            PlayerController player = DeadPlayer();
            player.m_bDieing = false;
            hero.heroObj = player.gameObject;
            GameUIHUD hud = PlaceHud();
            GameUITextLog log = Place<GameUITextLog>();
            GameEnd end = Place<GameEnd>();
            Host.Run(1);

            // The second call must not start a second countdown.
            end.OnMsgGameEnd();
            end.OnMsgGameEnd(); // once only
            Host.Run(1);
            // The countdown starts at 15 seconds, and 30 frames take it to 14.
            Assert.Equal(string.Format(GameConfig.GetString("STORYGAME_END"), 15), log.m_mainLabel.text);
            Host.Run(30);
            Assert.Equal(string.Format(GameConfig.GetString("STORYGAME_END"), 14), log.m_mainLabel.text);
            // After the remaining 14 seconds the label hides, and the score screen is not up yet.
            Host.Run(14 * 30);
            Assert.False(log.m_mainLabel.enabled);
            Assert.False(GameUIScore.Instance.m_uiRoot.activeSelf);
            // The score screen shows after four more seconds, with the rank S of the same run.
            Host.Run(4 * 30);
            Assert.True(GameUIScore.Instance.m_uiRoot.activeSelf);
            Assert.Equal("S", GameUIScore.Instance.GetScoreString());
        }
    
        [Fact]
        public void ReviveButtonTakesTheHudBackFromTheDeathPanel()
        {
            Hero hero = HeroTests.MakeHero(1, 10);
            hero.GameMapId = 201;
            GameUIHUD hud = PlaceHud();
            hud.DoDeathPanel();
            Assert.True(GameUIDeath.Instance.m_uiRoot.activeSelf);

            // The continue button leaves the death panel for the main HUD, where the chat box
            // shows again.
            Place<HUDDeathContinue>().SendMessage("OnClick");
            Assert.False(GameUIDeath.Instance.m_uiRoot.activeSelf);
            Assert.True(GameUIHUDChatBox.Instance.m_uiRoot.activeSelf);
        }
    }
}
