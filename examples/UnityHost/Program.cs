// The start: does what the Unity player does for the game's scripts and no more. It places the
// first scene's root script on a fresh object (scene references filled by the engine stand-in),
// then runs frames until Application.Quit or the number of frames given.
//   dotnet run --project examples/UnityHost -- [RootScript] [frames]
using System;
using System.Linq;
using UnityEngine;

public static class Program
{
    // The scenes that the code loads by name, and the root scripts that run in each:
    // SplashController loads Ayala (login: the kept network handler NetMsgHandler, the panels whose
    // Instance GameLoginRoot switches, the settings panel, and GameLoginRoot itself), GameSceneManager goes through
    // Loading to the game scenes: the main city (PublicZone_new, with its PublicZoneController) and every other ("*"),
    // each set up by LoadGameScene.
    static readonly string[][] Scenes =
    {
        new[] { "Ayala", "NetMsgHandler", "AssetHolder", "SoundManager", "GameUIUpdater", "GameUILogin", "GameUIServerSelector", "GameUICharacter",
            "GameUIMessageBox", "GameUISettings", "GameLoginRoot" },
        new[] { "Loading", "LoadingController" },
        new[] { "PublicZone_new", "PublicZoneController", "LoadGameScene", "usePhoton" },
        new[] { "*", "LoadGameScene", "usePhoton" },
    };

    // The prefabs that the code loads by name: their root scripts, then the scripts on children of their own.
    // LoadGameScene's RealCommon and UI roots (the main menu in the main city, the HUD and the main menu elsewhere,
    // each with the panels that the main menu, the HUD and their buttons reach through their Instance), the role bundles
    // RO1021..RO1028 (AssetHolder) that give a role's body, and the hero's input objects (Joystick, Touchpad).
    static readonly string[] MenuPanels =
    {
        "GameUIMessageBox", "UIRewardBox", "UIActivityPanel", "SettingChat", "GameUIAward", "UIMailPanelControl", "UIHelpButton",
        "UIVIPPanel", "UIJPVIPPanel", "GuildMain", "GameUIShop", "GameUISkill", "GameUIPause", "GameUILadder", "GameUITalent",
        "GameUIDialog", "GameUIFriend", "GameUIAuction", "GameUISettings", "UIEnhancePanel", "GameUIDailyTask", "UIBombSoulPanel",
        "UIInsetStonePanel", "GameUIEquipment", "GameUILevelSelector", "GameUIEquipProperty", "GameUIMapRadar", "NPCTRACK",
        "GameGetRewardPanel", "GameUITaskList", "GameUIWarehouse", "UIGuildCopy", "GameUIExchange", "GameUICSP", "GameUITeamSystem",
        "GameUIPVPMain", "UIBeAHero", "GameUISurvival", "GameUISurvivalGetReward", "UIEquipProPanelKeyControl",
        "GameUITeamSystem_List", "GameUITeamSystem_Creat", "GameUITeamSystem_Team",
        "GameUIZone", "GameUITaskTrack", "GameUIHUDChatBox", "GameUITeamMembers", "GameUIRoleSoul", "GameUIPVPInRoom", "GameUIChooseIcon",
        "GameUIKite", "KiteSysControl", "GameUIMelee", "UIWorldBoss", "GameUIGaQia", "GameUIGetFuli", "GameUIKakao", "UIFixPanel",
        "UIOreToGemPanel", "UIYearAction", "GameUIRoleMenu", "UIMailGrids", "UIGoftPanel", "GameUISoulSkill", "GameUIBaohunSkill",
        "GameUITeamGame", "GameUISurvivalSkill", "GameUIRoleSoulCD", "GameUISurvivalViewReward", "GameUISurvivalAward", "GameUILevelReward",
        "FPSShowControl", "FormGuild", "FormBaseInfo", "FormBaseInfo_TabB", "CtrlButton_GuildMember", "FormCommon", "FormHoly",
        "FormGuildCreate", "FormBaseInfo_Tab_Holy", "FormGuildBaseInfo_TabA", "FormGuildBaseInfo_TabB_Detail", "FormHandleApplication",
        "FormBaseInfoTabCtrl", "GuildOnlineShop", "GameUIItemAward", "GameUILook", "ChatSystemMain", "CenterIcon", "UIEquipmentSlot",
        "Kite_skillGrids",
        "UIFixLeftShowPanel", "UICombineShowPanel", "UIQupdateShowPanel", "UILupdateShowPanel", "UIEnhanceLeftShowPanel",
        "IdentifyLeftShowPanel", "StonePercentTip_Detail", "UIInsetStoneLeftShowPanel", "UIHitHoleLeftShowPanel", "UIStoneCombineLeftshow",
        "UIPickUpLeftShowPanel", "UIDiamondUpgradeLeftShowPanel"
    };
    static readonly string[] HudPanels =
    {
        "GameUIDeath", "GameUIScore", "UIGuildInWaiting", "GameUIPVPResult", "GameUISurvivalWin", "GameUISurvivalLose",
        "GameUITextLog", "UITeachingMain", "UIPushTextShow", "HelpTransformMain", "GameUITicket"
    };
    static readonly string[] Body =
        { "RoleData", "Health", "PlayerController", "CharacterMovementMotor", "PlayerAnimation", "PlayerDress", "BuffController" };

    // What a script's fields hold where the code reads parts through them: "Script.field,field" ("*N": arrays of N), then
    // the scripts on the child that fills each ("field=value": a value of one of them, such as a button's type), and after
    // "/" the scripts each on a child of its own.
    static readonly string[][] Fields =
    {
        new[] { "PlayerDress.WeaponPoses*1" }, new[] { "PlayerDress.m_DefaultDress,m_CurentDress*8" },
        new[] { "GameUIEquipProperty.Tween1,Tween2", "UIDetailDisableTween", "UITable" },
        new[] { "UIDetailDisableTween.table1_detail,table2_detail,table3_detail,table4_detail,table5_detail,table7_fix,table9_detail," +
            "table10_detail,table7_godbless_detail", "UILabel" },
        new[] { "PlayerAnimation.AniSets*2" }, new[] { "PlayerController.m_Attacks*1" }, new[] { "AnimationSet.AniClip" },
        new[] { "GameUIZone.freshMail", "TweenScale" }, new[] { "UIGoftPanel.goPanels*3" },
        new[] { "GameUIMainMenu.m_dummy", "BoxCollider" }, new[] { "GameUIShop.m_dummy", "BoxCollider" },
        new[] { "GameUIExchange.m_dummy", "BoxCollider" }, new[] { "GuildOnlineShop.m_dummy", "BoxCollider" },
        new[] { "GameUIEquipment.m_ChtDummy", "BoxCollider" }, new[] { "GameUILook.dummy", "BoxCollider" },
        new[] { "GameUIHUDChatBox.m_controlChatCheckbox*7" }, new[] { "GameUIHUDChatBox.m_enabledCheckbox,m_uiLabelSet*8" },
        new[] { "GameUIHUDChatBox.m_chooseChannel*8", "BoxCollider" },
        new[] { "GameUIChooseIcon.chooseIcon*8" }, new[] { "GameUILevelSelector.m_chkDiffs*4" },
        new[] { "GameUITalent.m_SlotSets*4", "/", "UITalentSlot" },
        new[] { "GameUIPVPInRoom.m_PlayerItems*8" },
        new[] { "UIFixPanel.Btn_Fix_one", "Btn_FixTip" }, new[] { "UIFixPanel.Btn_Fix_all", "Btn_FixTip", "Type=fixall" },
        new[] { "UIFixPanel.Btn_Dispart", "Btn_FixTip", "Type=dispart" }, new[] { "UIFixPanel.Btn_Combine", "Btn_FixTip", "Type=combine" },
        new[] { "UIFixPanel.Btn_Qupdate", "Btn_FixTip", "Type=Qupdate" }, new[] { "UIFixPanel.Btn_Lupdate", "Btn_FixTip", "Type=Lupdate" },
        new[] { "UIFixPanel.ItemList_fix", "UIFixGrid", "UITable" }, new[] { "UIFixPanel.ItemList_dispart", "UIDispartGrid", "UITable" },
        new[] { "UIFixPanel.ItemList_combine", "UICombineGrid", "UITable" }, new[] { "UIFixPanel.ItemList_Qupdate", "UIQupdateGrid", "UITable" },
        new[] { "UIFixPanel.ItemList_Lupdate", "UILupdateGrid", "UITable" }, new[] { "UIDispartShowPanel.Data_NorDetail", "UIEquipProperty" },
        new[] { "UIInsetStonePanel.Btn_InsetStone", "Btn_InsetStoneTip" },
        new[] { "UIInsetStonePanel.Btn_Hithole", "Btn_InsetStoneTip", "BtnType=hitHole" },
        new[] { "UIInsetStonePanel.Btn_stoneCombine", "Btn_InsetStoneTip", "BtnType=stoneCombine" },
        new[] { "UIInsetStonePanel.Btn_stonePickup", "Btn_InsetStoneTip", "BtnType=stonepickup" },
        new[] { "UIInsetStonePanel.Btn_DiamondUpgrade", "Btn_InsetStoneTip", "BtnType=diamondupgrade" },
        new[] { "UIInsetStonePanel.ItemList_insetstone", "InsetStoneGrid", "UITable" },
        new[] { "UIInsetStonePanel.ItemList_hithole", "HitHoleGrid", "UITable" },
        new[] { "UIInsetStonePanel.ItemList_stonecombine", "UIStoneCombineGrid", "UITable" },
        new[] { "UIInsetStonePanel.ItemList_stonepickup", "StonePickupGrid", "UITable" },
        new[] { "UIInsetStonePanel.ItemList_diamondupgrade", "DiamondUpgradeGrid", "UITable" },
        new[] { "UIGuildCopy.m_RoomGrid", "UITable" }, new[] { "UIGuildInWaiting.m_PlayerGrid", "UITable" },
        new[] { "GameUIMelee.m_gRooms", "UIGrid" },
        new[] { "GameUICharacter.m_face_table", "CharacterFacegrids", "UITable" },
        new[] { "GameUISettings.m_boxs,m_fpsboxs*3" }, new[] { "UILoadingRoot.m_loadingSprites*1" },
        new[] { "LockerAnimation.m_ShowPose,m_Stand" }, new[] { "GameUICharacter.herofaces*3", "chooseFaceBtn" },
        new[] { "GameUICharacter.face_check*3" }, new[] { "SplashController.m_SplashPics*1", "SplashButton" },
        new[] { "GameUIHUD.m_SkillBtns*5", "UIPlayerSkillSlot" }, new[] { "GameUIHUD.m_QuickDrug*2", "UISkillSlot" },
        new[] { "GameUISkill.m_learnButton", "mType=TRYBUY" }, new[] { "GameUITalent.m_addButton", "mType=TALENTADD" },
        new[] { "GameUIEquipment.m_willUseButton", "mType=USEITEMYES" },
        // list grids, laid out by their UIGrid
        new[] { "GameUIServerSelector.m_serverItemGrid", "UIGrid" }, new[] { "GameUIShop.m_grid", "UIGrid" },
        new[] { "GameUILevelSelector.m_grid", "UIGrid" }, new[] { "GameUITaskList.m_grid", "UIGrid" },
        new[] { "GameUIAuction.m_gridBuy", "UIGrid" }, new[] { "GameUIFriend.m_grid", "UIGrid" }, new[] { "GameUIDailyTask.m_grid", "UIGrid" },
        new[] { "GameUIKakao.m_gridGamePlayer", "UIGrid" }, new[] { "GameUIExchange.m_grid", "UIGrid" },
        // the workshop windows: blacksmith, enhancer, gem inlay, bomb soul, ore to gem, skills and talents
        new[] { "GameUIEquipProperty.AllData_one,AllData_two", "UIEquipProperty" }, new[] { "GameUIItemAward.AwardSlot1", "UIAwardItemSlot" },
        new[] { "UIFixPanel.panel_1,panel_2", "UIPanel" },
        new[] { "UIEquipProperty.Grids", "UIDetailDisableTween", "UITable" },
        new[] { "UIEquipProperty.AddGrids,IdentifyGrids,EnchantGrids,AllEquipGrids", "UIequipSquareGrid" },
        new[] { "UIEquipProperty.SoulStarGrids", "UIEquipPropertySoulGrid", "UIGrid" },
        new[] { "UIEquipProperty.AddstoneGrids", "UIInsetStoneGrids", "UIGrid" },
        new[] { "UIFixLeftShowPanel.Data_NorDetail", "UIEquipProperty" }, new[] { "UIFixLeftShowPanel.Grids", "UIDetailDisableTween", "UITable" },
        new[] { "UIEnhancePanel.Btn_Identify", "BtnType=identify" }, new[] { "UIEnhancePanel.Btn_Godbless", "BtnType=godbless" },
        new[] { "UIEnhancePanel.Btn_BuyMaterial", "BtnType=buymaterial" },
        new[] { "UIEnhancePanel.ItemList_enhance", "UITable" },
        new[] { "UIEnhancePanel.m_girdEffect,m_girdSuccessEffect", "/", "GodblessEffectItem", "GodblessEffectItem", "GodblessEffectItem",
            "GodblessEffectItem", "GodblessEffectItem", "GodblessEffectItem" },
        new[] { "UIEnhancePanel.IdentifyStoneTip", "IdentifyStoneTip" }, new[] { "UIEnhancePanel.IdentifyTip", "IdentifyTip" },
        new[] { "UIEnhancePanel.WashStoneTip", "WashStoneTip" }, new[] { "UIEnhancePanel.WashTip", "WashTip" },
        new[] { "UIEnhanceLeftShowPanel.Data_NorDetail", "UIEquipProperty" }, new[] { "UIEnhanceLeftShowPanel.Data_EnhDetail", "Data_Enhance_Detail" },
        new[] { "UIEnhanceLeftShowPanel.Grids", "UIDetailDisableTween", "UITable" },
        new[] { "IdentifyLeftShowPanel.AllData", "UIEquipProperty" }, new[] { "IdentifyLeftShowPanel.Grids", "UIDetailDisableTween", "UITable" },
        new[] { "UIInsetStonePanel.Panel_1,Panel_2,Panel_4,Panel_5", "UIPanel" },
        new[] { "UIInsetStonePanel.HitHoleTip", "HitHoleTipShow" }, new[] { "UIInsetStonePanel.PickupTip", "PickUpTipControl" },
        new[] { "UIInsetStoneLeftShowPanel.Data_NorDetail", "UIEquipProperty" }, new[] { "UIHitHoleLeftShowPanel.Data_NorDetail", "UIEquipProperty" },
        new[] { "UIPickUpLeftShowPanel.Data_NorDetail", "UIEquipProperty" },
        new[] { "UIDiamondUpgradeLeftShowPanel.Data_NorDetail", "UIEquipProperty" },
        new[] { "UIBombSoulPanel.m_UpgradePanel", "UIBombSoul_Advance" },
        new[] { "UIBombSoul_Enchanting.m_EquipGrids", "UITable" }, new[] { "UIBombSoul_Advance.m_EquipGrids", "UITable" },
        new[] { "InjectSoulPanel.m_SoulGrids", "UIGrid" },
        new[] { "UIOreToGemPanel.m_TargetSelect", "BoxCollider" }, new[] { "UIOreToGemPanel.m_ShowGrid", "UITable" },
    };

    // The templates that lists clone their rows from, each a prefab of its own: "Script.field", then its scripts.
    static readonly string[][] Templates =
    {
        new[] { "ServerItemGrid.m_template", "UIServerItemSlot" }, new[] { "CharacterGrid.m_template", "LockerRoleDummy" },
        new[] { "CharacterFacegrids.temp_face", "temp_face_btn" }, new[] { "ButtonPanelManger.buttonPrefab", "ButtonGoft" },
        new[] { "OnlineShopGrid.m_template", "UIShopItemSlot" }, new[] { "LevelInfoGrid.m_template", "UIMapLevelSlot" },
        new[] { "TaskListGrid.m_template", "UITaskItemSlot" }, new[] { "AuctionGrid.m_template", "UIAuctionItem" },
        new[] { "FriendListGrid.m_template", "UIFriendItemSlot" }, new[] { "TaskDailyGrid.m_template", "UITaskDailySlot" },
        new[] { "ExchangeGrid.m_template", "ExchangeItemSlot" }, new[] { "UIKakaoGamePlayerGrid.m_template", "UIKakaoGamePlayerSlot" },
        new[] { "Kite_skillGrids.m_template", "KiteSkillSlot" }, new[] { "GameLogicController.TextStylePre", "ExpEffect" },
        new[] { "GameLogicController.ItemNamePanel", "ShowName" },
        // the workshop windows
        new[] { "UIEnhanceGrid.m_template", "UIEnhanceSlot" }, new[] { "UIIdentifyGrid.m_template", "UIEnhanceSlot" },
        new[] { "UIGodblessGrid.m_template", "UIEnhanceSlot" },
        new[] { "InsetStoneGrid.m_template", "InsetStoneSlot" }, new[] { "HitHoleGrid.m_template", "InsetStoneSlot" },
        new[] { "UIStoneCombineGrid.m_template", "InsetStoneSlot" }, new[] { "StonePickupGrid.m_template", "InsetStoneSlot" },
        new[] { "DiamondUpgradeGrid.m_template", "InsetStoneSlot" },
        new[] { "Enchanting_equipGrids.m_template", "EnchantingItemSlot" }, new[] { "Upgrade_equipGrids.m_template", "UpgradeItemSlot" },
        new[] { "EquipInjectSoulGrids.m_template", "InjectSoulItemSlot" }, new[] { "InjectionGrids.m_template", "injectSlot" },
        new[] { "EnchantTable.m_template", "EnchantTableData" }, new[] { "KiteskillGrid_list.m_template", "KiteSkillupgradeSlot" },
        new[] { "UIOreToGemGrid.m_template", "OreToGemSlot" },
        new[] { "UIEquipPropertySoulGrid.m_SoulStar", "UISprite" }, new[] { "UIInsetStoneGrids.template", "UIEquipPropertyAddStone" },
    };

    // Registers the scenes and prefabs with the host (the tests register them the same way).
    public static void RegisterScenes()
    {
        foreach (string[] entry in Fields)
        {
            string[] name = entry[0].Split('.', '*');
            int parts = Array.IndexOf(entry, "/");
            string[] values = entry.Where(e => e.Contains("=")).ToArray();
            foreach (string field in name[1].Split(','))
                Host.RegisterField(Script(name[0]), field, name.Length > 2 ? int.Parse(name[2]) : 1,
                    Scripts(entry.Skip(1).TakeWhile(e => e != "/").Except(values)), Scripts(parts < 0 ? new string[0] : entry.Skip(parts + 1)),
                    values.Length == 0 ? null : (Action<GameObject>)(child => SetValues(child, values)));
        }
        foreach (string[] entry in Templates)
        {
            string[] name = entry[0].Split('.');
            Host.RegisterTemplate(Script(name[0]), name[1], Scripts(entry.Skip(1)));
        }
        // the message box's yes and no buttons
        Host.RegisterField(typeof(GameUIMessageBox), "m_Yes", 1, new[] { typeof(MessageBoxButton) });
        Host.RegisterField(typeof(GameUIMessageBox), "m_No", 1, new[] { typeof(MessageBoxButton) }, null,
            no => no.GetComponent<MessageBoxButton>().btnType = MessageBoxButton.MSGBOXBUTTONTYPE.BUTTONNO);
        // the create-role screen's button of the first role
        Host.RegisterField(typeof(GameUICharacter), "Btn_role1", 1, new[] { typeof(LockerRoomButtonRoleType) }, null,
            button => button.GetComponent<LockerRoomButtonRoleType>().RoleType = 1);
        // the gift centre's page, hidden till opened, with its tabs (the first recharge gift's shown first)
        Host.RegisterField(typeof(UIGoftPanel), "rootObject", 1, new[] { typeof(ButtonPanelManger) }, null, root =>
        {
            root.SetActive(false);
            root.GetComponent<ButtonPanelManger>().initShowType = 1;
        });
        // the clip panel around the role screen's face strip (the strip's own children are its face buttons)
        Host.RegisterField(typeof(CharacterFacegrids), "panel_face", 1, new[] { typeof(UIPanel) }, null,
            panel => panel.transform.parent = panel.transform.parent.parent);
        // the settings panel's music and sound bars, a step each
        Host.RegisterField(typeof(GameUISettings), "m_GameRoot", 1, new Type[0], new[] { typeof(ButtonUIGameSettings), typeof(ButtonUIGameSettings) },
            bars => bars.GetComponentsInChildren<ButtonUIGameSettings>(true)[1].style = ButtonUIGameSettings.PROGRESS_STYLE.SOUND);
        // the bomb-soul pages: the kite skills, the enchant table and the inject lists, each list laying out its rows
        Host.RegisterField(typeof(UIBombSoulPanel), "m_KiteSkillPanel", 1, new Type[0],
            new[] { typeof(KiteSkillUpgradeSys), typeof(KiteskillGrid_list), typeof(KiteSkillDetailIcon) },
            page => page.GetComponentsInChildren<KiteskillGrid_list>(true)[0].gameObject.AddComponent<UITable>());
        Host.RegisterField(typeof(UIBombSoulPanel), "m_EnchantingPanel", 1, new[] { typeof(UIBombSoul_Enchanting) }, new[] { typeof(EnchantTable) },
            page => page.GetComponentsInChildren<EnchantTable>(true)[0].gameObject.AddComponent<UITable>());
        Host.RegisterField(typeof(UIBombSoulPanel), "m_InjectSoulPanel", 1, new[] { typeof(InjectSoulPanel) },
            new[] { typeof(EquipInjectSoulGrids), typeof(InjectionGrids) }, page =>
            {
                page.GetComponentsInChildren<EquipInjectSoulGrids>(true)[0].gameObject.AddComponent<UITable>();
                page.GetComponentsInChildren<InjectionGrids>(true)[0].gameObject.AddComponent<UIGrid>();
            });
        // the item tip's eight action buttons, each with its index
        Host.RegisterField(typeof(GameUIEquipProperty), "ReturnScreen", 1, new Type[0], Enumerable.Repeat(typeof(UIUnEquip), 8).ToArray(),
            screen => { UIUnEquip[] buttons = screen.GetComponentsInChildren<UIUnEquip>(true); for (int i = 0; i < buttons.Length; i++) buttons[i].nIndex = i; });
        // the skill window's nine learn slots and the soul-skill page's six, each with its index
        Host.RegisterField(typeof(GameUISkill), "m_SlotSets", 1, new Type[0], Enumerable.Repeat(typeof(UISkillLearnSlot), 9).ToArray(),
            sets => { UISkillLearnSlot[] slots = sets.GetComponentsInChildren<UISkillLearnSlot>(true); for (int i = 0; i < slots.Length; i++) slots[i].slot = i; });
        Host.RegisterField(typeof(GameUISoulSkill), "m_rootUI", 1, new Type[0], Enumerable.Repeat(typeof(SoulSkillSlot), 6).ToArray(),
            root => { SoulSkillSlot[] slots = root.GetComponentsInChildren<SoulSkillSlot>(true); for (int i = 0; i < slots.Length; i++) slots[i].slot = i; });
        foreach (string[] scene in Scenes)
            Host.RegisterScene(scene[0], Scripts(scene.Skip(1)));
        Host.RegisterCamera("Ayala", typeof(Camera));
        Host.RegisterCamera("PublicZone_new", typeof(Camera), typeof(CameraController));
        Host.RegisterCamera("*", typeof(Camera), typeof(CameraController));
        Host.RegisterPrefab("RealCommon", Scripts(new[] { "AssetHolder", "GameLogicController", "ObjCahe", "SoundManager" }));
        // the kite window's skill grid lays out its rows; the city's task tracker is the city's only
        Action<GameObject> kiteGrid = root => root.GetComponentsInChildren<Kite_skillGrids>(true)[0].gameObject.AddComponent<UIGrid>();
        Host.RegisterPrefab("UIRootPublicZone", Scripts(new[] { "GameUIRoot", "GameUIMainMenu" }), Scripts(MenuPanels), kiteGrid);
        Host.RegisterPrefab("UIRootHUD", Scripts(new[] { "GameUIRoot", "GameUIHUD", "GameUIMainMenu" }),
            Scripts(MenuPanels.Where(panel => panel != "GameUITaskTrack").Concat(HudPanels)), kiteGrid);
        Host.RegisterPrefab("Joystick", Scripts(new[] { "Joystick" }));
        Host.RegisterPrefab("Touchpad", Scripts(new[] { "RightTouchpad" }));
        for (int role = 1021; role <= 1028; role++)
            Host.RegisterPrefab("RO" + role, Scripts(Body), new Type[0], JoinBody);
        for (int pet = 30001; pet <= 30012; pet++) // AssetHolder's sprite bundles
            Host.RegisterPrefab("SP" + pet, Scripts(new[] { "KiteController", "KiteFlyFollow" }));
        for (int locker = 1031; locker <= 1038; locker++)
            Host.RegisterPrefab("RO" + locker, Scripts(new[] { "LockerAnimation", "Animation" }));
        Host.RegisterPrefab("UILoadingRoot", Scripts(new[] { "UILoadingRoot" }));
        for (int material = 501; material <= 504; material++) // AssetHolder's Materials bundles
            Host.RegisterAsset(material.ToString(), typeof(Material));
    }

    // A role's body is the player's (the tag and layer that triggers and hits read); its clips' events and its death reach its
    // controller. Its first attack (skill 1001) plays the attack clip (state 1), whose end the controller hears.
    static void JoinBody(GameObject body)
    {
        body.tag = "Player";
        body.layer = 8;
        PlayerController controller = body.GetComponent<PlayerController>();
        PlayerAnimation animation = body.GetComponent<PlayerAnimation>();
        animation.scriptWithMethodWhenEnd = controller;
        animation.AniSets[1].nState = controller.m_Attacks[0].m_Ani0Id = 1;
        animation.AniSets[1].methodWhenEnd = "AttackAniEnd";
        controller.m_Attacks[0].m_nSkId = 1001;
        body.GetComponent<Health>().dieSignals = new SignalSender { receivers = new[] { new SignalSender.ReceiverItem { receiver = body, action = "DoDie" } } };
    }

    // "field=value": the value of that field on the child's script that has it (an enum's value by its name)
    static void SetValues(GameObject child, string[] values)
    {
        foreach (string[] value in values.Select(v => v.Split('=')))
        {
            Component script = child.GetComponents<Component>().First(c => c.GetType().GetField(value[0]) != null);
            System.Reflection.FieldInfo field = script.GetType().GetField(value[0]);
            field.SetValue(script, field.FieldType.IsEnum ? Enum.Parse(field.FieldType, value[1]) : Convert.ChangeType(value[1], field.FieldType));
        }
    }

    static int Main(string[] args)
    {
        string root = args.Length > 0 ? args[0] : "SplashController";
        int frames = args.Length > 1 ? int.Parse(args[1]) : 300;
        RegisterScenes();
        Type first = Script(root);
        if (first == null)
        {
            Console.Error.WriteLine("UnityHost: no script " + root + " in Assembly-CSharp");
            return 1;
        }
        Host.Place(first);
        int ran = Host.Run(frames);
        Console.WriteLine("UnityHost: ran " + ran + " frames" + (Host.QuitRequested ? ", quit by the game" : ""));
        return 0;
    }

    // a script of the game, of NGUI or of the engine by its class name
    static Type Script(string name)
    {
        return Type.GetType(name + ", Assembly-CSharp") ?? Type.GetType(name + ", NGUI") ?? Type.GetType("UnityEngine." + name + ", UnityEngine");
    }

    static Type[] Scripts(System.Collections.Generic.IEnumerable<string> names)
    {
        return names.Select(Script).Where(t => t != null).ToArray();
    }
}
