// The start: does what the Unity player does for the game's scripts and no more. It places the
// first scene's root script on a fresh object (scene references filled by the engine stand-in),
// then runs frames until Application.Quit or the number of frames given.
//   dotnet run --project examples/UnityHost -- [RootScript] [frames]
using System;
using System.Linq;
using UnityEngine;

static class Program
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
        new[] { "PublicZone_new", "PublicZoneController", "LoadGameScene" },
        new[] { "*", "LoadGameScene" },
    };

    // The prefabs that the code loads by name, and the scripts that it finds in them: LoadGameScene's RealCommon and
    // UI roots, and the role bundles RO1021..RO1028 (AssetHolder) that give the hero's body.
    static readonly string[][] Prefabs =
    {
        new[] { "RealCommon", "AssetHolder", "GameLogicController" },
        new[] { "UIRootPublicZone", "GameUIRoot" },
        new[] { "UIRootHUD", "GameUIRoot" },
    };
    static readonly string[] Body = { "RoleData", "Health", "PlayerController", "PlayerInput", "CharacterMovementMotor", "PlayerAnimation" };

    static int Main(string[] args)
    {
        string root = args.Length > 0 ? args[0] : "SplashController";
        int frames = args.Length > 1 ? int.Parse(args[1]) : 300;
        foreach (string[] scene in Scenes)
            Host.RegisterScene(scene[0], scene.Skip(1).Select(Script).Where(t => t != null).ToArray());
        foreach (string[] prefab in Prefabs)
            Host.RegisterPrefab(prefab[0], prefab.Skip(1).Select(Script).ToArray());
        for (int role = 1021; role <= 1028; role++)
            Host.RegisterPrefab("RO" + role, Body.Select(Script).ToArray());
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

    // a script of the game by its class name (null while that file is still out of the build)
    static Type Script(string name)
    {
        return Type.GetType(name + ", Assembly-CSharp");
    }
}
