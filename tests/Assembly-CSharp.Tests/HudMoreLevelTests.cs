using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

namespace AssemblyCSharp.Tests
{
    // The in-level HUD: its state switch, death and revive, pause, score screen and the end of a level.
    public class HudMoreLevelTests : HostTest
    {
        public HudMoreLevelTests()
        {
            HeroTablesTests.LoadConfig();
        }

        public override void Dispose()
        {
            Hero.mInstance = null;
            Time.timeScale = 1f;
            base.Dispose();
        }

        static void Connect()
        {
            Game.Instance.StartNewConnect("127.0.0.1:4530", "Lite");
            Assert.True(RunUntil(() => Game.Instance.Connected));
        }

        // the local player's controller, lying dead
        static PlayerController DeadPlayer()
        {
            GameObject go = new GameObject("player");
            go.SetActive(false);
            PlayerController pc = go.AddComponent<PlayerController>();
            pc.m_bIsMaster = true;
            pc.m_bDieing = true;
            Hero.MyHero.SetPlayerController(pc);
            return pc;
        }

        [Fact]
        public void StoryDeathOffersAPaidReviveAndLeavesWhenTheTwoMinutesRunOut()
        {
            Connect();
            Hero hero = HeroTests.MakeHero(1, 10);
            hero.GameMapId = 201; // a story map
            hero.LastLoginMapID = 101;
            hero.VipGold = 500;
            DeadPlayer();
            GameUIMessageBox box = ModesTests.PlaceMessageBox();
            GameUIDeath death = Place<GameUIDeath>();
            Host.Run(1);
            Assert.False(death.m_uiRoot.activeSelf);

            hero.ReviveLeftTime = 0f;
            Assert.True(death.m_uiRoot.activeSelf);
            Assert.Equal(GameConfig.GetString("REVIVE_CENTER"), death.m_lblCenter.text);
            Assert.Equal(GameConfig.GetString("REVIVE_STORY"), death.m_lblContent.text);
            Assert.Equal(string.Format(GameConfig.GetString("TEAM_LEFTSEC"), 120), death.m_lbLeftTime.text);
            Assert.False(death.m_btnForceRevive.gameObject.activeSelf);

            death.m_btnRevive.SendMessage("OnClick"); // no revive potion: pay 300 VIP gold?
            Assert.Equal(GameConfig.GetString("GAMEOVER2"), box.m_txtContent.text);
            box.m_Yes.SendMessage("OnClick");
            Assert.Equal((byte)2, HeroTests.Sent(167).Parameters[0xF4]);
            Assert.Equal(300, LastSent(167).Parameters[0xF5]);

            Host.Run(31);
            Assert.Equal(string.Format(GameConfig.GetString("TEAM_LEFTSEC"), 119), death.m_lbLeftTime.text);
            Host.Run(120 * 30);
            Assert.Equal(101, HeroTests.Sent(179).Parameters[1]); // back to the town
        }

        [Fact]
        public void PauseOverlayShowsWithoutTheServiceButton()
        {
            GameUIPause pause = Place<GameUIPause>();
            Host.Run(1);
            Assert.False(pause.m_rootUI.activeSelf);

            pause.SetShow(true);
            Assert.True(pause.m_rootUI.activeSelf);
            Assert.False(pause.m_btn91service.activeSelf);
            pause.SetShow(false);
            Assert.False(pause.m_rootUI.activeSelf);
        }
    
        static T[] Parts<T>(int count) where T : Component
        {
            T[] parts = new T[count];
            for (int i = 0; i < count; i++) parts[i] = new GameObject(typeof(T).Name + i).AddComponent<T>();
            return parts;
        }

        // the level's HUD with every panel its switch hides or shows
        internal static GameUIHUD PlaceHud()
        {
            foreach (Type panel in new[] { typeof(GameUIRoleSoul), typeof(GameUIPause), typeof(GameUISettings), typeof(FPSShowControl),
                typeof(GameUIDeath), typeof(GameUIScore), typeof(GameUIMapRadar), typeof(GameUIItemAward), typeof(GameUIFriend),
                typeof(GameUISkill), typeof(GameUITalent), typeof(GameUITaskList), typeof(GameUIHUDChatBox), typeof(GameUIEquipment),
                typeof(GameUITeamMembers), typeof(GameUIEquipProperty), typeof(GameUILook), typeof(UIGuildInWaiting),
                typeof(GameUIPVPInRoom), typeof(GameUIPVPResult), typeof(GameUISurvivalSkill), typeof(UIEquipProPanelKeyControl) })
                Host.Place(panel);
            foreach (GameObject tween in new[] { GameUIEquipProperty.Instance.Tween1, GameUIEquipProperty.Instance.Tween2 })
            {
                tween.AddComponent<UITable>();
                tween.AddComponent<UIDetailDisableTween>();
            }
            GameUIHUDChatBox chat = GameUIHUDChatBox.Instance;
            chat.m_enabledCheckbox = Parts<UICheckbox>(8);
            chat.m_uiLabelSet = new UILabel[8];
            chat.m_chooseChannel = Parts<UILabel>(8);
            foreach (UILabel channel in chat.m_chooseChannel) channel.gameObject.AddComponent<BoxCollider>();
            chat.m_controlChatCheckbox = Parts<UICheckbox>(7);
            ModesTests.PlaceMessageBox();
            GameUIHUD hud = Place<GameUIHUD>();
            Host.Run(1);
            return hud;
        }

        [Fact]
        public void HudSwitchShowsOnePanelAtATimeAndTheDeathPanelOnAStoryMap()
        {
            Hero hero = HeroTests.MakeHero(1, 10);
            hero.GameMapId = 201;
            GameUIHUD hud = PlaceHud();
            Assert.Same(hud, GameUIHUD.Instance);

            hud.SetCurStatue(GameUIHUD.E_UISTATUS.E_PAUSE);
            Assert.True(GameUIPause.Instance.m_rootUI.activeSelf);
            hud.DoDeathPanel();
            Assert.False(GameUIPause.Instance.m_rootUI.activeSelf);
            Assert.True(GameUIDeath.Instance.m_uiRoot.activeSelf);

            hud.SetCurStatue(GameUIHUD.E_UISTATUS.E_MAINHUD);
            Assert.False(GameUIDeath.Instance.m_uiRoot.activeSelf);
            Assert.True(GameUIHUDChatBox.Instance.m_uiRoot.activeSelf);
        }
    }
}
