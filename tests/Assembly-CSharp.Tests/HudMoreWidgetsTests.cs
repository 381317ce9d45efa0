/*
 * Checks the HUD widgets that follow hero state and multiplayer events: a test changes a hero
 * field, calls a widget method or queues an event through MultiplayManager, then asserts labels,
 * sliders, colours and active states at once or after Host.Run. Durations are counted in frames,
 * at 30 a second by the timings asserted, so 60 frames are 2 s. Dispose restores the global time
 * scale, the static first-blood flag and queue, and the notice index, since some tests change them
 * and they would outlast the test.
 */
using UnityEngine;
using Xunit;

namespace AssemblyCSharp.Tests
{
    // The HUD's bars, counters and banners over the level: avatar, boss bar, combo, first blood, push texts, notices.
    public class HudMoreWidgetsTests : HostTest
    {
        public HudMoreWidgetsTests()
        {
            HeroTablesTests.LoadConfig();
        }

        public override void Dispose()
        {
            Hero.mInstance = null;
            // The boss-start test slows time to 0.2; left that way, every later test's timings
            // would stretch.
            Time.timeScale = 1f;
            UIFirstBlood.Explort = true;
            // The banner queue is static, so banners queued by one test would otherwise show in
            // the next.
            FirstBloodQueue.Instance.ClearAll();
            // The notice test's order depends on this static index starting at 0.
            HUDServerNoti.ms_curIndex = 0;
            base.Dispose();
        }

        [Fact]
        public void AvatarShowsTheHerosBarsLevelAndFaceAndFlashesWhenHpFallsLow()
        {
            Hero hero = HeroTests.MakeHero(2, 4);
            hero.MaxHP = 1000;
            // HP 800 of 1000 and MP 50 of 200 give the label "800/1000" and an MP slider of 50 /
            // 200 = 0.25.
            hero.HP = 800;
            hero.MaxMP = 200;
            hero.MP = 50;
            HUDAvataPanel avatar = Place<HUDAvataPanel>();
            Host.Run(1);
            Assert.Equal("800/1000", avatar.m_hpValue.text);
            Assert.Equal(0.25f, avatar.mMP.sliderValue, 3);
            Assert.Equal("Lv.4", avatar.mTxtLevel.text);
            // With the hero from MakeHero(2, 4), the avatar shows Lv.4 and the sprite Mage_Boy_1.
            Assert.Equal("Mage_Boy_1", avatar.mRoleIcon.spriteName);
            Assert.False(avatar.mSoulPoint.gameObject.activeSelf); // no soul yet

            // The HP change reaches the slider without a frame: 50 / 1000 = 0.05, under the 10 %
            // line, which turns the flash overlay on.
            hero.HP = 50; // under 10 %
            Assert.Equal(0.05f, avatar.mHP.sliderValue, 3);
            Assert.True(avatar.m_PercentHpEffect.gameObject.activeSelf);
            Host.Run(135); // the overlay pulses for 4 s
            Assert.False(avatar.m_PercentHpEffect.gameObject.activeSelf);

            // Level changes also reach the label without a frame.
            hero.Level = 5;
            Assert.Equal("Lv.5", avatar.mTxtLevel.text);
        }

        [Fact]
        public void BossBarAppearsFullFollowsTheBossAndHidesWhenItDies()
        {
            Hero hero = HeroTests.MakeHero(1, 10);
            HUDBoss boss = Place<HUDBoss>();
            // The bar gets a UISlider and starts inactive, so only BossHPLine decides whether it
            // shows.
            boss.m_bossHpObj.AddComponent<UISlider>();
            boss.m_bossHpObj.SetActive(false);
            Host.Run(1);

            // The first nonzero BossHPLine, 0.9, shows the bar but starts the slider full at 1;
            // the next value, 0.4, goes straight to the slider.
            hero.BossHPLine = 0.9f;
            Assert.True(boss.m_bossHpObj.activeSelf);
            Assert.Equal(1f, boss.m_bossHpObj.GetComponent<UISlider>().sliderValue);
            hero.BossHPLine = 0.4f;
            Assert.Equal(0.4f, boss.m_bossHpObj.GetComponent<UISlider>().sliderValue);
            // A line of 0 means the boss is dead, so the bar hides.
            hero.BossHPLine = 0f;
            Assert.False(boss.m_bossHpObj.activeSelf);
        }

        [Fact]
        public void BossStartSlowsTheGameUnderANoticeForHalfASecond()
        {
            HeroTests.MakeHero(1, 10);
            GameUIMessageBox box = PlaceMessageBox();
            Place<HUDBoss>();
            Host.Run(1);

            // AddNewEvent only queues the event; UpdateEvent dispatches it, so the slowdown and
            // the notice are in place right after the call.
            MultiplayManager.Instance.AddNewEvent(MPETypes.STORY_BOSS_START);
            MultiplayManager.Instance.UpdateEvent();
            Assert.Equal(0.2f, Time.timeScale);
            Assert.True(box.m_waitingBoxPanel.activeSelf);
            Assert.Equal(GameConfig.GetString("TW_NEAR_BOSS"), box.m_txtWaitingBox.text);
            // At time scale 0.2, half a second of game time takes 0.5 / 0.2 = 2.5 s, or 75 frames:
            // 70 are not enough, 80 are.
            Host.Run(70); // half a second of game time, slowed down
            Assert.Equal(0.2f, Time.timeScale);
            Host.Run(10);
            Assert.Equal(1f, Time.timeScale);
            Assert.False(box.m_waitingBoxPanel.activeSelf);
        }

        [Fact]
        public void ComboCounterShowsFromTheSecondHitAndPopsOnEachNewHit()
        {
            Hero hero = HeroTests.MakeHero(1, 10);
            GameUICombo combo = Place<GameUICombo>();
            Host.Run(1);
            Assert.False(combo.m_txtShowCombo.enabled);

            // One hit keeps the counter hidden; the second shows it with its background and the
            // text "2".
            hero.IncComboCount();
            Assert.False(combo.m_txtShowCombo.enabled);
            hero.IncComboCount();
            Assert.True(combo.m_txtShowCombo.enabled);
            Assert.True(combo.m_imgBackground.enabled);
            Assert.Equal("2", combo.m_txtShowCombo.text);
            // Each new hit pops the counter to scale 1.3, and ten frames later it has settled at
            // 0.8.
            Assert.Equal(1.3f, combo.transform.localScale.x, 3);
            Host.Run(10);
            Assert.Equal(0.8f, combo.transform.localScale.x, 3);

            Host.Run(150); // the chain breaks
            Assert.False(combo.m_txtShowCombo.enabled);
        }
    
        [Fact]
        public void FirstBloodBannerScrollsInTurnAndClearsTheSceneName()
        {
            UIPushTextShow push = Place<UIPushTextShow>();
            UIFirstBlood banner = Place<UIFirstBlood>();
            Host.Run(1);
            Assert.False(banner.UIroot.activeSelf);
            // The scene name is showing when the banners arrive, so the test sees the banner take
            // its place.
            push.showDetail("Forest Road", Color.white, 3f);

            // Two banners back to back: the first shows at once and the second waits its turn,
            // while the push text is hidden in the same call.
            banner.showDetail("Ann drew first blood!");
            banner.showDetail("Bob is on a rampage!");
            Assert.False(push.UIroot.activeSelf);
            Assert.True(banner.UIroot.activeSelf);
            Assert.True(banner.m_ParticleEffect.activeSelf);
            Assert.Equal("Ann drew first blood!", banner.lbl_pushtextshow.text);
            Host.Run(30);
            Assert.Equal(100f, banner.lbl_pushtextshow.transform.localPosition.x, 0); // 100 a second from x = 200

            Host.Run(300); // 3 s shown, 5 s more, 3 s fading
            Assert.True(banner.UIroot.activeSelf);
            Assert.Equal("Bob is on a rampage!", banner.lbl_pushtextshow.text);
            // The second banner also lasts 11 s, 330 frames, so 340 more frames empty the queue
            // and hide the root.
            Host.Run(340);
            Assert.False(banner.UIroot.activeSelf);
        }

        [Fact]
        public void SceneNameFadesInOnArrivalUnlessABannerIsShowing()
        {
            Hero hero = HeroTests.MakeHero(1, 10);
            // The name asserted below is the one the config gives for map 201.
            hero.SceneMapId = 201;
            UIPushTextShow push = Place<UIPushTextShow>();
            Host.Run(1);
            Assert.False(push.UIroot.activeSelf);

            // Queued and dispatched at once, the arrival shows the push text with the map's name.
            MultiplayManager.Instance.AddNewEvent(MPETypes.SCENE_PRE_LOAD_FINISH);
            MultiplayManager.Instance.UpdateEvent();
            Assert.True(push.UIroot.activeSelf);
            Assert.Equal("Forest Road", push.lbl_pushtextshow.text);
            Host.Run(90 + 46); // 3 s, then 1.5 s fading out
            Assert.Equal(0f, push.lbl_pushtextshow.color.a);
            Assert.False(push.UIroot.activeSelf);

            UIFirstBlood banner = Place<UIFirstBlood>();
            Host.Run(1);
            banner.showDetail("Ann drew first blood!");
            // The label is emptied first so any write the arrival makes would show; with a banner
            // up, the name is not written.
            push.lbl_pushtextshow.text = string.Empty;
            MultiplayManager.Instance.AddNewEvent(MPETypes.SCENE_PRE_LOAD_FINISH);
            MultiplayManager.Instance.UpdateEvent();
            Assert.Equal(string.Empty, push.lbl_pushtextshow.text);
        }

        [Fact]
        public void ServerNoticesTakeTurnsEveryFifteenSecondsAndFadeAfterTen()
        {
            Hero hero = HeroTests.MakeHero(1, 10);
            // The first notice shown is the second one added; after it the other follows.
            hero.ServerNotification.Add("Double exp tonight");
            hero.ServerNotification.Add("Maintenance at 6");
            HUDServerNoti noti = Place<HUDServerNoti>();
            Host.Run(1);
            // Nothing shows on the first frame.
            Assert.False(noti.m_uiServerNoti.enabled);

            Host.Run(60); // first after 2 s
            Assert.True(noti.m_uiServerNoti.enabled);
            Assert.Equal("Maintenance at 6", noti.m_uiServerNoti.text);
            // 300 + 91 frames cover 10 s shown and 3 s of fade, 390 frames, so alpha is 0; 60
            // frames later the next notice is up at full alpha.
            Host.Run(300 + 91); // 10 s shown, 3 s fading
            Assert.Equal(0f, noti.m_uiServerNoti.color.a);
            Host.Run(60);
            Assert.Equal("Double exp tonight", noti.m_uiServerNoti.text);
            Assert.Equal(1f, noti.m_uiServerNoti.color.a);
        }

        [Fact]
        public void TextLogShowsTheCentreTextAndFadesTheSystemLine()
        {
            GameUITextLog log = Place<GameUITextLog>();
            Host.Run(1);
            Assert.False(log.m_mainLabel.enabled);

            // SetMainText enables the centre label and sets its text in the same call.
            log.SetMainText("Wave 2");
            Assert.True(log.m_mainLabel.enabled);
            Assert.Equal("Wave 2", log.m_mainLabel.text);
            // The system line shows in red for 2 s; 60 + 46 frames later only its alpha has gone
            // to 0, the red channels kept.
            log.PushTextShow("Gate opened", Color.red, 2f);
            Assert.True(log.m_systemText.enabled);
            Assert.Equal(Color.red, log.m_systemText.color);
            Host.Run(60 + 46);
            Assert.Equal(new Color(1f, 0f, 0f, 0f), log.m_systemText.color);

            // ClearMainText disables the label and also deactivates the whole m_uiRoot.
            log.ClearMainText();
            Assert.False(log.m_mainLabel.enabled);
            Assert.False(log.m_uiRoot.activeSelf);
        }
    }
}
