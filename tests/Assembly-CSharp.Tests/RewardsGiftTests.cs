/*
 * Drives the gift centre from the main menu through to a claimed reward. A menu click sends an
 * op-137 open-list request, and the test answers it with an open list and then with task data for
 * task 102; the tests then click tabs and claim buttons and check labels, colliders and sent
 * parameters. OpenGiftCentre and PlaceLevelTab are the shared setup. PlaceLevelTab stores the
 * level page's grid in a field that Row searches, so Row only works after PlaceLevelTab has run.
 * Dispose clears the gift message data before the base teardown and then drops the hero, so no
 * task data or hero carries into the next test.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using ExitGames.Client.Photon;
using UnityEngine;
using Xunit;

namespace AssemblyCSharp.Tests
{
    // The gift centre's task list and claim button, fed by the gift-task handler (op 137).
    public class RewardsGiftTests : HostTest
    {
        /// <summary>
        /// Set by PlaceLevelTab to the level gift page's grid, and read by Row. It stays null in
        /// tests that never call PlaceLevelTab.
        /// </summary>
        GoftGrid grid;

        /// <summary>
        /// The gift data is cleared first because OpenGiftCentre waits on findDataById(102); a task
        /// left over from an earlier test would end that wait at once.
        /// </summary>
        public override void Dispose()
        {
            UIGiftNetMsg.Instance.ClearData();
            base.Dispose();
            Hero.mInstance = null;
        }

        // The main city's gift centre opened from the main menu, its open list and the hero's task data answered.
        static UIGoftPanel OpenGiftCentre(Hashtable open)
        {
            // The panel is fetched before the click so the test can check that its root stays
            // hidden until the open list is answered.
            UIGoftPanel centre = UIGoftPanel.instance;
            Prepared<MainMenuButton>(b => b.mType = MainMenuButton.E_MPBUTTON_TYPE.OPENACTIVITY).SendMessage("OnClick");
            // The click must send an op-137 request whose parameter 0 asks for the open list; the
            // test waits for that request before checking it.
            Assert.True(RunUntil(() => LastSent(137) != null));
            Assert.Equal((byte)E_ACTIVE_TASK_TYPE.ROLE_ACTIVE_TASK_OPEN_LIST, LastSent(137).Parameters[0]);
            Host.Run(3); // the stand-in's own echo first
            // Sending the request alone leaves the centre hidden; only the answer below shows it.
            Assert.False(centre.rootObject.activeSelf);
            // The open list's keys are gift types. In the tests below, keys 1, 3 and 14 show up as
            // the First Recharge, Level Gift and Weekend Gift tabs.
            Answer(137, new Dictionary<byte, object> { { 0, (byte)E_ACTIVE_TASK_TYPE.ROLE_ACTIVE_TASK_OPEN_LIST }, { 1, open } });
            Assert.True(RunUntil(() => centre.rootObject.activeSelf));
            // Task data is keyed by task id. Only task 102 gets an entry, and the level tab test
            // later finds 102's claim button enabled and 103's disabled.
            Hashtable tasks = new Hashtable { { 102, new Hashtable { { (byte)0, 10 }, { (byte)1, (byte)0 }, { (byte)2, (byte)0 } } } };
            Answer(137, new Dictionary<byte, object> { { 0, (byte)E_ACTIVE_TASK_TYPE.ROLE_ACTIVE_TASK_DATA }, { 1, tasks } });
            // The method returns only after task 102 is stored, so callers get a centre whose task
            // data is already in place.
            Assert.True(RunUntil(() => UIGiftNetMsg.Instance.findDataById(102) != null));
            return centre;
        }

        /// <summary>
        /// Finds a tab by its visible label among the button parent's children. Array.Find returns
        /// null when no label matches, and the test without the first recharge gift relies on that.
        /// </summary>
        static ButtonGoft Tab(UIGoftPanel centre, string label)
        {
            ButtonGoft[] tabs = centre.rootObject.GetComponent<ButtonPanelManger>().buttonParent.GetComponentsInChildren<ButtonGoft>();
            return System.Array.Find(tabs, b => b.label.text == label);
        }

        // The level gift's page, its tab clicked.
        void PlaceLevelTab()
        {
            EnterTheMainCity();
            // Keys 1 and 3 open the first recharge and level gift tabs. The level page is panel
            // index 1, matching the uiIndex of row 3 in the table tests.
            UIGoftPanel centre = OpenGiftCentre(new Hashtable { { 1, new Hashtable() }, { 3, new Hashtable() } });
            Tab(centre, "Level Gift").SendMessage("OnClick");
            grid = centre.goPanels[1].GetComponent<GoftGrid>();
        }

        GiftItem Row(int taskId)
        {
            // Scans only the direct children of the grid's parent and returns the first row whose
            // task id matches, or null when none does.
            foreach (Transform t in grid.parent.transform)
            {
                GiftItem item = t.GetComponent<GiftItem>();
                if (item != null && item.activeTaskInfo.taskId == taskId) return item;
            }
            return null;
        }

        [Fact]
        public void LevelTabListsItsTasksAndOpensOnlyTheReachedOne()
        {
            PlaceLevelTab();
            // The page's header comes from the level gift's row, key 3, of the gift string table.
            Assert.Equal(GiftStringConfig.m_Datas[3].content, grid.activeContent.text);

            GiftItem reached = Row(102), notYet = Row(103);
            Assert.Equal("Reach level 10", reached.left_label.text);
            // Task 102 has task data, so its button takes clicks and shows the claim text. Task
            // 103 has none, so its button is grey and its collider is off.
            Assert.True(reached.m_GetReward_Button.box_collider.enabled);
            Assert.Equal(GameConfig.GetString("GETREWARDBOXBUTTON"), reached.m_GetReward_Button.btn_label.text);
            Assert.False(notYet.m_GetReward_Button.box_collider.enabled);
            Assert.Equal(Color.grey, notYet.m_GetReward_Button.background.color);

            Peer.ServerRespond(new OperationResponse // the hero has reached level 25, past the level-20 task
            {
                OperationCode = 137,
                Parameters = new Dictionary<byte, object> { { 0, (byte)E_ACTIVE_TASK_TYPE.ROLE_ACTIVE_TASK_UPDATE }, { 1, 103 }, { 2, 25 } }
            });
            // After the update event for task 103 its collider turns on, yet its label shows the
            // past-due string, not the claim string that 102 shows.
            Assert.True(RunUntil(() => notYet.m_GetReward_Button.box_collider.enabled));
            Assert.Equal(GameConfig.GetString("DayRewardPastDue"), notYet.m_GetReward_Button.btn_label.text);
        }

        [Fact]
        public void ClaimButtonAsksForTheRewardAndTheAnswerClosesIt()
        {
            PlaceLevelTab();
            GiftItem reached = Row(102);
            // SentBy captures the parameters of the op-137 request the click sends. A receive
            // request carries task id 102 as parameter 1.
            Dictionary<byte, object> sent = SocialChatTests.SentBy(137, () => reached.m_GetReward_Button.gameObject.SendMessage("OnClick"));
            // Parameter 0 is converted before the comparison, so the check holds whatever integer
            // type the request sent it as.
            Assert.Equal((byte)E_ACTIVE_TASK_TYPE.ROLE_ACTIVE_TASK_RECEIVE, System.Convert.ToByte(sent[0]));
            Assert.Equal(102, sent[1]);

            // The receive answer for task 102 must show the reward message box, turn the claim
            // collider off and flag the stored task as received.
            Peer.ServerRespond(new OperationResponse
            {
                OperationCode = 137,
                Parameters = new Dictionary<byte, object> { { 0, (byte)E_ACTIVE_TASK_TYPE.ROLE_ACTIVE_TASK_RECEIVE }, { 1, 102 } }
            });
            Assert.True(RunUntil(() => GameUIMessageBox.Instance.m_txtOkBox.text == GameConfig.GetString("SURVIVAL_TIP_REWARD")));
            Assert.False(reached.m_GetReward_Button.box_collider.enabled);
            Assert.True(UIGiftNetMsg.Instance.findDataById(102).isReceive);
        }
    
        // From the start: a tab for each open gift, each showing its own page: the first recharge gift's item, the level and
        // weekend gifts' task lists.
        [Fact]
        public void GiftCentreOpenedFromTheMainMenuShowsTheTabsOfTheOpenListAndTheirPages()
        {
            EnterTheMainCity();
            UIGoftPanel centre = null;
            // Opening the centre with three gift types plus one more frame must leave Thrown
            // empty, which is the test's check that nothing in the block raised an error.
            Assert.Empty(Thrown(() =>
            {
                centre = OpenGiftCentre(new Hashtable { { 1, new Hashtable() }, { 3, new Hashtable() }, { 14, new Hashtable() } });
                Host.Run(1);
            }));
            ButtonPanelManger tabs = centre.rootObject.GetComponent<ButtonPanelManger>();
            string[] labels = System.Array.ConvertAll(tabs.buttonParent.GetComponentsInChildren<ButtonGoft>(), b => b.label.text);
            // The labels are sorted before the comparison, so only the set of tabs is checked, not
            // their order.
            Assert.Equal(new[] { "First Recharge", "Level Gift", "Weekend Gift" }, labels.OrderBy(l => l));
            Assert.True(centre.goPanels[0].activeSelf); // the first recharge gift's page, shown first
            Assert.Equal("Recharge any amount", centre.goPanels[0].GetComponent<GiftItem>().left_label.text);

            string[] rows = null;
            Assert.Empty(Thrown(() =>
            {
                Tab(centre, "Level Gift").SendMessage("OnClick");
                // The rows are read right after the level tab's click, while its page is active
                // and before the weekend click hides it.
                rows = System.Array.ConvertAll(centre.goPanels[1].GetComponentsInChildren<GiftItem>(), r => r.left_label.text);
                Tab(centre, "Weekend Gift").SendMessage("OnClick");
            }));
            // The level page lists tasks 102 and 103 in table order.
            Assert.Equal(new[] { "Reach level 10", "Reach level 20" }, rows);
            // The tabs are exclusive: the weekend click hides the level page and shows page 2, and
            // the first recharge click below brings page 0 back.
            Assert.False(centre.goPanels[1].activeSelf);
            Assert.True(centre.goPanels[2].activeSelf);
            Assert.Equal(new[] { "Log in at the weekend" }, System.Array.ConvertAll(centre.goPanels[2].GetComponentsInChildren<GiftItem>(), r => r.left_label.text));
            Tab(centre, "First Recharge").SendMessage("OnClick");
            Assert.True(centre.goPanels[0].activeSelf);
            Assert.False(centre.goPanels[2].activeSelf);
        }

        // The first recharge gift gone from the open list (already taken): the centre opens without error and the level
        // gift's tab shows its page.
        [Fact]
        public void GiftCentreWithoutTheFirstRechargeGiftOpensAndShowsTheOtherTab()
        {
            EnterTheMainCity();
            UIGoftPanel centre = null;
            Assert.Empty(Thrown(() =>
            {
                // Only type 3 is open, so no first recharge tab is built.
                centre = OpenGiftCentre(new Hashtable { { 3, new Hashtable() } });
                Host.Run(1);
            }));
            // Tab returns null here because no tab carries that label.
            Assert.Null(Tab(centre, "First Recharge"));
            Tab(centre, "Level Gift").SendMessage("OnClick");
            Assert.True(centre.goPanels[1].activeSelf);
        }
    }
}
