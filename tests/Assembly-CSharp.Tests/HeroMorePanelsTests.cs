using System.Collections;
using System.Linq;
using ExitGames.Client.Photon;
using UnityEngine;
using Xunit;

namespace AssemblyCSharp.Tests
{
    // The hero's warehouse, character, skill, talent and role-soul panels, placed as the host places scripts.
    public class HeroMorePanelsTests : HostTest
    {
        public HeroMorePanelsTests()
        {
            // Tables load before connecting, so every test starts with config and a connection.
            HeroTablesTests.LoadConfig();
            Connect();
        }

        public override void Dispose()
        {
            // These statics outlive a test: hero, handler, selected skill, drag slots, cursor item
            // and cooldowns. Left set, they would carry a cooldown or stale slots into the next
            // test.
            Hero.mInstance = null;
            NetMsgHandler.Instance = null;
            UISkillLearnSlot.SelectedItem = null;
            UISkillDragSlot.ms_dragSlots.Clear();
            UIItemSlot.s_cursorItem.CleanItem();
            ActionManager.Instance.CleanCD();
            base.Dispose();
        }

        // a part of a prefab: its references filled, then enabled
        internal static T Part<T>(string name, Transform parent) where T : Component
        {
            GameObject go = new GameObject(name);
            // Inactive so Awake and OnEnable do not run before the references are filled.
            // Activating runs them.
            go.SetActive(false);
            if (parent != null) go.transform.parent = parent;
            T part = Host.FillSceneReferences(go.AddComponent<T>());
            go.SetActive(true);
            return part;
        }

        [Fact]
        public void WarehouseAsksForItsItemsAndShowsTheMoney()
        {
            Hero hero = HeroTests.MakeHero(1, 10);
            hero.VipGold = 30;
            GameUIWarehouse panel = Place<GameUIWarehouse>();
            Host.Run(1);
            // The root stays hidden until SetShow.
            Assert.False(panel.m_uiRoot.activeSelf);

            panel.SetShow(true);
            Assert.Equal("1000", panel.m_lblGold.text);
            Assert.Equal("30", panel.m_lblGoldVip.text);
            SentOperation sent = HeroTests.Sent(180);
            Assert.Equal((byte)ITEM_OP_CODE.WAREHOUSE_DATA, sent.Parameters[0]);
            hero.Gold = 1500;
            Assert.Equal("1500", panel.m_lblGold.text);
            panel.SetShow(false);
            // A hidden panel ignores money changes, so the label keeps 1500.
            hero.Gold = 1;
            Assert.Equal("1500", panel.m_lblGold.text);

            UICheckbox tab = Part<UICheckbox>("Tab3", panel.transform);
            tab.gameObject.AddComponent<UIWarehouseTab>().nIndex = 2;
            // One frame starts the tab before it is clicked.
            Host.Run(1);
            tab.SendMessage("OnClick");
            Assert.Equal(2, hero.CurIndexOfBagForWarehouse);
        }

        [Fact]
        public void WarehouseGridShowsTheLoadedItemsOfThePage()
        {
            Hero hero = HeroTests.MakeHero(1, 10);
            GameUIWarehouse panel = Place<GameUIWarehouse>();
            GameObject gridObject = new GameObject("Grid");
            // The grid is inactive until its template is set, so it builds from the template on
            // enabling.
            gridObject.SetActive(false);
            UIItemWarehouse grid = gridObject.AddComponent<UIItemWarehouse>();
            grid.template = Part<UIWarehouseSlot>("Slot", null).gameObject;
            gridObject.SetActive(true);
            Host.Run(1);
            UIWarehouseSlot[] slots = grid.GetComponentsInChildren<UIWarehouseSlot>();
            Assert.Equal(24, slots.Length); // 6 rows of 4
            // Slot 4 starts the second row.
            Assert.Equal(new Vector3(74, -202, 0), slots[4].transform.localPosition);

            panel.SetShow(true);
            InvGameItem potions = HeroTests.Item(95, 2001);
            potions.CountOfStack = 5;
            hero.mHeroWarehouse.AddItem(potions); // as NetMsgHandler loads the warehouse answer
            MultiplayManager.Instance.AddNewEvent(MPETypes.LOAD_WAREHOUSE);
            // The load event is what refreshes the slots. Adding the item alone does not show it.
            MultiplayManager.Instance.UpdateEvent();
            Assert.True(slots[0].icon.enabled);
            Assert.Equal("Item_Potion_01", slots[0].icon.spriteName);
            Assert.Equal("5", slots[0].label.text);
            Assert.False(slots[1].icon.enabled);
        }

        [Fact]
        public void CharacterPanelShowsTheStatsAndUsesTheChosenItem()
        {
            Hero hero = HeroTests.MakeHero(1, 10);
            GameUIEquipment panel = Place<GameUIEquipment>();
            Host.Run(1);
            Assert.False(panel.IsShow());

            panel.SetShow(true);
            panel.SetShowWhat(true, GameUIEquipment.E_SHOWWHAT.E_SHOWATTRIBUTE);
            Assert.Equal("LV.10", panel.m_LabelLevel.text);
            Assert.Equal("1000", panel.m_lblGold.text);
            string[] rows = panel.m_chtAttributesRight.text.Split('\n');
            Assert.Equal("10", rows[0]);
            Assert.Equal((hero.GetUpLevelExp() - hero.Exp).ToString(), rows[1]);
            hero.Level = 70;
            // At level 70 the experience-to-next row reads MAX.
            Assert.Equal("MAX", panel.m_chtAttributesRight.text.Split('\n')[1]);
            Assert.Equal("LV.70", panel.m_LabelLevel.text);

            hero.heroObj = new GameObject("Hero");
            InvGameItem potion = HeroTests.Item(90, 2001);
            hero.HeroBackpack.AddItem(potion, false);
            panel.DoShowUseItem(potion);
            Assert.True(panel.m_panelUseItem.activeSelf);
            Assert.Equal(string.Format(GameConfig.GetString("BAG_USE_ITEM"), potion.baseItem.name), panel.m_willUseContent.text);
            panel.DoUseItem();
            SentOperation sent = HeroTests.Sent(180);
            Assert.Equal((byte)ITEM_OP_CODE.USE_ITEM, sent.Parameters[0]);
            // The item is sent by its uid, 90.
            Assert.Equal(90, sent.Parameters[1]);
            Assert.False(panel.m_panelUseItem.activeSelf);
            panel.DoShowUseItem(potion); // the potions' cooldown runs 5 s
            Assert.Equal(string.Format(GameConfig.GetString("BAG_ITEM_CD"), potion.baseItem.name, 5), panel.m_willUseContent.text);

            panel.SetShow(false, GameUIEquipment.E_WHERE.E_ATGAMEPLAY);
            Assert.False(panel.IsShow());
        }

        [Fact]
        public void RoleInfoGridFillsEighteenRowsWithGuildBonuses()
        {
            Hero hero = HeroTests.MakeHero(1, 10);
            hero.GuildAdd_HeroSTR = 5;
            RoleInfoElement grid = Place<RoleInfoElement>();
            grid.template = Part<RoleInfoSlot>("Row", null).gameObject;
            grid.maxRows = 5;
            // The row count follows maxItemCount, 18, not maxRows.
            grid.maxItemCount = 18;
            Host.Run(2);
            RoleInfoSlot[] rows = grid.GetComponentsInChildren<RoleInfoSlot>();
            Assert.Equal(18, rows.Length);

            RoleInfoSlot title = rows[0];
            Assert.Equal(GameConfig.GetString("HUD_SITUATION"), title.TitleLabel.text);
            // Title rows hide their left label.
            Assert.False(title.LeftLabel.gameObject.activeSelf);
            RoleInfoSlot str = rows[6];
            Assert.Equal(GameConfig.GetString("TIP_STR"), str.LeftLabel.text);
            // Guild bonus first, then the total: "(" + GUILDADD + "+5)" followed by HeroSTR.
            Assert.Equal("(" + GameConfig.GetString("GUILDADD") + "+5)" + hero.HeroSTR, str.RightLabel.text);

            hero.GuildAdd_HeroSTR = 0;
            hero.BoardCastAttrDataChanged(Hero.E_ATTR_DATA.EQUIPMENT); // rows follow equipment changes
            Assert.Equal(hero.HeroSTR.ToString(), str.RightLabel.text);
        }

        [Fact]
        public void SkillPanelListsTheClassSkillsAndAsksToLearnTheSelectedOne()
        {
            Hero hero = HeroTests.MakeHero(1, 10);
            HudMenuTests.PlaceMainMenu(); // the skill window with its nine learn slots
            GameUIMessageBox box = GameUIMessageBox.Instance;
            GameUISkill panel = GameUISkill.Instance;
            Assert.False(panel.m_rootUI.activeSelf);

            GameUIMainMenu.Instance.SetCurStatue(GameUIMainMenu.E_UISTATUS.E_SKILL);
            UISkillLearnSlot slot = UISkillLearnSlot.m_slotSets[0];
            Assert.Equal(9, UISkillLearnSlot.m_slotSets.Count);
            Assert.Equal("Slash", slot.m_skillName.text);
            Assert.Equal("skill_slash", slot.icon.spriteName);
            Assert.Equal("Slash", panel.m_lblSkillName.text); // the first slot is shown
            Assert.True(panel.m_learnButton.gameObject.activeSelf);

            panel.m_learnButton.SendMessage("OnClick");
            Assert.True(box.m_MsgBoxPanel.activeSelf);
            Assert.Equal(GameConfig.GetString("SKILL_NEWLEARN1") + "\nSlash", box.m_txtContent.text);
            box.m_Yes.SendMessage("OnClick");
            SentOperation sent = HeroTests.Sent(231);
            Assert.Equal((byte)SKILL_OP_CODE.LEARN, sent.Parameters[1]);
            // The selected skill's id, 100101, goes under parameter 2.
            Assert.Equal(100101, sent.Parameters[2]);
        }

        [Fact]
        public void DroppedSkillMovesToItsShortcutAndALockedPageIsBoughtWithDiamonds()
        {
            Hero hero = HeroTests.MakeHero(1, 10);
            // The hero must know the skill for the drop onto a shortcut to be accepted.
            Assert.True(hero.LearnSkillByServer(100101));
            // Three open slots, so slot index 3 starts locked.
            hero.SizeOfSkillSlot = 3;
            hero.VipGold = 1500;
            GameUIMessageBox box = PlaceMessageBox();
            UISkillDragSlot[] slots = new UISkillDragSlot[4];
            for (int i = 0; i < 4; i++)
            {
                slots[i] = Part<UISkillDragSlot>("Skill" + i, null);
                slots[i].shortCutIndex = i;
            }
            Host.Run(1);

            UIItemSlot.s_cursorItem.SetSkillItem(100101);
            slots[0].SendMessage("OnDrop", (GameObject)null);
            Assert.Equal(100101, hero.heroShortCut.GetShortCutValue(true, 0));
            Assert.Equal("skill_slash", slots[0].icon.spriteName);
            UIItemSlot.s_cursorItem.SetSkillItem(100101);
            slots[1].SendMessage("OnDrop", (GameObject)null);
            Assert.Equal(0, hero.heroShortCut.GetShortCutValue(true, 0)); // one shortcut a skill
            Assert.False(slots[0].icon.enabled);
            Assert.Equal(100101, hero.heroShortCut.GetShortCutValue(true, 1));

            Assert.True(slots[3].m_lock.enabled);
            slots[3].SendMessage("OnTooltip", true);
            // The unlock price of 1000 is within the 1500 diamonds, so the request goes out.
            Assert.Equal(string.Format(GameConfig.GetString("PAY_UNLOCK_SKILLPAGE"), 1000), box.m_txtContent.text);
            box.m_Yes.SendMessage("OnClick");
            Assert.NotNull(HeroTests.Sent(222));
            MultiplayManager.Instance.AddNewEvent(MPETypes.UNLOCK_SKILLPAGE_OK, 1);
            MultiplayManager.Instance.UpdateEvent();
            // The unlock event raises the slot count by one and removes the lock.
            Assert.Equal(4, hero.SizeOfSkillSlot);
            Assert.False(slots[3].m_lock.enabled);
        }

        [Fact]
        public void TalentPanelAddsAPointAndSendsTheNewTalentsButForgettingNeedsDiamonds()
        {
            Hero hero = HeroTests.MakeHero(1, 20); // Soul Slash's level
            hero.VipGold = 100;
            HudMenuTests.PlaceMainMenu(); // the talent window with a slot set a class
            GameUIMessageBox box = GameUIMessageBox.Instance;
            GameUITalent panel = GameUITalent.Instance;
            UITalentSlot[] slots = panel.m_SlotSets[0].GetComponentsInChildren<UITalentSlot>();
            UITalentSlot slot = slots[0];

            GameUIMainMenu.Instance.SetCurStatue(GameUIMainMenu.E_UISTATUS.E_TALENT);
            Assert.Equal(new[] { "0/1", "0/1", "0/1", "0/1", "0/2", "0/2" }, slots.Select(s => s.m_showLevel.text)); // the warrior's six
            Assert.Equal("Treasure Hunter", panel.m_lblTitleName.text);
            Assert.True(slot.m_backgroundSelected.enabled);
            Assert.False(panel.m_SlotSets[1].activeSelf);
            panel.m_addButton.SendMessage("OnClick");
            Assert.Equal("1/1", slot.m_showLevel.text);
            // Ten points at first; one spent leaves 9.
            Assert.Equal(string.Format(GameConfig.GetString("UITALENT_REMAINPOTINT"), 9), panel.m_lblRemainPoint.text);
            Assert.False(panel.m_addButton.gameObject.activeSelf); // nothing more to add there
            slots[1].SendMessage("OnClick"); // Slash, which Soul Slash needs
            panel.m_addButton.SendMessage("OnClick");
            slots[4].SendMessage("OnClick");
            Assert.Equal("Soul Slash", panel.m_lblTitleName.text);
            panel.m_addButton.SendMessage("OnClick");
            Assert.Equal("1/2", slots[4].m_showLevel.text);
            panel.Finish();
            SentOperation sent = HeroTests.Sent(232);
            Assert.Equal((byte)TALENT_OP_CODE.LEARN_MULITY, sent.Parameters[1]);
            Hashtable learnt = (Hashtable)sent.Parameters[3];
            // Sent in the order the points were added: the first talent, Slash, then Soul Slash.
            Assert.Equal(new object[] { 101901, 100101, 100201 }, new[] { learnt[0], learnt[1], learnt[2] });
            // The handler is placed only now, so the server's answer is read.
            Place<NetMsgHandler>();
            Peer.ServerRespond(new OperationResponse { OperationCode = 232, ReturnCode = 1, Parameters = sent.Parameters }); // the server's yes
            Assert.True(RunUntil(() => Hero.IsTalentLearnt(100201, hero.LearntTalentList)));
            panel.SetShow(false);
            // Reopening reloads the levels from the hero's learnt list.
            panel.SetShow(true);
            Assert.Equal("1/1", slot.m_showLevel.text);
            Assert.Equal("1/2", slots[4].m_showLevel.text);
            Assert.Equal(string.Format(GameConfig.GetString("UITALENT_REMAINPOTINT"), 9), panel.m_lblRemainPoint.text); // skills cost none

            panel.ForgetTalent(); // 200 + 10 a level
            // At level 20: 200 + 10 × 20 = 400.
            Assert.Equal(string.Format(GameConfig.GetString("TALENT_FORGETCONFIRM"), 400), box.m_txtContent.text);
            box.m_Yes.SendMessage("OnClick");
            // 100 diamonds is below 400, so the not-enough box opens instead of a request.
            Assert.True(box.m_notEnoughMoneyBox.activeSelf);
        }

        [Fact]
        public void RoleSoulMaxUpIsPaidForTheChosenDay()
        {
            Hero hero = HeroTests.MakeHero(1, 10);
            hero.SoulPoint = 300;
            hero.SoulMaxPoint = 1000;
            hero.VipGold = 500;
            hero.SoulPriceMaxUp1Day = 300;
            GameUIRoleSoul panel = Place<GameUIRoleSoul>();
            Host.Run(1);
            Assert.False(panel.m_root.activeSelf);

            panel.SetShow(true);
            Assert.Equal("300/1000", panel.m_txtLeftCurRoleSoul.text);
            Assert.Equal("-", panel.m_txtNextRoleSoul.text);
            panel.DoButtonMaxUp();
            Assert.True(panel.m_rootPanelSoulPay.activeSelf);
            // Opening the pay panel asks the server for the price.
            Assert.Equal((byte)CODE_ROLESOUL_TYPE.REQUEST_MAXUP_PRICE, HeroTests.Sent(146).Parameters[1]);
            Assert.Equal(3, panel.m_popupDays.items.Count);
            panel.SendMessage("OnSelectDay", GameConfig.GetString("SOUL_1DAY")); // the popup's pick
            // The one-day pick shows SoulPriceMaxUp1Day, 300.
            Assert.Equal("300", panel.m_txtVipGold.text);
            panel.DoWindowPay();
            SentOperation sent = HeroTests.Sent(146);
            Assert.Equal((byte)CODE_ROLESOUL_TYPE.PAY_MAXUP, sent.Parameters[1]);
            Assert.Equal((byte)ROLESOUL_DAY.DAY1, sent.Parameters[2]);
            Assert.False(panel.m_rootPanelSoulPay.activeSelf);
        }

        [Fact]
        public void RoleSoulCooldownShowsTheTimeLeftAndPaysToClearIt()
        {
            Hero hero = HeroTests.MakeHero(1, 10);
            // 3725 s is 1 h 2 min 5 s.
            hero.SetSoulCDLeftSec(3725);
            hero.SoulCleanCDPrice = 50;
            GameUIRoleSoulCD panel = Place<GameUIRoleSoulCD>();
            Host.Run(1);
            Assert.False(panel.m_root.activeSelf);

            MultiplayManager.Instance.AddNewEvent(MPETypes.ROLE_CLEANCD_OPEN);
            MultiplayManager.Instance.UpdateEvent();
            Assert.True(panel.m_root.activeSelf);
            Assert.Equal(string.Format(GameConfig.GetString("SOUL_CLEANCD"), 50), panel.m_txtCost.text);
            // the time left when the frame read the clock, however long the machine took: 1 h 2 min 5 s or less
            System.DateTime before = System.DateTime.Now;
            Host.Run(1);
            // Both bounds truncate to whole seconds. Every value between them, inclusive, is
            // accepted.
            int most = (int)(hero.GetSoulCDEndTime() - before).TotalSeconds, least = (int)(hero.GetSoulCDEndTime() - System.DateTime.Now).TotalSeconds;
            Assert.Contains(panel.m_txtLeftTime.text, Enumerable.Range(least, most - least + 1).Select(s => System.TimeSpan.FromSeconds(s)).Select(
                left => string.Format(GameConfig.GetString("SOUL_CD_LEFTTIME"), ((int)left.TotalHours).ToString(), left.Minutes.ToString(), left.Seconds.ToString())));

            panel.ConfirmPay();
            SentOperation sent = HeroTests.Sent(146);
            Assert.Equal((byte)CODE_ROLESOUL_TYPE.PAY_CLEANCD, sent.Parameters[1]);
            // Clearing the cooldown sends no day parameter.
            Assert.False(sent.Parameters.ContainsKey(2));
            Assert.False(panel.m_root.activeSelf);
        }
    }
}
