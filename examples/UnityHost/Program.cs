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
        new[] { "Ayala", "NetMsgHandler", "GameUIUpdater", "GameUILogin", "GameUIServerSelector", "GameUICharacter",
            "GameUIMessageBox", "GameUISettings", "GameLoginRoot" },
        new[] { "Loading", "LoadingController" },
        new[] { "PublicZone_new", "PublicZoneController", "LoadGameScene", "usePhoton" },
        new[] { "*", "LoadGameScene", "usePhoton" },
    };

    // The prefabs that the code loads by name: their root scripts, then the scripts on children of their own.
    // LoadGameScene's RealCommon and UI roots (the main menu in the main city, the HUD and the main menu elsewhere,
    // each with the panels that the code reaches through their Instance), and the role bundles RO1021..RO1028
    // (AssetHolder) that give the hero's body, and its input objects (Joystick, Touchpad).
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
        "GameUITeamGame", "GameUISurvivalSkill", "GameUIRoleSoulCD", "GameUISurvivalViewReward", "GameUISurvivalAward", "GameUILevelReward"
    };
    static readonly string[] HudPanels =
    {
        "FPSShowControl", "GameUIDeath", "GameUIScore", "GameUIItemAward", "GameUILook", "UIGuildInWaiting", "GameUIPVPResult",
        "GameUISurvivalWin", "GameUISurvivalLose", "GameUITextLog", "UITeachingMain", "UIPushTextShow", "HelpTransformMain"
    };
    static readonly string[] Body =
        { "RoleData", "Health", "PlayerController", "PlayerInput", "CharacterMovementMotor", "PlayerAnimation", "PlayerDress", "BuffController" };

    // What a script's field holds where the code reads parts through it: "Script.field" ("*N": an array of N), then the
    // scripts on the child that fills it.
    static readonly string[][] Fields =
    {
        new[] { "PlayerDress.WeaponPoses*1" }, new[] { "PlayerDress.m_DefaultDress*8" }, new[] { "PlayerDress.m_CurentDress*8" },
        new[] { "GameUIEquipProperty.Tween1", "UITable", "UIDetailDisableTween" }, new[] { "GameUIEquipProperty.Tween2", "UITable", "UIDetailDisableTween" },
        new[] { "UIDetailDisableTween.table1_detail", "UILabel" }, new[] { "UIDetailDisableTween.table2_detail", "UILabel" },
        new[] { "UIDetailDisableTween.table3_detail", "UILabel" }, new[] { "UIDetailDisableTween.table4_detail", "UILabel" },
        new[] { "UIDetailDisableTween.table5_detail", "UILabel" }, new[] { "UIDetailDisableTween.table7_fix", "UILabel" },
        new[] { "UIDetailDisableTween.table9_detail", "UILabel" }, new[] { "UIDetailDisableTween.table10_detail", "UILabel" },
        new[] { "UIDetailDisableTween.table7_godbless_detail", "UILabel" },
    };

    // Registers the scenes and prefabs with the host (the tests register them the same way).
    public static void RegisterScenes()
    {
        foreach (string[] field in Fields)
        {
            string[] name = field[0].Split('.', '*');
            Host.RegisterField(Script(name[0]), name[1], name.Length > 2 ? int.Parse(name[2]) : 1, Scripts(field.Skip(1)));
        }
        foreach (string[] scene in Scenes)
            Host.RegisterScene(scene[0], Scripts(scene.Skip(1)));
        Host.RegisterPrefab("RealCommon", Scripts(new[] { "AssetHolder", "GameLogicController", "ObjCahe" }));
        Host.RegisterPrefab("UIRootPublicZone", Scripts(new[] { "GameUIRoot", "GameUIMainMenu" }), Scripts(MenuPanels));
        Host.RegisterPrefab("UIRootHUD", Scripts(new[] { "GameUIRoot", "GameUIHUD", "GameUIMainMenu" }), Scripts(MenuPanels.Concat(HudPanels)));
        Host.RegisterPrefab("Joystick", Scripts(new[] { "Joystick" }));
        Host.RegisterPrefab("Touchpad", Scripts(new[] { "RightTouchpad" }));
        for (int role = 1021; role <= 1028; role++)
            Host.RegisterPrefab("RO" + role, Scripts(Body));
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
