// The start: does what the Unity player does for the game's scripts and no more. It places the
// first scene's root script on a fresh object (scene references filled by the engine stand-in),
// then runs frames until Application.Quit or the number of frames given.
//   dotnet run --project examples/UnityHost -- [RootScript] [frames]
using System;
using UnityEngine;

static class Program
{
    // The scenes that the code loads by name, and the root script that runs in each:
    // SplashController loads Ayala (login), GameSceneManager goes through Loading to the game
    // scenes, each set up by LoadGameScene.
    static readonly string[,] Scenes =
    {
        { "Ayala", "GameLoginRoot" },
        { "Loading", "LoadingController" },
    };
    const string GameSceneRoot = "LoadGameScene";

    static int Main(string[] args)
    {
        string root = args.Length > 0 ? args[0] : "SplashController";
        int frames = args.Length > 1 ? int.Parse(args[1]) : 300;
        for (int i = 0; i < Scenes.GetLength(0); i++)
            Register(Scenes[i, 0], Scenes[i, 1]);
        Register("*", GameSceneRoot);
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

    static void Register(string scene, string script)
    {
        Type type = Script(script);
        if (type != null) Host.RegisterScene(scene, type);
        else Console.Error.WriteLine("UnityHost: " + script + " is not in the build yet; scene " + scene + " has no root");
    }

    // a script of the game by its class name (null while that file is still out of the build)
    static Type Script(string name)
    {
        return Type.GetType(name + ", Assembly-CSharp");
    }
}
