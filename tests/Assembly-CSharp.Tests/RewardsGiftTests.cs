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
        GoftGrid grid;

        public override void Dispose()
        {
            UIGiftNetMsg.Instance.ClearData();
            base.Dispose();
            Hero.mInstance = null;
        }

        // The gift centre with a task grid whose row prefab carries its claim button, and the level tab's task data.
        void PlaceLevelTab()
        {
            SocialFriendTests.Connect();
            GameConfig.Instance.giftStringConfig.Init();
            Place<UIGoftPanel>();
            grid = Prepared<GoftGrid>(g =>
            {
                g.parent.gameObject.name = "rows";
                GameObject row = new GameObject("task");
                row.SetActive(false);
                GiftItem item = Host.FillSceneReferences(row.AddComponent<GiftItem>());
                Host.FillSceneReferences(item.m_GetReward_Button.gameObject.AddComponent<ButtonGiftEvent>()).giftItem = item;
                g.prefab = row;
            });
            Host.Run(1);
            Hashtable tasks = new Hashtable { { 102, new Hashtable { { (byte)0, 10 }, { (byte)1, (byte)0 }, { (byte)2, (byte)0 } } } };
            Peer.ServerRespond(new OperationResponse
            {
                OperationCode = 137,
                Parameters = new Dictionary<byte, object> { { 0, (byte)E_ACTIVE_TASK_TYPE.ROLE_ACTIVE_TASK_DATA }, { 1, tasks } }
            });
            Assert.True(RunUntil(() => UIGiftNetMsg.Instance.findDataById(102) != null));
            grid.RefreshItem(GiftStringConfig.m_Datas[3]);
        }

        GiftItem Row(int taskId)
        {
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
            Assert.Equal(GiftStringConfig.m_Datas[3].content, grid.activeContent.text);

            GiftItem reached = Row(102), notYet = Row(103);
            Assert.Equal("Reach level 10", reached.left_label.text);
            Assert.True(reached.m_GetReward_Button.box_collider.enabled);
            Assert.Equal(GameConfig.GetString("GETREWARDBOXBUTTON"), reached.m_GetReward_Button.btn_label.text);
            Assert.False(notYet.m_GetReward_Button.box_collider.enabled);
            Assert.Equal(Color.grey, notYet.m_GetReward_Button.background.color);

            Peer.ServerRespond(new OperationResponse // the hero has reached level 25, past the level-20 task
            {
                OperationCode = 137,
                Parameters = new Dictionary<byte, object> { { 0, (byte)E_ACTIVE_TASK_TYPE.ROLE_ACTIVE_TASK_UPDATE }, { 1, 103 }, { 2, 25 } }
            });
            Assert.True(RunUntil(() => notYet.m_GetReward_Button.box_collider.enabled));
            Assert.Equal(GameConfig.GetString("DayRewardPastDue"), notYet.m_GetReward_Button.btn_label.text);
        }

        [Fact]
        public void ClaimButtonAsksForTheRewardAndTheAnswerClosesIt()
        {
            PlaceLevelTab();
            GiftItem reached = Row(102);
            Dictionary<byte, object> sent = SocialChatTests.SentBy(137, () => reached.m_GetReward_Button.gameObject.SendMessage("OnClick"));
            Assert.Equal((byte)E_ACTIVE_TASK_TYPE.ROLE_ACTIVE_TASK_RECEIVE, System.Convert.ToByte(sent[0]));
            Assert.Equal(102, sent[1]);

            Peer.ServerRespond(new OperationResponse
            {
                OperationCode = 137,
                Parameters = new Dictionary<byte, object> { { 0, (byte)E_ACTIVE_TASK_TYPE.ROLE_ACTIVE_TASK_RECEIVE }, { 1, 102 } }
            });
            Assert.True(RunUntil(() => GameUIMessageBox.Instance.m_txtOkBox.text == GameConfig.GetString("SURVIVAL_TIP_REWARD")));
            Assert.False(reached.m_GetReward_Button.box_collider.enabled);
            Assert.True(UIGiftNetMsg.Instance.findDataById(102).isReceive);
        }
    
        [Fact]
        public void GiftCentreMakesATabPerOpenGiftAndTheTabsSwitchPages()
        {
            SocialFriendTests.Connect();
            GameConfig.Instance.giftStringConfig.Init();
            UIGoftPanel centre = Prepared<UIGoftPanel>(c =>
            {
                c.goPanels = new GameObject[3];
                for (int i = 0; i < 3; i++) c.goPanels[i] = new GameObject("page" + i);
            });
            Hashtable open = new Hashtable { { 1, new Hashtable() }, { 3, new Hashtable() } };
            Peer.ServerRespond(new OperationResponse
            {
                OperationCode = 137,
                Parameters = new Dictionary<byte, object> { { 0, (byte)E_ACTIVE_TASK_TYPE.ROLE_ACTIVE_TASK_OPEN_LIST }, { 1, open } }
            });
            Assert.True(RunUntil(() => UIGiftNetMsg.Instance.GetExistByType(3)));

            ButtonPanelManger tabs = Prepared<ButtonPanelManger>(t =>
            {
                t.initShowType = 3;
                GameObject tab = new GameObject("tab");
                Host.FillSceneReferences(tab.AddComponent<ButtonGoft>());
                t.buttonPrefab = tab;
            });
            Host.Run(1);

            ButtonGoft[] buttons = tabs.buttonParent.GetComponentsInChildren<ButtonGoft>();
            Assert.Equal(2, buttons.Length); // the weekend gift (14) is not open
            Assert.True(centre.goPanels[1].activeSelf);
            Assert.False(centre.goPanels[0].activeSelf);

            ButtonGoft firstPay = System.Array.Find(buttons, b => b.label.text == "First Recharge");
            firstPay.gameObject.SendMessage("OnClick");
            Assert.True(centre.goPanels[0].activeSelf);
            Assert.False(centre.goPanels[1].activeSelf);
        }

        [Fact]
        public void GiftCentreOpenedFromTheMainMenuShowsTheTabsOfTheOpenList()
        {
            EnterTheMainCity();
            UIGoftPanel centre = UIGoftPanel.instance;
            ButtonPanelManger tabs = centre.rootObject.GetComponent<ButtonPanelManger>();
            Prepared<MainMenuButton>(b => b.mType = MainMenuButton.E_MPBUTTON_TYPE.OPENACTIVITY).SendMessage("OnClick");
            Assert.True(RunUntil(() => LastSent(137) != null));
            Assert.Equal((byte)E_ACTIVE_TASK_TYPE.ROLE_ACTIVE_TASK_OPEN_LIST, LastSent(137).Parameters[0]);
            Host.Run(3); // the stand-in's own echo first
            Assert.False(centre.rootObject.activeSelf);

            Hashtable open = new Hashtable { { 1, new Hashtable() }, { 3, new Hashtable() } };
            Answer(137, new Dictionary<byte, object> { { 0, (byte)E_ACTIVE_TASK_TYPE.ROLE_ACTIVE_TASK_OPEN_LIST }, { 1, open } });
            Assert.True(RunUntil(() => centre.rootObject.activeSelf));
            Host.Run(1);
            string[] labels = System.Array.ConvertAll(tabs.buttonParent.GetComponentsInChildren<ButtonGoft>(), b => b.label.text);
            Assert.Equal(new[] { "First Recharge", "Level Gift" }, labels.OrderBy(l => l)); // not the weekend gift (14)
            Assert.True(centre.goPanels[0].activeSelf); // the first recharge gift's page, shown first
        }
    }
}
