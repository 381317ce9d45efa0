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
    // each with the panels that the main menu, the HUD, their buttons and the server's messages reach through their Instance),
    // the role bundles RO1021..RO1028 (AssetHolder) that give a role's body, and the hero's input objects (Joystick, Touchpad).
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
        "Kite_skillGrids", "PurviewBO", "FormGuildBaseInfo_TabF", "GuildClientDB", "CodeDB", "FormGuildBaseInfo_Tab_Skill",
        "UIFixLeftShowPanel", "UICombineShowPanel", "UIQupdateShowPanel", "UILupdateShowPanel", "UIEnhanceLeftShowPanel",
        "IdentifyLeftShowPanel", "StonePercentTip_Detail", "UIInsetStoneLeftShowPanel", "UIHitHoleLeftShowPanel", "UIStoneCombineLeftshow",
        "UIPickUpLeftShowPanel", "UIDiamondUpgradeLeftShowPanel", "UIFirstBlood", "ShowTipsXX"
    };
    static readonly string[] HudPanels =
    {
        "GameUIDeath", "GameUIScore", "UIGuildInWaiting", "GameUIPVPResult", "GameUISurvivalWin", "GameUISurvivalLose",
        "GameUITextLog", "UITeachingMain", "UIPushTextShow", "HelpTransformMain", "GameUITicket", "HUDCSPPanel", "HUDSurvival",
        "UICountDown", "DmgListPanal"
    };
    static readonly string[] Body =
        { "RoleData", "Health", "PlayerController", "CharacterMovementMotor", "PlayerAnimation", "PlayerDress", "BuffController" };

    // What a script's fields hold where the code reads parts through them: "Script.field,field" ("*N": arrays of N; "*0": a
    // field the prefabs leave empty, which the code sets), then the scripts on the child that fills each ("field=value": a
    // value of one of them, such as a button's type; "field=#": the child's index in its array), and after "/" the scripts
    // each on a child of its own.
    static readonly string[][] Fields =
    {
        new[] { "PlayerDress.WeaponPoses*1" }, new[] { "PlayerDress.m_DefaultDress,m_CurentDress*8" },
        new[] { "GameUIEquipProperty.Tween1,Tween2", "UIDetailDisableTween", "UITable" },
        new[] { "UIDetailDisableTween.table1_detail,table2_detail,table3_detail,table4_detail,table5_detail,table7_fix,table9_detail," +
            "table10_detail,table7_godbless_detail", "UILabel" },
        new[] { "PlayerAnimation.AniSets*2" }, new[] { "PlayerController.m_Attacks*1" }, new[] { "AnimationSet.AniClip" },
        new[] { "GameUIZone.freshMail", "TweenScale" },
        new[] { "GameUIMainMenu.m_dummy", "BoxCollider" }, new[] { "GameUIShop.m_dummy", "BoxCollider" },
        new[] { "GameUIExchange.m_dummy", "BoxCollider" }, new[] { "GuildOnlineShop.m_dummy", "BoxCollider" },
        new[] { "GameUIEquipment.m_ChtDummy", "BoxCollider" }, new[] { "GameUILook.dummy", "BoxCollider" },
        new[] { "GameUIHUDChatBox.m_controlChatCheckbox*7" }, new[] { "GameUIHUDChatBox.m_enabledCheckbox,m_uiLabelSet*8" },
        new[] { "GameUIHUDChatBox.m_chooseChannel*8", "BoxCollider" },
        new[] { "GameUIChooseIcon.chooseIcon*8" }, new[] { "GameUILevelSelector.m_chkDiffs*4" },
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
        new[] { "GameUIMelee.m_gRooms", "UIGrid" }, new[] { "DmgListPanal.m_LadderInfo*5", "DmgListItem" },
        new[] { "ShowTipsXX.m_TipShowPanel", "SpringPosition" },
        new[] { "GameUICharacter.m_face_table", "CharacterFacegrids", "UITable" },
        new[] { "GameUISettings.m_boxs,m_fpsboxs*3" }, new[] { "UILoadingRoot.m_loadingSprites*1" },
        new[] { "LockerAnimation.m_ShowPose,m_Stand" }, new[] { "GameUICharacter.herofaces*3", "chooseFaceBtn" },
        new[] { "GameUICharacter.face_check*3" }, new[] { "SplashController.m_SplashPics*1", "SplashButton" },
        new[] { "GameUIHUD.m_SkillBtns*5", "UIPlayerSkillSlot", "SkillIndex=#" }, new[] { "GameUIHUD.m_QuickDrug*2", "UISkillSlot", "shortCutIndex=#" },
        new[] { "GameUISkill.m_learnButton", "mType=TRYBUY" }, new[] { "GameUITalent.m_addButton", "mType=TALENTADD" },
        new[] { "GameUIEquipment.m_willUseButton", "mType=USEITEMYES" },
        // list grids, laid out by their UIGrid
        new[] { "GameUIServerSelector.m_serverItemGrid", "UIGrid" }, new[] { "GameUIShop.m_grid", "UIGrid" },
        new[] { "GameUILevelSelector.m_grid", "UIGrid" }, new[] { "GameUITaskList.m_grid", "UIGrid" },
        new[] { "GameUIAuction.m_gridBuy", "UIGrid" }, new[] { "GameUIFriend.m_grid", "UIGrid" }, new[] { "GameUIDailyTask.m_grid", "UIGrid" },
        new[] { "GameUIKakao.m_gridGamePlayer", "UIGrid" }, new[] { "GameUIExchange.m_grid", "UIGrid" },
        new[] { "UIItemSlot.ItemSets*0" }, // set by the item set that lists the slot, if any
        // the guild lists' rows, as many as a page shows (DataGridPagingBase declares each form's list)
        new[] { "FormGuild.dataGridView*5", "DataRowGuild" }, new[] { "FormBaseInfo_TabB.dataGridView*5", "DataRowGuildMember" },
        new[] { "FormHandleApplication.dataGridView*5", "DataRowWaitApply" }, new[] { "FormSelectHoly.dataGridView*6", "DataRowHoly" },
        new[] { "FormGuildBaseInfo_Tab_Skill.dataGridView*2", "DataRowSkill" },
        // each of a list's slots with its index ("=#"): the NPC dialog's lines, the guide's anchors (one an EnumBtnID, a click on
        // each the step of its button), the stage-end boxes, the survival skills, the survival rewards, the mail list's rows
        // and the party HUD's members
        new[] { "GameUIDialog.m_setDialogLines*3", "UIDialogLine", "nIndex=#" },
        new[] { "HelpTransformMain.btnPosArray*38", "HelpfulHintText", "HelpSubFlowClick", "btnID=#" },
        new[] { "GameUITicket.ticketBox*5", "btnPosition=#" }, new[] { "GameUISurvivalSkill.m_skillSlots*3", "nSkillIndex=#" },
        new[] { "GameUISurvivalGetReward.m_slots*5", "IsInPublicZone=True", "indexOfAward=#" },
        new[] { "GameUISurvivalViewReward.m_slots*5", "IsViewReward=True", "indexOfAward=#" },
        new[] { "UIMailPanelControl.UImail_Slot*4", "m_Index=#" }, new[] { "GameUITeamMembers.m_slots*4", "m_nIndex=#" },
        // the NPC dialog's task rewards, the stage reward grid, the box flip's close button, the level selector's start and the
        // ladder's page buttons, the PVP lobby's rooms and the PVP result's winners and losers
        new[] { "GameUIDialog.m_taskDetailRewardItems*2" }, new[] { "GameUILevelReward.m_grid", "UIGrid" },
        new[] { "GameUITicket.m_btnClose", "btnType=CLOSETICKET" }, new[] { "GameUILevelSelector.m_btnStartMap", "mType=LEVELSELECTORSTORYSTART" },
        new[] { "GameUILadder.m_btnPrev", "mType=LADDER_PREVPAGE" }, new[] { "GameUILadder.m_btnNext", "mType=LADDER_NEXTPAGE" },
        new[] { "GameUIPVPLobby.m_RoomItem*4" }, new[] { "GameUIPVPResult.m_Wins,m_Loses*4" },
        // the social and reward windows: Kakao, mail, gift centre, welfare, activities, rewards, New Year, role look, team finder
        new[] { "GameUIKakao.m_gridKakaoFriend,m_gridInGame,m_gridCSP", "UIGrid" },
        new[] { "UIMailPanelControl.m_friendlistGrids", "UIFriendmailGrids", "UITable" },
        new[] { "GameUIGetFuli.m_activeness", "DayEventManager" }, new[] { "DayEventManager.missionGrid", "UIGrid" },
        new[] { "UIActivityPanel.FirstConsumption", "FirstConsumptionBox" }, new[] { "FirstConsumptionBox.rewardList", "FirstConsumptionItem" },
        new[] { "UIActivityPanel.cumulativeRecharge", "FormCumulativeRechargeList" }, new[] { "FormCumulativeRechargeList.parentTrans", "UIGrid" },
        new[] { "UIActivityPanel.activeListPopupForm", "FormCumulativeRechargeDetail" },
        new[] { "FormCumulativeRechargeDetail.itemParentTrans", "UITable" },
        new[] { "UIActivityPanel.pancelGoods", "FormCRGoodsTable" }, new[] { "FormCRGoodsTable.lst*8", "DR_FormCRGoodsTable" },
        new[] { "UIActivityPanel.ActionLists", "UIActionLists" },
        new[] { "UILotteryScore.m_LadderItems*3" },
        new[] { "GameGetRewardPanel.m_GetRewardbtns*3" },
        new[] { "UIYearPanelExchange.m_grid", "UIGrid" },
        new[] { "GameUITeamSystem_Team.m_UserName,m_Face,m_Profession,m_GS,m_Lv,m_Button,m_ButtonText,m_Leader*4" },
        new[] { "GameUITeamSystem_Team.m_friendlistGrids", "TeamSystemFriendGrids", "UITable" },
        new[] { "GameUITeamSystem_List.m_Team*3", "TeamSystemOne" }, new[] { "TeamSystemOne.m_Head,m_Lv,m_Leader*4" },
        // the guild windows (the tabs' backgrounds, the forms on the info window's fields, the buttons that the member tab, the
        // applications and the guild dungeon switch on, the event lines of the base info tab, the guild shop's grid), the auction's
        // sale slot, the shop's age gate
        new[] { "FormBaseInfoTabCtrl.tabBgLst,tabCheckedBgLst*6" }, new[] { "FormHoly.form", "FormSelectHoly" },
        new[] { "FormBaseInfo.formTextBoxMultiline", "TextBoxMultiline" }, new[] { "FormBaseInfo.formUpdatePost", "FormUpdatePost" },
        new[] { "FormBaseInfo.form_holyContribution", "Form_HolyContribution" },
        new[] { "FormBaseInfo.form_SkillContribution", "Form_SkillContribution" },
        new[] { "FormBaseInfo.form_event_list", "Form_EventDataTable" },
        new[] { "Form_EventDataTable_Start.dataGridView*3", "DataRowGuildEvent" },
        new[] { "FormGuild.btnApplyJoin", "AuctionButton", "btnType=GUILD_APPLY" },
        new[] { "FormGuild.btnApplyJoinCancel", "AuctionButton", "btnType=GUILD_APPLY_CANCEL" },
        new[] { "FormGuild.btnInsert", "AuctionButton", "btnType=GUILD_CREAT" },
        new[] { "CtrlButton_GuildMember.btnGuildMemberExit", "AuctionButton", "btnType=GUILD_MEMBER_EXIT" },
        new[] { "CtrlButton_GuildMember.btnGuildMemberKicked", "AuctionButton", "btnType=GUILD_MEMBER_KICKEDOUT" },
        new[] { "CtrlButton_GuildMember.btnUpdatePost", "AuctionButton", "btnType=GUILD_UPDATE_POST" },
        new[] { "FormHandleApplication.m_BtnAcceptAll", "AuctionButton", "btnType=GUILD_ACCEPTALL" },
        new[] { "FormHandleApplication.m_BtnRejectAll", "AuctionButton", "btnType=GUILD_REJECTALL" },
        new[] { "DataRowWaitApply.btnApplyOK", "AuctionButton", "btnType=GUILD_APPLICATION_YES" },
        new[] { "DataRowWaitApply.btnApplyCancel", "AuctionButton", "btnType=GUILD_APPLICATION_FAIL" },
        new[] { "GuildOnlineShop.m_grid", "UIGrid" },
        new[] { "UIGuildCopy.m_SelectL", "type=selectL" }, new[] { "UIGuildCopy.m_SelectR", "type=selectR" },
        new[] { "GameUIAuction.m_panelAuction", "/", "UIAuctionSlot" }, new[] { "GameUIShop.jpnShopAlert", "GameUIJPNShop" },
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
        // the stage rewards' and the melee rooms' rows
        new[] { "LevelRewardGrid.m_template", "LevelRewardSlot" }, new[] { "MeleeRoomsGrid.m_template", "MeleeRoomsItem" },
        // the social and reward windows: Kakao, mail, gift centre, welfare, activities, team finder
        new[] { "UIKakaoFriendGrid.m_template", "UIKakaoFriendSlot" }, new[] { "UIKakaoInGameGrid.m_template", "UIKakaoInGameSlot" },
        new[] { "UIKakaoCSPGrid.m_template", "UIKakaoCSPSlot" }, new[] { "UIFriendmailGrids.m_template", "Btn_mailFriendslot" },
        new[] { "GoftGrid.prefab", "GiftItem" }, new[] { "UIDayEventGrid.m_template", "UIDayEventSlot" },
        new[] { "FirstConsumptionItem.template", "FirstConsumptionSlot" }, new[] { "UIActionLists.m_Template", "UILabel" },
        new[] { "FormCumulativeRechargeList.prefabItem", "FormCumulativeRechargeListRow" },
        new[] { "FormCumulativeRechargeDetail.prefabItem", "DataRowCRechargeItem" },
        new[] { "TeamSystemFriendGrids.m_template", "ButtonTeamSystemFriendSlot" },
        // the guild shop's goods, the guild dungeon's rooms and its waiting room's players, the JP VIP plan cards
        new[] { "GuildShopGrid.m_template", "GuildShopItemSlot" }, new[] { "UIGuildRoomGrid.m_template", "UIGuildRoomSlot" },
        new[] { "UIGuildWaitPlayerGrid.m_template", "UIGuildWaitPlayerSlot" }, new[] { "MemberCategory.itemPrefab", "MemberItem" },
        // the workshop windows
        new[] { "UIEnhanceGrid.m_template", "UIEnhanceSlot" }, new[] { "UIIdentifyGrid.m_template", "UIEnhanceSlot" },
        new[] { "UIGodblessGrid.m_template", "UIEnhanceSlot" },
        new[] { "InsetStoneGrid.m_template", "InsetStoneSlot" }, new[] { "HitHoleGrid.m_template", "InsetStoneSlot" },
        new[] { "UIStoneCombineGrid.m_template", "InsetStoneSlot" }, new[] { "StonePickupGrid.m_template", "InsetStoneSlot" },
        new[] { "DiamondUpgradeGrid.m_template", "InsetStoneSlot" },
        new[] { "Enchanting_equipGrids.m_template", "EnchantingItemSlot" }, new[] { "Upgrade_equipGrids.m_template", "UpgradeItemSlot" },
        new[] { "EquipInjectSoulGrids.m_template", "InjectSoulItemSlot" }, new[] { "InjectionGrids.m_template", "injectSlot" },
        new[] { "EnchantTable.m_template", "EnchantTableData" }, new[] { "KiteskillGrid_list.m_template", "KiteSkillupgradeSlot" },
        new[] { "UIOreToGemGrid.m_template", "OreToGemSlot" }, new[] { "UIFixGrid.m_template", "UIFixSlot" },
        new[] { "UIDispartGrid.m_template", "UIFixSlot" }, new[] { "UICombineGrid.m_template", "UIFixSlot" },
        new[] { "UIQupdateGrid.m_template", "UIFixSlot" }, // UILupdateGrid's too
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
        // each of a list's slots with its index: the level selector's stages, the survival award panel's rewards (this wave's
        // then the next wave's) and the ladder's rows
        IndexedParts<UILevelItemSlot>(typeof(GameUILevelSelector), "m_panelStory", 4, (stage, i) => stage.nIndex = i);
        Host.RegisterField(typeof(GameUISurvivalAward), "m_slots", 4, new Type[0], null, slot =>
        {
            slot.GetComponent<UISurvivalAwardSlot>().IsCurWave = Index(slot) < 2;
            slot.GetComponent<UISurvivalAwardSlot>().indexOfAward = Index(slot) % 2;
        });
        IndexedParts<LadderItem>(typeof(GameUILadder), "root", 5, (row, i) => row.nIndex = i);
        // the PVP room's seats' buttons, each the kick, close or open of its seat
        Host.RegisterField(typeof(PVPRoomPlayerItem), "m_BtnControl", 1, new[] { typeof(PVPBtn_Kick) }, null,
            button => button.GetComponent<PVPBtn_Kick>().nIndex = Index(button.transform.parent.gameObject));
        // the gift centre's pages: the first recharge gift's own, then the task lists of the level and weekend gifts; a gift's
        // claim button names its gift
        Host.RegisterField(typeof(UIGoftPanel), "goPanels", 3, new Type[0], null,
            page => Host.FillSceneReferences(Index(page) == 0 ? (Component)page.AddComponent<GiftItem>() : page.AddComponent<GoftGrid>()));
        Host.RegisterField(typeof(GiftItem), "m_GetReward_Button", 1, new[] { typeof(ButtonGiftEvent) }, null,
            button => button.GetComponent<ButtonGiftEvent>().giftItem = button.transform.parent.GetComponent<GiftItem>());
        // the activity panel's lottery-score and timed-gift pages, hidden till their tabs show them (the ranking asked, the gift's
        // label set for the hour)
        Host.RegisterField(typeof(UIActivityPanel), "LotteryScore", 1, new[] { typeof(UILotteryScore) }, null, page => page.SetActive(false));
        Host.RegisterField(typeof(UIActivityPanel), "TimingGift", 1, new[] { typeof(UITimingGift) }, null, page => page.SetActive(false));
        // the New Year window's action and exchange pages, under its root (hidden at its start)
        Action<GameObject> underRoot = page => page.transform.parent = page.transform.parent.GetComponent<UIYearAction>().m_Root.transform;
        Host.RegisterField(typeof(UIYearAction), "m_ActionPanel", 1, new[] { typeof(UIYearPanelAction) }, null, underRoot);
        Host.RegisterField(typeof(UIYearAction), "m_ExchangePanel", 1, new[] { typeof(UIYearPanelExchange) }, null, underRoot);
        // the role look's friend and team labels, each on its button, whose collider the look turns off
        foreach (string label in new[] { "friendLabel", "teamLabel" })
            Host.RegisterField(typeof(GameUILook), label, 1, new Type[0], null, OnAButton);
        // the guild lists' rows, as many as a page shows (the event log's with the line that stripes them)
        Host.RegisterField(typeof(Form_EventDataTable), "dataGridView", 5, new[] { typeof(DataRowGuildEvent) }, null,
            row => new GameObject("rowLineBg").transform.parent = row.transform);
        // the guild lists: the selected row's style is the row's child that the forms find by its name, and each list's paging bar
        // pages its own form
        foreach (Type row in new[] { typeof(DataRowGuild), typeof(DataRowGuildMember), typeof(DataRowHoly), typeof(DataRowSkill) })
            Host.RegisterField(row, "selectedBG", 1, new Type[0], null, style => style.name = "selectedRowStyle");
        Host.RegisterField(typeof(DataGridPagingBase), "dataGridViewPaging", 1, new Type[0], null,
            paging => paging.GetComponent<DataGridViewPaging>().pagingDataGO = paging.transform.parent);
        // the guild window's six tab buttons with their ids (the management tab's found by its name)
        Host.RegisterField(typeof(FormBaseInfoTabCtrl), "btnTabList", 1, new Type[0], Enumerable.Repeat(typeof(GameObjectInfo), 6).ToArray(), list =>
        {
            GameObjectInfo[] tabs = list.GetComponentsInChildren<GameObjectInfo>(true);
            for (int i = 0; i < tabs.Length; i++) tabs[i].name = "Tab_" + (tabs[i].ID = i + 1);
        });
        // the post list: its three posts, picked by their names, go to the post form
        Host.RegisterField(typeof(FormBaseInfo), "formPostDict", 1, new[] { typeof(FormPostDict) }, null, posts =>
        {
            posts.GetComponent<FormPostDict>().receiveGO = posts.transform.parent.GetComponent<FormBaseInfo>().formUpdatePost.transform;
            foreach (string post in new[] { FormPostDict.Chairman, FormPostDict.Administrator, FormPostDict.General })
                new GameObject(post).transform.parent = posts.transform;
        });
        // a JP VIP plan card: its effect table holds the effect line that it copies, its button opens the card's plan
        Host.RegisterField(typeof(MemberItem), "label", 1, new[] { typeof(UILabel) }, null,
            line => line.transform.parent = line.transform.parent.GetComponent<MemberItem>().table.transform);
        Host.RegisterField(typeof(MemberItem), "btn_open", 1, new Type[0], null,
            button => button.GetComponent<ButtonOpenMemberEvent>().item = button.transform.parent.GetComponent<MemberItem>());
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
        IndexedParts<UIUnEquip>(typeof(GameUIEquipProperty), "ReturnScreen", 8, (button, i) => button.nIndex = i);
        // the skill window's nine learn slots and the soul-skill page's six, each with its index
        IndexedParts<UISkillLearnSlot>(typeof(GameUISkill), "m_SlotSets", 9, (slot, i) => slot.slot = i);
        IndexedParts<SoulSkillSlot>(typeof(GameUISoulSkill), "m_rootUI", 6, (slot, i) => slot.slot = i);
        // the talent window's class sets, each with a slot for each talent slot that the talent table gives its class's talents
        // (the warrior's 0 to 5, the mage's 1; the classes that the table gives none keep the one slot that the window opens on)
        int[][] talentSlots = { new[] { 0, 1, 2, 3, 4, 5 }, new[] { 1 }, new[] { 0 }, new[] { 0 } };
        Host.RegisterField(typeof(GameUITalent), "m_SlotSets", 4, new Type[0], null, set =>
        {
            foreach (int shown in talentSlots[Index(set)])
            {
                GameObject slot = new GameObject("UITalentSlot");
                slot.transform.parent = set.transform;
                Host.FillSceneReferences(slot.AddComponent<UITalentSlot>()).ShowIndex = shown;
            }
        });
        foreach (string[] scene in Scenes)
            Host.RegisterScene(scene[0], Scripts(scene.Skip(1)));
        Host.RegisterCamera("Ayala", typeof(Camera));
        Host.RegisterCamera("PublicZone_new", typeof(Camera), typeof(CameraController));
        Host.RegisterCamera("*", typeof(Camera), typeof(CameraController));
        Host.RegisterPrefab("RealCommon", Scripts(new[] { "AssetHolder", "GameLogicController", "ObjCahe", "SoundManager" }));
        // the UI roots' joins: the kite window's skill grid lays out its rows, the reward-box panel's check masks are its
        // buttons' own, the guild window holds its joins; the city's task tracker is the city's only
        Action<GameObject> rootJoins = root => root.GetComponentsInChildren<Kite_skillGrids>(true)[0].gameObject.AddComponent<UIGrid>();
        rootJoins += RewardMasks;
        rootJoins += JoinGuildWindow;
        Host.RegisterPrefab("UIRootPublicZone", Scripts(new[] { "GameUIRoot", "GameUIMainMenu" }), Scripts(MenuPanels), rootJoins);
        Host.RegisterPrefab("UIRootHUD", Scripts(new[] { "GameUIRoot", "GameUIHUD", "GameUIMainMenu" }),
            Scripts(MenuPanels.Where(panel => panel != "GameUITaskTrack").Concat(HudPanels)), rootJoins);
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
    // controller. Its first attack (skill 1001) plays the attack clip (state 1), whose end the controller hears; so does each skill
    // that the skill table lets a hero put on his skill buttons.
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
        controller.m_Skills = new[] { 1001, 1002, 1003, 1004, 2001 }.Select(skill => new SkillInfo { m_nSkId = skill, m_Ani0Id = 1 }).ToArray();
        body.GetComponent<Health>().dieSignals = new SignalSender { receivers = new[] { new SignalSender.ReceiverItem { receiver = body, action = "DoDie" } } };
    }

    // the reward-box panel's check masks are its reward buttons' own
    static void RewardMasks(GameObject root)
    {
        GameGetRewardPanel panel = root.GetComponentsInChildren<GameGetRewardPanel>(true)[0];
        panel.m_CheckMask = panel.m_GetRewardbtns.Select(button => button.checkMask).ToArray();
    }

    // a label put on a button of its own, with the button's collider
    static void OnAButton(GameObject label)
    {
        GameObject button = new GameObject(label.name + "Button");
        button.AddComponent<BoxCollider>();
        button.transform.parent = label.transform.parent;
        label.transform.parent = button.transform;
    }

    // A field's child holding count parts of a script, each on a child of its own, given its index.
    static void IndexedParts<T>(Type script, string field, int count, Action<T, int> index) where T : Component
    {
        Host.RegisterField(script, field, 1, new Type[0], Enumerable.Repeat(typeof(T), count).ToArray(), holder =>
        {
            T[] parts = holder.GetComponentsInChildren<T>(true);
            for (int i = 0; i < parts.Length; i++) index(parts[i], i);
        });
    }

    // the index of an array's child, which is named after the field and its index
    static int Index(GameObject child)
    {
        return int.Parse(new string(child.name.Reverse().TakeWhile(char.IsDigit).Reverse().ToArray()));
    }

    // The guild window's joins: the base info tab's labels with the GOInfo ids that it binds them by, the notice box answering
    // the notices.
    static void JoinGuildWindow(GameObject root)
    {
        Transform tabA = root.GetComponentsInChildren<FormGuildBaseInfo_TabA>(true)[0].transform;
        for (int id = 1; id <= 7; id++) // Enum_UI_BaseInfo: Level … NextContribution
        {
            GameObject label = new GameObject("info" + id);
            label.transform.parent = tabA;
            label.AddComponent<UILabel>();
            label.AddComponent<GOInfo>().ID = id;
        }
        root.GetComponentsInChildren<TextBoxMultiline>(true)[0].receiveGO = root.GetComponentsInChildren<FormGuildBaseInfo_TabF>(true)[0].transform;
    }

    // "field=value": the value of that field on the child's script that has it (an enum's value by its name; "#": the child's
    // index in its array)
    static void SetValues(GameObject child, string[] values)
    {
        foreach (string[] value in values.Select(v => v.Split('=')))
        {
            Component script = child.GetComponents<Component>().First(c => c.GetType().GetField(value[0]) != null);
            System.Reflection.FieldInfo field = script.GetType().GetField(value[0]);
            object given = value[1] == "#" ? Index(child) : field.FieldType.IsEnum ? Enum.Parse(field.FieldType, value[1]) : (object)value[1];
            field.SetValue(script, Convert.ChangeType(given, field.FieldType));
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
