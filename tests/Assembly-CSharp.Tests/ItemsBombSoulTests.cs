/*
 * Covers the bomb-soul panel's advance, enchant and soul-injection pages: the op-180 requests they
 * send and how they redraw when an answer arrives. Tests build a hero with ItemsKit.MakeHero and
 * Give, or enter the city with EnterWithTheBag; Open switches the main menu to E_BOMBSOUL and
 * presses a page tab. Each send waits for an effect delay, so ForgeRequestAfterEffect runs frames
 * before reading the request. ItemsStartTest redirects the console for NoPartMissing to scan, and
 * ItemsKit.Reset gives back the console, hero, item-table rows and strings a test changed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ExitGames.Client.Photon;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

namespace AssemblyCSharp.Tests
{
    // The bomb-soul panel's equipment pages: advance, enchant and soul injection, up to the request each sends.
    public class ItemsBombSoulTests : ItemsStartTest
    {
        /// <summary>
        /// The base constructor runs first, so the console is already redirected and anything
        /// logged while the hero is made is scanned as well.
        /// </summary>
        public ItemsBombSoulTests()
        {
            ItemsKit.MakeHero();
            Connect();
        }

        // the request the 2.2 s effect delay sends on op 180
        static Dictionary<byte, object> ForgeRequestAfterEffect(ITEM_OP_CODE code)
        {
            // Sixty frames are 2 s, still short of the 2.2 s delay; RunUntil then waits, with 40
            // as its bound, for an op 180 carrying the wanted code.
            Host.Run(60);
            Assert.True(RunUntil(() => LastSent(180) != null && (byte)LastSent(180).Parameters[0] == (byte)code, 40));
            return LastSent(180).Parameters;
        }

        // the bomb-soul panel of the city's main menu, on that page
        static UIBombSoulPanel Open(Btn_BombSoul.Btn_Bomb page)
        {
            // The status switch comes first so the panel is up before the tab's click picks the
            // page.
            GameUIMainMenu.Instance.SetCurStatue(GameUIMainMenu.E_UISTATUS.E_BOMBSOUL);
            GameObject tab = new GameObject(page.ToString());
            tab.AddComponent<Btn_BombSoul>().Btn_Type = page;
            tab.SendMessage("OnClick");
            return UIBombSoulPanel.Instance;
        }

        [Fact]
        public void AdvanceListsTheAdvanceableItemAndSendsTheAdvanceRequest()
        {
            InvGameItem sword = ItemsKit.Give(1001);
            // 1003 is in the bag as an item without an advanced form, which the list must leave
            // out.
            ItemsKit.Give(1003);
            HudMenuTests.PlaceMainMenu();
            UIBombSoulPanel panel = Open(Btn_BombSoul.Btn_Bomb.Upgrade);
            UIBombSoul_Advance advance = UIBombSoul_Advance.Instance;

            Assert.Equal(1, advance.m_EquipGrids.transform.childCount); // only the sword has an advanced form
            advance.m_EquipGrids.transform.GetChild(0).gameObject.SendMessage("OnClick");

            Assert.Same(sword, advance.m_kItem);
            Assert.Equal(300, advance.m_AdvanceCost); // limit level 1 x quality-1 modulus 2 x 150
            Assert.True(advance.m_AddToButton.activeSelf);

            // NoHIT is on during the effect delay and off again once the request has gone out.
            advance.RequestEquipAdvance();
            Assert.True(panel.NoHIT.activeSelf);
            Dictionary<byte, object> request = ForgeRequestAfterEffect(ITEM_OP_CODE.EQUIP_ADVANCE);
            Assert.Equal(sword.ItemUID, request[1]);
            Assert.False(panel.NoHIT.activeSelf);
            ItemsKit.NoPartMissing();
        }

        [Fact]
        public void BombSoulPagesListTheWornAndBagItemsAndTheCoinsFollowTheHero()
        {
            // Two blades of base 1005, one worn and one in bag slot 0, plus the sword in bag slot
            // 1.
            EnterWithTheBag(ItemsKit.Item(11, 1005, 1, 0, true), ItemsKit.Item(12, 1005, 1, 0), ItemsKit.Item(13, 1001, 1, 1));
            // Only the worn blade and the sword get properties, which decides the inject page's
            // two rows.
            Hero.MyHero.myRoleData.Equipments[0].m_EquipProperty = new Dictionary<int, int> { { 1, 50 } };
            Hero.MyHero.HeroBackpack.GetItemByUID(13).m_EquipProperty = new Dictionary<int, int> { { 2, 30 } };
            UIBombSoulPanel panel = UIBombSoulPanel.Instance;
            // The root only shows once the main menu switches to E_BOMBSOUL, opening on the
            // KiteSkill page.
            Assert.False(panel.UIRoot.activeSelf);
            GameUIMainMenu.Instance.SetCurStatue(GameUIMainMenu.E_UISTATUS.E_BOMBSOUL);
            Assert.True(panel.UIRoot.activeSelf);
            Assert.True(panel.m_KiteSkillPanel.activeSelf);

            Open(Btn_BombSoul.Btn_Bomb.Enchanting); // the quality-5 blades, the worn one and the bagged one
            Assert.True(panel.m_EnchantingPanel.activeSelf);
            Assert.False(panel.m_KiteSkillPanel.activeSelf);
            // The rows' uids are sorted before comparing, so their order in the grid does not
            // matter.
            Assert.Equal(new[] { 11, 12 }, UIBombSoul_Enchanting.Instance.m_EquipGrids.GetComponentsInChildren<EnchantingItemSlot>()
                .Select(row => row.slot).OrderBy(uid => uid));
            Open(Btn_BombSoul.Btn_Bomb.Upgrade); // the sword
            Assert.True(panel.m_UpgradePanel.activeSelf);
            Assert.False(panel.m_EnchantingPanel.activeSelf);
            Assert.Equal(1, UIBombSoul_Advance.Instance.m_EquipGrids.transform.childCount);
            Assert.True(UIBombSoul_Advance.Instance.m_Normal.activeSelf);
            // m_Normal shows and the add button is off while no item has been chosen.
            Assert.False(UIBombSoul_Advance.Instance.m_AddToButton.activeSelf);
            Open(Btn_BombSoul.Btn_Bomb.InjectSoul); // what has properties: the worn blade and the sword
            Assert.True(panel.m_InjectSoulPanel.activeSelf);
            Assert.Equal(2, EquipInjectSoulGrids.Instance.transform.childCount);

            // The Gold and VipGold labels follow the hero's values without a frame.
            Hero.MyHero.Gold = 1234;
            Hero.MyHero.VipGold = 56;
            Assert.Equal("1234", panel.m_Gold.text);
            Assert.Equal("56", panel.m_VipGold.text);

            // The QuitPanel tab closes the whole root.
            GameObject quit = new GameObject("Quit");
            quit.AddComponent<Btn_BombSoul>().Btn_Type = Btn_BombSoul.Btn_Bomb.QuitPanel;
            quit.SendMessage("OnClick");
            Assert.False(panel.UIRoot.activeSelf);
            ItemsKit.NoPartMissing();
        }

        [Fact]
        public void EnchantConfirmedSendsTheEnchantRequestAndShortSoulShowsTheBox()
        {
            InvGameItem blade = ItemsKit.Give(1005);
            HudMenuTests.PlaceMainMenu();
            UIBombSoulPanel panel = Open(Btn_BombSoul.Btn_Bomb.Enchanting);
            UIBombSoul_Enchanting enchant = UIBombSoul_Enchanting.Instance;
            GameObject button = new GameObject("Enchant");
            // A bare object with Btn_enchanting is enough to click enchant.
            button.AddComponent<Btn_enchanting>();

            Assert.Equal(blade.ItemUID, enchant.m_EnchantItemUID); // the first row, chosen on opening
            Assert.Equal(blade.GetEnchantCost(), enchant.m_EnchantCost);
            Assert.True(enchant.m_EnchantCost > 0);
            Assert.True(EnchantTable.Instance.transform.GetChild(0).gameObject.activeSelf); // weapon rows

            // One soul point short of the cost, the click shows the OK box.
            Hero.MyHero.SoulPoint = enchant.m_EnchantCost - 1;
            button.SendMessage("OnClick");
            Assert.True(GameUIMessageBox.Instance.m_MsgOkBox.activeSelf);

            // With exactly the cost, clicking and confirming starts the effect and NoHIT, and
            // after the delay EQUIP_ENCHANT carries the blade's uid.
            Hero.MyHero.SoulPoint = enchant.m_EnchantCost;
            button.SendMessage("OnClick");
            GameUIMessageBox.Instance.DoBtnYes();
            Assert.True(enchant.m_EnchantEffect.activeSelf);
            Assert.True(panel.NoHIT.activeSelf);
            Assert.Equal(blade.ItemUID, ForgeRequestAfterEffect(ITEM_OP_CODE.EQUIP_ENCHANT)[1]);
            ItemsKit.NoPartMissing();
        }

        [Fact]
        public void InjectSoulShowsTheCostAndSendsTheChosenProperty()
        {
            InvGameItem sword = ItemsKit.Give(1001);
            // Two properties give two injection rows.
            sword.m_EquipProperty = new Dictionary<int, int> { { 1, 50 }, { 2, 30 } };
            HudMenuTests.PlaceMainMenu();
            UIBombSoulPanel panel = Open(Btn_BombSoul.Btn_Bomb.InjectSoul);
            InjectSoulPanel inject = InjectSoulPanel.Instance;
            Transform rows = InjectionGrids.Instance.transform;

            EquipInjectSoulGrids.Instance.transform.GetChild(0).gameObject.SendMessage("OnClick");
            Assert.Same(sword, inject.m_SelectItem);
            Assert.Equal(2, rows.childCount);
            // Ten star slots, all empty before any soul.
            Assert.Equal(10, inject.m_SoulGrids.transform.childCount);
            Assert.Equal("Star_empty", inject.m_SoulGrids.transform.GetChild(0).GetComponent<UISprite>().spriteName);
            int cost = inject.GetSoulCostAmount(sword);
            Assert.Equal(20, cost); // limit level 1 x weapon 2 x 10

            // Id 0 means no row chosen: the OK box shows and the learn effect does not start.
            inject.EquipInjectSoul(0); // no property chosen
            Assert.True(GameUIMessageBox.Instance.m_MsgOkBox.activeSelf);
            Assert.False(inject.m_learnSoulEffect.activeSelf);

            Hero.MyHero.SoulPoint = cost;
            // Clicking the second row sets m_propertyID, here 2, which the request carries in
            // parameter 33.
            rows.GetChild(1).gameObject.SendMessage("OnClick");
            inject.EquipInjectSoul(inject.m_propertyID);
            Assert.True(panel.NoHIT.activeSelf);
            Dictionary<byte, object> request = ForgeRequestAfterEffect(ITEM_OP_CODE.SOUL_INFUSE);
            Assert.Equal(sword.ItemUID, request[1]);
            Assert.Equal(2, request[33]);
            ItemsKit.NoPartMissing();
        }

        static void Answer(byte subCode, short returnCode, Dictionary<byte, object> parameters)
        {
            // The sub code goes in parameter 0, the same slot the requests use for the item op
            // code, and the peer delivers the response as the server's answer.
            parameters[0] = subCode;
            Peer.ServerRespond(new OperationResponse { OperationCode = 180, ReturnCode = returnCode, Parameters = parameters });
        }

        [Fact]
        public void EnchantAnswerShowsTheNewEnchantOrTheFailure()
        {
            InvGameItem sword = ItemsKit.Give(1001);
            // The answers below reach the pages through the NetMsgHandler placed here.
            Place<NetMsgHandler>();
            HudMenuTests.PlaceMainMenu();
            UIBombSoul_Enchanting enchant = UIBombSoul_Enchanting.Instance;

            // Sub code 36 with return code 1 carries the item in parameter 1 and the new enchant
            // in parameter 35; the page shows it in blue as "Stun".
            Answer(36, 1, new Dictionary<byte, object> { { 1, sword.ItemUID }, { 35, (int)EQUIP_PROPERTY.EQUIP_PROPERTY_DIZZY } });
            Assert.True(RunUntil(() => sword.m_EnchantID != 0));
            Assert.Equal((int)EQUIP_PROPERTY.EQUIP_PROPERTY_DIZZY, sword.m_EnchantID);
            Assert.Equal(ItemTipPanel.kBlue + "Stun", enchant.m_ItemNowEnchanting.text);
            Assert.True(GameUIMessageBox.Instance.m_MsgOkBox.activeSelf);

            // The OK box is hidden first so that RunUntil sees it open again; return code 0 shows
            // LBL_ENCHANTFAIL.
            GameUIMessageBox.Instance.m_MsgOkBox.SetActive(false);
            Answer(36, 0, new Dictionary<byte, object>());
            Assert.True(RunUntil(() => GameUIMessageBox.Instance.m_MsgOkBox.activeSelf));
            Assert.Equal(GameConfig.GetString("LBL_ENCHANTFAIL"), GameUIMessageBox.Instance.m_txtOkBox.text);
        }

        [Fact]
        public void AdvanceAnswerRefreshesTheAdvancePage()
        {
            InvGameItem sword = ItemsKit.Give(1001);
            Place<NetMsgHandler>();
            HudMenuTests.PlaceMainMenu();
            UIBombSoul_Advance advance = UIBombSoul_Advance.Instance;
            advance.SetData(sword);
            Assert.True(advance.m_Detail.activeSelf);
            Hero.MyHero.HeroBackpack.PickupBackpackItemByUID(sword.ItemUID); // the server took the sword
            Hero.MyHero.HeroBackpack.AddItem(InvGameItem.createNewItem(1002, 1), false); // and gave its advanced form

            // Sub code 37 with return code 1 and no parameters: the page redraws from the bag as
            // it now stands.
            Answer(37, 1, new Dictionary<byte, object>());

            Assert.True(RunUntil(() => !advance.m_Detail.activeSelf));
            Assert.True(advance.m_Normal.activeSelf);
            Assert.False(advance.m_AddToButton.activeSelf);
            Assert.Equal(0, advance.m_EquipGrids.transform.childCount); // the staff has no further form
            Assert.Equal(GameConfig.GetString("ADVANCE_SUCCESS"), GameUIMessageBox.Instance.m_txtOkBox.text);
        }

        [Fact]
        public void SoulInfuseAnswerLoadsTheSoulsIntoStarsAndRows()
        {
            // The name of property 1 gets a format text for this test only, so the row's label is
            // known; Reset restores the old one.
            string strength = ((EQUIP_PROPERTY)1).ToString();
            ItemsKit.Say(strength, "Power {0}");
            InvGameItem sword = ItemsKit.Give(1001);
            sword.m_EquipProperty = new Dictionary<int, int> { { 1, 50 }, { 2, 30 } };
            Place<NetMsgHandler>();
            HudMenuTests.PlaceMainMenu();
            InjectionGrids rows = InjectionGrids.Instance;
            InjectSoulPanel inject = InjectSoulPanel.Instance;

            Answer(34, 1, new Dictionary<byte, object> { { 1, sword.ItemUID }, { 34, "1;1;0" } }); // soul row 1 twice, one failure

            // Two successes on row 1 add 2 x perSoul to SoulData[1], and the failure counts in
            // m_ESoulFail.
            Assert.True(RunUntil(() => sword.m_ESoulTimes == 2));
            Assert.Equal(1, sword.m_ESoulFail);
            int perSoul = (int)(Hero.WaterRuleShowDigital(5) * 2f); // EquipSoulProperty row 1: value 5, weapon x2
            Assert.Equal(2 * perSoul, sword.SoulData[1]);
            Transform stars = inject.m_SoulGrids.transform;
            // Successes fill stars from the front and the failure takes the last star, 9; the
            // stars between stay empty.
            Assert.Equal("Star_success", stars.GetChild(1).GetComponent<UISprite>().spriteName);
            Assert.Equal("Star_empty", stars.GetChild(2).GetComponent<UISprite>().spriteName);
            Assert.Equal("Star_loser", stars.GetChild(9).GetComponent<UISprite>().spriteName);
            Assert.EndsWith(ItemTipPanel.kSoulGreen + " +" + 2 * perSoul, rows.transform.GetChild(0).GetComponent<injectSlot>().m_Label.text);
            Assert.Equal(GameConfig.GetString("LBL_SOULINFUSESUCCESS"), GameUIMessageBox.Instance.m_txtOkBox.text);
        }
    }

    // Items tests through the start's roots (the city's UI root, or the main city entered with the server's bag, op 180's
    // item list), the scripts' log kept to show a part that a window lacks.
    public abstract class ItemsStartTest : HostTest
    {
        protected ItemsStartTest()
        {
            ItemsKit.Log();
        }

        /// <summary>
        /// Reset runs before base.Dispose, putting back the console and the shared tables.
        /// </summary>
        public override void Dispose()
        {
            ItemsKit.Reset();
            base.Dispose();
        }

        protected static void EnterWithTheBag(params Hashtable[] items)
        {
            EnterTheMainCity();
            Hashtable list = new Hashtable();
            // The items go in a Hashtable keyed 0 to n-1, sent as parameter 15 next to ITEM_LIST
            // in parameter 0.
            for (int i = 0; i < items.Length; i++) list[i] = items[i];
            Answer(180, new Dictionary<byte, object> { { 0, (byte)ITEM_OP_CODE.ITEM_LIST }, { 15, list } });
            // NewItemUNIID rising above 0 is the sign that the list has been loaded.
            Assert.True(RunUntil(() => Hero.MyHero.myRoleData.NewItemUNIID > 0));
            // Gold is set after the list is loaded, giving the 100000 the coin labels show.
            Hero.MyHero.Gold = 100000;
        }
    }

    // Shared setup of the items tests: the hero, bag items and prefabs as the editor wires them.
    static class ItemsKit
    {
        // An item of the server's bag (op 180's item list): in that bag slot, or worn in that equipment slot.
        internal static Hashtable Item(int uid, int baseId, int count = 1, int slot = 0, bool worn = false)
        {
            // Key 2 is 1 for worn and 2 for the bag, key 3 is the slot, and the bind flag is 0.
            return new Hashtable
            {
                { (byte)ITEM_OP_PARAM.PARAM_ITEM_UID, uid }, { (byte)ITEM_OP_PARAM.PARAM_ITEM_BASEUID, baseId },
                { (byte)ITEM_OP_PARAM.PARAM_ITEM_COUNTOFSTACK, count }, { (byte)ITEM_OP_PARAM.PARAM_ITEM_BINDFLAG, 0 },
                { (byte)2, worn ? 1 : 2 }, { (byte)3, slot }
            };
        }

        /// <summary>
        /// Holds the console that Log replaced, so Reset can give it back; null while nothing is
        /// redirected.
        /// </summary>
        static TextWriter console;

        // What the scripts log from here on, kept (Reset gives the console back).
        internal static void Log()
        {
            // The console is saved before the StringWriter goes in, and NoPartMissing reads that
            // writer back through Console.Out.
            console = Console.Out;
            Console.SetOut(new StringWriter());
        }

        // No script threw on a part that its window lacks (an empty field, a missing component, an empty list).
        internal static void NoPartMissing()
        {
            // The pattern matches the logged exception names with their dots escaped; any one of
            // the three fails the test.
            Assert.DoesNotMatch(@"Exception: System\.(NullReference|IndexOutOfRange|ArgumentOutOfRange)Exception", Console.Out.ToString());
        }

        internal static Hero MakeHero()
        {
            // Cleared before Hero.MyHero is read, so the role data lands on a new hero and not the
            // last test's.
            Hero.mInstance = null;
            RoleDataRaw raw = new RoleDataRaw();
            raw.RoleType = 1;
            raw.Level = 10;
            raw.Gold = 100000;
            raw.IsMaster = true;
            Hero.MyHero.myRoleData = raw;
            // InitRoleData runs on the role data just assigned.
            Hero.MyHero.InitRoleData();
            return Hero.MyHero;
        }

        /// <summary>
        /// Rows added by Stock, which Reset takes back out of the shared item table.
        /// </summary>
        static readonly List<ItemBase> stocked = new List<ItemBase>();

        internal static void Reset()
        {
            // Each entry in said holds the text a key had before its first Say; null means the key
            // was absent, so it is removed rather than written back.
            if (console != null) Console.SetOut(console);
            console = null;
            Hero.mInstance = null;
            ItemListTemp.Instance.ClearData();
            foreach (ItemBase item in stocked) GameConfig.Instance.ItemDatabase.AllItems.Remove(item);
            stocked.Clear();
            foreach (KeyValuePair<string, string> old in said)
                if (old.Value == null) GameConfig.Instance.StringsDB.AllStringSet.Remove(old.Key);
                else GameConfig.Instance.StringsDB.AllStringSet[old.Key] = old.Value;
            said.Clear();
        }

        static readonly Dictionary<string, string> said = new Dictionary<string, string>();

        // A text of the strings table set for this test only (its own text comes back after it).
        internal static void Say(string key, string text)
        {
            string old;
            // Only a key's first Say records the old text, so later Says in the same test cannot
            // overwrite the original.
            if (!said.ContainsKey(key)) said[key] = GameConfig.Instance.StringsDB.AllStringSet.TryGetValue(key, out old) ? old : null;
            GameConfig.Instance.StringsDB.AllStringSet[key] = text;
        }

        // A row the item table lacks (the forge's fixed stones, an ore), for this test only.
        internal static void Stock(int uid, int type, string name)
        {
            // Every stocked row has quality 2, stacks to 99 and limit level 1.
            ItemBase item = new ItemBase { uid = uid, type = type, name = name, quality = 2, maxOfStack = 99, limitlevel = 1 };
            GameConfig.Instance.ItemDatabase.AllItems.Add(item);
            stocked.Add(item);
        }

        // a new item of that base id put in the first free bag slot
        internal static InvGameItem Give(int baseId, int count = 1)
        {
            InvGameItem item = InvGameItem.createNewItem(baseId, 1);
            item.CountOfStack = count;
            // The assert fails the test when AddItem reports no room.
            Assert.True(Hero.MyHero.HeroBackpack.AddItem(item, false));
            return item;
        }

        internal static InvGameItem Wear(int baseId, int slot)
        {
            InvGameItem item = InvGameItem.createNewItem(baseId, 1);
            item.m_Postion = InvGameItem.E_ITEM_POSITION.E_EQUIPMENT; // as the item load places it
            // The item goes straight into the equipment slot, without passing through the bag.
            Hero.MyHero.myRoleData.Equipments[slot] = item;
            return item;
        }

        // A prefab as the editor keeps one: an asset outside the scene, its part's references filled.
        internal static GameObject Prefab<T>() where T : Component
        {
            // Appending a new Guid gives every load its own path.
            T part = Resources.Load<T>("ItemsTests/" + typeof(T).Name + Guid.NewGuid());
            Host.FillSceneReferences(part);
            return part.gameObject;
        }

        // EnchantTable makes its 11 rows from its template in Awake, so it is instantiated from a prefab that has one.
        internal static EnchantTable PlaceEnchantTable()
        {
            // The loaded table serves as the prefab; only the copy made by Instantiate is
            // returned, carrying the template and the UITable set on it.
            EnchantTable table = Resources.Load<EnchantTable>("ItemsTests/EnchantTable" + Guid.NewGuid());
            table.m_template = Prefab<EnchantTableData>();
            table.gameObject.AddComponent<UITable>();
            return (EnchantTable)Object.Instantiate(table);
        }
    }
}
