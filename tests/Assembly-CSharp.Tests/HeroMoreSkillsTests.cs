/*
 * Tests for the hero's skill features against a connected test host, each starting from the loaded
 * config tables. Six tests cover soul infusion and learning on the soul-skill and burst panels,
 * and the kite pet's cast, skill list, skill detail, stat panel and follow behaviour. The
 * skill-bar tests enter a map through the world connection and then drive the HUD buttons. Tests
 * find results in two ways: by reading the operations the hero queued for the server, and by
 * reading the panel labels after queued events are processed. Static singletons and kite data are
 * reset in Dispose, so no test sees another's state.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using ExitGames.Client.Photon;
using UnityEngine;
using Xunit;

namespace AssemblyCSharp.Tests
{
    // The hero's skill bar, quick-use slot, soul skills and the kite pet's skills.
    public class HeroMoreSkillsTests : HostTest
    {
        public HeroMoreSkillsTests()
        {
            // The tables are loaded before connecting, so every panel and skill lookup in these
            // tests finds its rows.
            HeroTablesTests.LoadConfig();
            Connect();
        }

        public override void Dispose()
        {
            // Static state outlives a test, so it is reset here before the host is torn down by
            // base.Dispose.
            Hero.mInstance = null;
            ActionManager.Instance.CleanCD();
            SpriteSkillCaster.Instance.ClearData();
            KiteDatas.KiteSkills.Clear();
            KiteDatas.m_KiteNowSkill = 0;
            KiteDatas.m_KiteLV = 0;
            KiteDatas.KITEDATA_list.Clear();
            // The chained assignment zeroes the max level, bless and item id in one statement.
            KiteDatas.m_nMaxLevel = KiteDatas.m_KiteBless = KiteDatas.m_nItemID = 0;
            KiteDatas.m_KiteShow = false;
            KiteDatas.Instance.m_ProAtk = 0;
            KiteSysControl.mInstance = null; // these panels keep their instance past their scene
            KiteskillGrid_list.mInstance = null;
            KiteSkillDetailIcon.mInstance = null;
            UIBombSoulPanel.mInstance = null;
            GameUIKite.mInstance = null;
            base.Dispose();
        }

        // the local player's object as the scene holds it, handed to the hero
        static PlayerController Player(Hero hero)
        {
            // The object is set up as the master role with the hero's role id, so the hero and the
            // scene refer to the same player.
            GameObject player = new GameObject("Player");
            RoleData role = player.AddComponent<RoleData>();
            role.IsMaster = true;
            role.RoleID = hero.myRoleData.RoleID;
            PlayerController pc = player.AddComponent<PlayerController>();
            // The motor is attached before SetPlayerController hands the controller to the hero.
            pc.m_Motor = player.AddComponent<CharacterMovementMotor>();
            hero.SetPlayerController(pc);
            return pc;
        }

        /// <summary>
        /// Builds a hero that knows 100101 and the given talent, has 500 of 1000 role soul, and has
        /// the given soul already put into that talent.
        /// </summary>
        static Hero SoulHero(int talentId, int skillSoul)
        {
            Hero hero = HeroTests.MakeHero(1, 30);
            hero.LearnSkillByServer(100101);
            hero.LearnSkillByServer(talentId);
            hero.SoulMaxPoint = 1000;
            hero.SoulPoint = 500;
            // SkillSoulDic is keyed by skill id and holds the soul put into that skill so far.
            hero.SkillSoulDic[talentId] = skillSoul;
            return hero;
        }

        [Fact]
        public void SoulSkillPanelShowsTheChosenSkillsSoulAndInfusesAHundred()
        {
            Hero hero = SoulHero(100201, 400);
            HudMenuTests.PlaceMainMenu(); // the bomb-soul panel's soul-skill page with its six slots
            GameUIMessageBox box = GameUIMessageBox.Instance;
            GameUISoulSkill panel = GameUISoulSkill.Instance;
            GameUIMainMenu.Instance.SetCurStatue(GameUIMainMenu.E_UISTATUS.E_BOMBSOUL);
            GameObject page = new GameObject("RoleSkill");
            page.AddComponent<Btn_BombSoul>().Btn_Type = Btn_BombSoul.Btn_Bomb.RoleSkill;

            // Clicking the role-skill page button opens the soul-skill page and fills its slots
            // from the hero's talents.
            page.SendMessage("OnClick");
            // m_slotSets is a static list of the page's slots, and the talent lands in the first
            // one.
            SoulSkillSlot slot = SoulSkillSlot.m_slotSets[0];
            Assert.True(panel.m_rootUI.activeSelf);
            Assert.Equal("500/1000", panel.m_txtCurRoleSoul.text);
            Assert.Equal("Soul Slash", slot.m_skillName.text);
            slot.SendMessage("OnClick");
            Assert.True(slot.m_backgroundSelected.enabled);
            Assert.True(panel.m_rightSkillLevelUp.activeSelf);
            Assert.Equal("1/2", panel.m_txtSkillLevel.text);
            Assert.Equal("Damage +5%", panel.m_txtSkillCurEffect.text);
            Assert.Equal("Damage +10%", panel.m_txtSkillNextEffect.text);
            Assert.Equal("400/1000", panel.m_txtCurSkillSoul.text);
            // The slider is skill soul over its cap: 400 / 1000 = 0.4.
            Assert.Equal(0.4f, panel.m_sliderCurSkillSoul.sliderValue, 3);

            panel.ButtonStartSkill();
            SentOperation sent = HeroTests.Sent(231);
            Assert.Equal((byte)SKILL_OP_CODE.SKILL_SOUL_ADD, sent.Parameters[1]);
            Assert.Equal(100201, sent.Parameters[2]);
            // One press of the button infuses a fixed 100 soul into the selected skill.
            Assert.Equal(100, sent.Parameters[6]);

            hero.SkillSoulDic[100201] = 1000; // full, but the soul book is not in the bag
            // The panel refreshes only when UpdateEvent processes the queued event, not when the
            // dictionary changes.
            MultiplayManager.Instance.AddNewEvent(MPETypes.ROLE_SKILL_ADDSOUL);
            MultiplayManager.Instance.UpdateEvent();
            Assert.Equal("1000/1000", panel.m_txtCurSkillSoul.text);
            // Once the skill's soul is full, the button turns from infusing to learning, and
            // learning checks the bag for the skill's book first.
            panel.ButtonStartSkill();
            Assert.True(box.m_MsgOkBox.activeSelf);
            Assert.Equal(GameConfig.GetString("SOUL_LEARN_NOBOOK"), box.m_txtOkBox.text);

            ItemsKit.Give(560101); // the Soul Slash book
            panel.ButtonStartSkill();
            // With the book in the bag the same button sends the learn request instead of the
            // message box.
            Assert.Equal((byte)SKILL_OP_CODE.SOUL_LEARN, HeroTests.Sent(231).Parameters[1]);
        }

        [Fact]
        public void HoldingTheLearnButtonInfusesSoulByTheLogOfTheTicksUntilReleased()
        {
            Hero hero = SoulHero(100201, 0);
            // The components are placed and run for one tick so they start up; the root is hidden
            // before SetShow opens it.
            SoulSkillSlot slot = Place<SoulSkillSlot>();
            GameUISoulSkill panel = Place<GameUISoulSkill>();
            panel.m_rootUI.SetActive(false);
            SoulSkillLearnButton button = Place<SoulSkillLearnButton>();
            Host.Run(1);
            panel.SetShow(true);
            slot.SendMessage("OnClick");

            // Pressing starts the effect and the per-tick infusion, and releasing sends the
            // accumulated total in a single operation.
            button.SendMessage("OnPress", true);
            Assert.True(panel.m_learnSoulEffect.activeSelf);
            Host.Run(44); // ticks at 1.2, 1.3 and 1.4 s: ln 2 + ln 3 + ln 4, a hundred each
            // The figures match truncating each tick to a whole number: 69 + 109 + 138 = 316 put
            // into the skill, leaving 500 − 316 = 184 to the role.
            Assert.Equal("316/1000", panel.m_txtCurSkillSoul.text);
            Assert.Equal("184/1000", panel.m_txtCurRoleSoul.text);
            button.SendMessage("OnPress", false);
            Assert.False(panel.m_learnSoulEffect.activeSelf);
            SentOperation sent = HeroTests.Sent(231);
            Assert.Equal(100201, sent.Parameters[2]);
            Assert.Equal(316, sent.Parameters[6]);
        }

        [Fact]
        public void BaohunPanelShowsTheBurstSkillAndLearnsItsNextLevelWhenFull()
        {
            Hero hero = SoulHero(100301, 500);
            GameUIBaohunSkill panel = Place<GameUIBaohunSkill>();
            panel.m_rootUI.SetActive(false);
            Host.Run(1);

            panel.SetShow(true);
            Assert.Equal("1/2", panel.m_txtSkillLevel.text);
            Assert.Equal("Soul burst damage +5%", panel.m_txtCurEffect.text);
            // The talent's soul equals its cap, so the button sends SOUL_LEARN rather than an
            // infusion.
            Assert.Equal("500/500", panel.m_txtCurSkillSoul.text);
            Assert.Equal("500/1000", panel.m_txtCurRoleSoul.text);
            panel.ButtonStartSkill();
            SentOperation sent = HeroTests.Sent(231);
            Assert.Equal((byte)SKILL_OP_CODE.SOUL_LEARN, sent.Parameters[1]);
            Assert.Equal(100301, sent.Parameters[2]);

            // The server's confirmation is modelled by learning level two and raising the learn
            // event with its id.
            hero.LearnSkillByServer(100302);
            MultiplayManager.Instance.AddNewEvent(MPETypes.ROLE_SOUL_SKILL_LEARN, 100302);
            MultiplayManager.Instance.UpdateEvent();
            Assert.Equal("2/2", panel.m_txtSkillLevel.text);
            // At the last level there is no soul count to show, so the text is empty and the
            // slider stays full.
            Assert.Equal(string.Empty, panel.m_txtCurSkillSoul.text);
            Assert.Equal(1f, panel.m_sliderSkillSoul.sliderValue);
        }

        [Fact]
        public void KiteSkillIsAskedForThenHitsTheEnemiesAroundAndWaitsOutItsCooldown()
        {
            Hero hero = HeroTests.MakeHero(1, 10);
            hero.myRoleData.RoleID = 7;
            PlayerController pc = Player(hero);
            // The player is given the player health group, and each monster gets the monster
            // group.
            pc.gameObject.AddComponent<Health>().m_Group = eHealthGroup.EPG_PLAYER;
            foreach (int id in new[] { 42, 43 })
            {
                GameObject monster = new GameObject("Monster" + id);
                monster.AddComponent<RoleData>().RoleID = id;
                monster.AddComponent<Health>().m_Group = eHealthGroup.EPG_MONSTER;
                // The player stands at the origin, so monster 42 at x = 100 lies inside the 250
                // circle and monster 43 at x = 1000 lies outside it.
                monster.transform.position = new Vector3(id == 42 ? 100 : 1000, 0, 0);
            }
            Host.Run(1);

            SpriteSkillCaster caster = SpriteSkillCaster.Instance;
            Assert.False(caster.RequestCastSkill(4242)); // no such skill
            // A known skill that is not cooling down produces a request to the server instead of
            // casting at once.
            Assert.True(caster.RequestCastSkill(1002));
            SentOperation sent = HeroTests.Sent(177);
            Assert.Equal((byte)22, sent.Parameters[244]);
            Assert.Equal(1002, sent.Parameters[8]);

            caster.HeroCastSkill(1002); // the server's go: a 250 circle
            // The hit report carries the caster's role id under key 1, the skill under key 2 and a
            // table of struck role ids under key 3.
            Hashtable hit = (Hashtable)HeroTests.Sent(177).Parameters[245];
            Assert.Equal(7, hit[(byte)1]);
            Assert.Equal(1002, hit[(byte)2]);
            Hashtable targets = (Hashtable)hit[(byte)3];
            Assert.True(targets.ContainsKey(42));
            Assert.False(targets.ContainsKey(43));
            Assert.True(caster.IsInCD(1002));
            // The cooldown begins at the cast, so only a little of its 5 s has gone by here.
            Assert.InRange(caster.GetSkillLeftCD(1002), 4.5f, 5f);
            // A skill still cooling down is refused without sending anything.
            Assert.False(caster.RequestCastSkill(1002));
        }

        [Fact]
        public void KiteSkillListShowsEachSkillsLevelAndMarksTheEquippedOne()
        {
            HeroTests.MakeHero(1, 10);
            // Two skills are set up: 9001 at level 2 and equipped, and 9002 at level 0.
            KiteDatas.KiteSkills[9001] = new SpriteSetSkill { m_ID = 9001, m_slot = 1, m_nLevel = 2, m_nMaxLevel = 5 };
            KiteDatas.KiteSkills[9002] = new SpriteSetSkill { m_ID = 9002, m_slot = 2, m_nLevel = 0, m_nMaxLevel = 5 };
            KiteDatas.m_KiteNowSkill = 9001;
            HudMenuTests.PlaceMainMenu(); // the bomb-soul panel's kite-skill page
            GameUIMainMenu.Instance.SetCurStatue(GameUIMainMenu.E_UISTATUS.E_BOMBSOUL);
            KiteskillGrid_list grid = KiteskillGrid_list.Instance;

            grid.RefreshGrid();
            // One grid child is made per entry in KiteSkills.
            Assert.Equal(2, grid.transform.childCount);
            KiteSkillupgradeSlot first = grid.transform.GetChild(0).GetComponent<KiteSkillupgradeSlot>();
            KiteSkillupgradeSlot second = grid.transform.GetChild(1).GetComponent<KiteSkillupgradeSlot>();
            Assert.Equal("2/5", first.m_Num.text);
            Assert.Equal(Color.white, first.m_Icon.color);
            Assert.True(first.m_Equip.enabled);
            Assert.Equal("0/5", second.m_Num.text);
            // A level-0 skill has its icon greyed and no equip mark.
            Assert.Equal(Color.grey, second.m_Icon.color);
            Assert.False(second.m_Equip.enabled);
            // The upgrade view's selected id is 9001, the equipped skill, which is also first in
            // the grid.
            Assert.Equal(9001, KiteSkillUpgradeSys.Instance.m_UID);
        }

        [Fact]
        public void KiteSkillDetailShowsItsLockAndUpgradesAfterTheEffect()
        {
            HeroTests.MakeHero(1, 10);
            // The skill unlocks at kite level 3 while the kite is level 1, so the detail should
            // show it as locked.
            KiteDatas.KiteSkills[9001] = new SpriteSetSkill { m_ID = 9001, m_nLevel = 1, m_nMaxLevel = 5, m_nExp = 40, m_nUnLockLV = 3 };
            KiteDatas.m_KiteLV = 1;
            HudMenuTests.PlaceMainMenu(); // the bomb-soul panel's kite-skill page
            GameUIMessageBox box = GameUIMessageBox.Instance;
            GameUIMainMenu.Instance.SetCurStatue(GameUIMainMenu.E_UISTATUS.E_BOMBSOUL);
            KiteSkillUpgradeSys sys = KiteSkillUpgradeSys.Instance;
            Assert.Equal((byte)1, HeroTests.Sent(145).Parameters[0]); // the pet's details on opening
            KiteSkillDetailIcon detail = KiteSkillDetailIcon.Instance;
            KiteskillGrid_list.Instance.RefreshGrid();
            KiteSkillupgradeSlot slot = KiteskillGrid_list.Instance.transform.GetChild(0).GetComponent<KiteSkillupgradeSlot>();

            slot.SendMessage("OnClick");
            Assert.True(sys.m_Detail.activeSelf);
            Assert.False(sys.m_Normal.activeSelf);
            Assert.Equal("Kite Strike", detail.m_ItemName.text);
            string[] lines = detail.m_Explain.text.Split('\n');
            Assert.Equal("Soul cost: " + GameConfig.Instance.SkillDB.GetSkillByID(9001).m_CostValue, lines[0]);
            Assert.Equal("Upgrade: 40 exp", lines[3]);
            Assert.True(sys.m_Locklabel.enabled); // unlocked at kite level 3
            // While locked, the lock label is shown and the first button is disabled.
            Assert.False(sys.m_Btns1.enabled);

            sys.UpgradeSkill();
            // Confirming in the message box starts the upgrade effect and turns on the NoHIT
            // object until the request goes out.
            box.m_Yes.SendMessage("OnClick");
            Assert.True(sys.m_learnSoulEffect.activeSelf);
            Assert.True(UIBombSoulPanel.Instance.NoHIT.activeSelf);
            Host.Run(60);
            // The upgrade (sub-op 12) is not sent during the first 60 ticks; it goes out only once
            // the effect has run.
            Assert.DoesNotContain(Peer.SentOperations, o => o.OperationCode == 145 && (byte)o.Parameters[0] == 12);
            Assert.True(RunUntil(() => (byte)LastSent(145).Parameters[0] == 12, 30)); // after 2.2 s
            SentOperation sent = LastSent(145);
            Assert.Equal(9001, sent.Parameters[20]);
            // NoHIT is turned off again after the upgrade request is sent.
            Assert.False(UIBombSoulPanel.Instance.NoHIT.activeSelf);
        }

        [Fact]
        public void KitePanelShowsTheStatsWithTheNextLevelsGainsAndTheBlessBar()
        {
            InvGameItem upgradeItems = HeroTests.Item(1, 560001); // three of the kite's upgrade item in the bag
            upgradeItems.CountOfStack = 3;
            HeroTests.MakeHero(1, 10).myRoleData.BackpackItems.Add(upgradeItems);
            // The list holds level 1 at index 0 and level 2 at index 1; the upgrade view shows the
            // difference between them.
            KiteDatas.KITEDATA_list.Add(new SpriteSetData { m_Atk = 100, m_Def = 50, m_HP = 500, m_MP = 100, m_Crit = 2, m_Dodge = 3, m_nNextMaxExp = 300, m_nNeedCount = 2, m_nNeedMoney = 1000 });
            KiteDatas.KITEDATA_list.Add(new SpriteSetData { m_Atk = 110, m_Def = 55, m_HP = 550, m_MP = 110, m_Crit = 3, m_Dodge = 4 });
            KiteDatas.m_nMaxLevel = 10;
            KiteDatas.m_KiteBless = 150;
            KiteDatas.m_nItemID = 2002;
            KiteDatas.m_KiteShow = true;
            KiteDatas.Instance.m_ProAtk = 100;
            Place<AssetHolder>();
            HudMenuTests.PlaceMainMenu(); // the city's kite window
            KiteSysControl control = KiteSysControl.Instance;
            GameUIKite panel = GameUIKite.Instance;
            // The kite window stays hidden until SetShow.
            Assert.False(panel.UIRoot.activeSelf);

            panel.SetShow(true);
            Assert.True(control.Btn_upgrade.activeSelf);
            Assert.False(control.Btn_upgrade_confirm.activeSelf);
            // This label shows the number of upgrade items in the bag, here the stack of 3.
            Assert.Equal("3", control.lbl_VIPgolde.text);
            control.SetKiteLV(1);
            Assert.StartsWith("Lv.1 Paper Kite", control.lbl_kite_title.text);
            Assert.Equal(string.Format(GameConfig.GetString("EQUIP_PROPERTY_ATK_VALUE"), 100), control.lbl_kite_explain1.text.Split('\n')[0]);
            // The bless bar is scaled by bless over next-level exp: 150 / 300 of a 300-pixel bar
            // gives 150.
            Assert.Equal(150f, control.m_Bar.transform.localScale.x); // half of 300 px
            // The bar is shifted left by half its missing width: −(300 − 150) / 2 = −75.
            Assert.Equal(-75f, control.m_Bar.transform.localPosition.x);
            // The cost line joins the needed item count with its name, then the gold from level
            // 1's data.
            Assert.Equal("2Enhance Stone   " + string.Format(GameConfig.GetString("AU_GOLD"), 1000), control.lbl_upgradeNeed.text);
            Assert.False(control.lbl_relaxing.enabled); // the pet is out

            control.KITE_UPGRADE = true; // the upgrade view shows what the next level adds
            control.SetKiteLV(1);
            // Attack gains 110 − 100 = 10, shown in green after the current value.
            Assert.EndsWith(" [00ff00]+10[-]", control.lbl_kite_explain1.text.Split('\n')[0]);
            // Both crit and dodge rise by one point between the levels, so this line ends in +1%.
            Assert.EndsWith(" [00ff00]+1%[-]", control.lbl_kite_explain2.text.Split('\n')[1]);
        }

        [Fact]
        public void PetFollowsItsTargetFasterWhenFarAndPutsItselfAwayWhenTheTargetIsGone()
        {
            GameObject target = new GameObject("Player");
            target.transform.position = new Vector3(10, 0, 0);
            KiteFlyFollow pet = Place<KiteFlyFollow>();
            // The same transform serves as the pet's follow target and its head anchor.
            pet.m_TargetFollow = pet.m_PlayerHead = target.transform;
            Host.Run(30);
            // After 30 ticks the pet has moved part of the way from the origin towards x = 10, but
            // has not arrived.
            Assert.InRange(pet.transform.position.x, 0.5f, 9.5f);
            Assert.True(pet.followSpeed > 1f); // 10 away is beyond its distance of 5

            Object.DestroyImmediate(target);
            Host.Run(1);
            // When its target is destroyed the pet hides its own object on the next tick.
            Assert.False(pet.gameObject.activeSelf);
        }
    }
    // The HUD's skill and quick-use buttons in a map, as the start's UI root and the hero's body hold them.
    public class HeroSkillBarTests : WorldNetTest
    {
        public override void Dispose()
        {
            // The skill cooldowns are cleared through MyHero before the instance is nulled, since
            // MyHero is still needed for that call.
            Hero.MyHero.ClearSkillCD();
            Hero.mInstance = null;
            ActionManager.Instance.CleanCD();
            base.Dispose();
        }

        // The server's skill list gives Slash, put on the second button: that button shows it and sets its slot, is off on short
        // MP, and a press casts the skill (its cast reaches the server) and counts its cooldown; the fifth, past the role's four
        // slots, is locked.
        [Fact]
        public void SkillBarButtonShowsItsSlotsSkillCastsItOnAPressAndCountsTheCooldown()
        {
            EnterTheMainCity();
            EnterMap(201);
            Hero hero = Hero.MyHero;
            hero.MaxMP = 100;
            hero.MP = 100;
            // true picks the skill shortcuts, and index 1 is the second button.
            hero.heroShortCut.SetShortCutValue(true, 1, 100101);
            // The answer stands in for the server's skill list (sub-op 1) naming 100101, and the
            // bar fills in from it.
            Answer(231, new Dictionary<byte, object> { { 1, (byte)1 }, { 5, new Hashtable { { 100101, 0 } } } });
            UIPlayerSkillSlot[] buttons = GameUIHUD.Instance.m_SkillBtns.Select(b => b.GetComponent<UIPlayerSkillSlot>()).ToArray();
            Assert.True(RunUntil(() => buttons[1].m_icon.enabled, 30));
            Assert.Equal("skillc_slash", buttons[1].m_icon.spriteName);
            Assert.False(buttons[0].m_icon.enabled);
            Assert.True(buttons[4].m_lock.enabled);
            // m_SlotSkill is private, so reflection is used to check which skill id each slot
            // holds.
            int[] slots = (int[])typeof(PlayerController).GetField("m_SlotSkill", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(hero.heroController);
            Assert.Equal(new[] { 0, 1001 }, slots.Take(2));
            // With full MP the skill is usable, so the disable overlay is off.
            Assert.False(buttons[1].disableField.enabled);

            buttons[1].SendMessage("OnPress", true);
            // The filter on parameter 8 picks out the cast among any other 177 operations the
            // skill sends.
            Assert.True(RunUntil(() => Sent(177, 8).Count > 0, 30)); // the skill's cast, whatever its end sends after it
            Assert.Equal(1001, ((Hashtable)Sent(177, 8).Single().Parameters[4])[(byte)8]);
            Host.Run(5);
            Assert.Equal("1s", buttons[1].txtCDMS.text); // Slash cools down 2 s
            hero.MP = 5; // Slash costs 10
            // The disable overlay reacts to MP as it changes: 5 is below Slash's cost of 10.
            Assert.True(buttons[1].disableField.enabled);
        }

        // A potion on the second quick-use shortcut: the second button shows its count, uses it, counts the cooldown and
        // forgets it when the bag has none.
        [Fact]
        public void QuickUseButtonUsesItsShortcutsPotionCountsItsCooldownAndForgetsItWhenGone()
        {
            EnterTheMainCity();
            EnterMap(201);
            Hero hero = Hero.MyHero;
            // The item's uid is 91, the value USE_ITEM is sent with.
            InvGameItem potions = HeroTests.Item(91, 2001);
            potions.CountOfStack = 120;
            hero.HeroBackpack.AddItem(potions, false);
            // false picks the quick-use shortcuts, and index 1 is the second quick-use button.
            hero.heroShortCut.SetShortCutValue(false, 1, 2001);
            UISkillSlot slot = GameUIHUD.Instance.m_QuickDrug[1].GetComponent<UISkillSlot>();
            Host.Run(1);
            // The label shows 99 for a stack of 120.
            Assert.Equal("99", slot.label.text);
            Assert.True(slot.background.enabled);
            Assert.False(GameUIHUD.Instance.m_QuickDrug[0].GetComponent<UISkillSlot>().background.enabled);

            slot.SendMessage("OnClick");
            // A click sends USE_ITEM with the bag item's uid, not its item id.
            SentOperation sent = HeroTests.Sent(180);
            Assert.Equal((byte)ITEM_OP_CODE.USE_ITEM, sent.Parameters[0]);
            Assert.Equal(91, sent.Parameters[1]);
            Host.Run(5);
            Assert.Equal("4s", slot.txtCDMS.text); // potions cool down 5 s

            // Once the stack leaves the bag, the next tick clears the shortcut to 0 and hides the
            // button.
            hero.HeroBackpack.PickupBackpackItemByUID(91);
            Host.Run(1);
            Assert.Equal(0, hero.heroShortCut.GetShortCutValue(false, 1));
            Assert.False(slot.background.enabled);
        }
    }
}
