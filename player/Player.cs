/*
 * Starts the loading scene, runs frames until the Game scene has been built, then handles one
 * typed line at a time and prints the screen after each. "wait N" runs N seconds of frames. Any
 * other non-empty line taps the active button or GUI label of that name, then runs one second.
 * GameScenes registers the Game builder with Engine and fills every component before switching its
 * roots on.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

// Plays the Unity player's part: builds the scenes, runs frames and turns typed lines into taps.
GameScenes.Start();
// Only BuildGame sets Reel, and Engine.Frame runs BuildGame once the loader has asked for the
// "Game" scene, so this keeps running frames until then.
while (GameScenes.Reel == null)
    Engine.Frame();
// Starting from an empty line prints the first screen before any input. ReadLine gives null at the
// end of input, which ends the loop.
for (var line = ""; line != null; line = Console.ReadLine())
{
    // For example, "wait 2.5" runs 125 frames of 0.02 s each.
    if (line.StartsWith("wait "))
        Engine.Run(double.Parse(line.Substring(5)));
    else if (line != "")
    {
        if (!Engine.Tap(line))
            Console.WriteLine("nothing to tap: " + line);
        // One second is 50 frames, which lets tweens and coroutines started by the tap play out
        // before the screen is printed.
        Engine.Run(1);
    }
    Console.WriteLine(string.Join(Environment.NewLine, Engine.Screen()));
}

// What the scene files would hold: the loading scene, and the "Game" scene that it loads.
public static class GameScenes
{
    public static Line Reel;
    public static HighlightLine WinLine;

    // Roots start inactive, so that Awake and OnEnable come after their fields are set.
    private static readonly List<GameObject> roots = new List<GameObject>();

    /// <summary>
    /// Registers the Game builder first, because Engine.Load refuses names that are not in
    /// Engine.Scenes.
    /// </summary>
    public static Loader Start()
    {
        Engine.Scenes["Game"] = BuildGame;
        var loader = New("Loader").AddComponent<Loader>();
        loader.gameObject.AddComponent<SetResolution>();
        loader.logging = WelrinorLog.LoggingLevel.ERROR;
        loader.progressImg = New("Progress", loader).AddComponent<Image>();
        Activate();
        return loader;
    }

    /// <summary>
    /// Runs inside Engine.Frame after the previous scene's roots, apart from kept ones, have been
    /// destroyed.
    /// </summary>
    private static void BuildGame()
    {
        var buyDialog = New("BuyDialog").AddComponent<BuyDialog>();
        buyDialog.goldPile = Blank("goldPile");
        buyDialog.goldBag = Blank("goldBag");
        buyDialog.goldChest = Blank("goldChest");
        buyDialog.showAd = Blank("showAd");
        New("SubmitStats").AddComponent<SubmitStats>();
        New("TestDialog").AddComponent<TestDialog>();
        New("Leaderboard").AddComponent<LeaderboardButton>();
        New("ShowAd").AddComponent<ShowAdButton>();

        Reel = New("Reel").AddComponent<Line>();
        Reel.items = new Tile[7];
        for (int i = 0; i < 7; i++)
        {
            // Tile i starts at slot i, at y = -i, with a random type from 0 to 8, since Range
            // excludes its upper bound.
            var tile = Reel.items[i] = New("Tile", Reel).AddComponent<Tile>();
            tile.sprites = Enumerable.Range(0, 9).Select(type => Blank("tile" + type)).ToArray();
            tile.SetTileType(UnityEngine.Random.Range(0, 9));
            tile.MoveTo(i);
        }
        WinLine = New("WinLine").AddComponent<HighlightLine>();
        for (int i = 0; i < 5; i++)
            New("Segment", WinLine).AddComponent<LineRenderer>();
        // Six points give the five segments a zigzag: (0,0), (1,1), (2,0) and so on.
        WinLine.path = Enumerable.Range(0, 6).Select(i => new Vector3(i, i % 2, 0)).ToArray();

        New("Background").AddComponent<SetThemeImage>().themes = new[]
        {
            new SetThemeImage.ThemeSprite { theme = ThemeManager.Theme.RED_CURTAIN, sprite = Blank("curtainBackground") },
            new SetThemeImage.ThemeSprite { theme = ThemeManager.Theme.YELLOW_MOVIE, sprite = Blank("movieBackground") },
        };
        var logo = New("Logo");
        logo.AddComponent<SpriteRenderer>();
        logo.AddComponent<ThemeImage>().themes = new[]
        {
            new ThemeImage.ThemeSprite { theme = ThemeManager.Theme.RED_CURTAIN, sprite = Blank("curtainLogo") },
            new ThemeImage.ThemeSprite { theme = ThemeManager.Theme.YELLOW_MOVIE, sprite = Blank("movieLogo") },
        };
        var welcome = New("Welcome");
        welcome.AddComponent<Text>().text = "Welcome!";
        welcome.AddComponent<DelayDestroy>();

        // Each wired button is a root whose name is the word that a typed line must match.
        Wire("Leaderboards", GameServiceManager.Instance.ShowLeaderboardsUI);
        Wire("Achievements", GameServiceManager.Instance.ShowAchievementUI);
        Wire("AddGold", () => buyDialog.AddGoldDialog());
        Wire("Theme", ThemeManager.Instance.Increment);
        Wire("Roll", () => Reel.RollCells(false));
        Wire("Highlight", WinLine.DrawLines);
        Activate();
    }

    private static GameObject New(string name, Component parent = null)
    {
        var go = new GameObject(name);
        // Only roots are deactivated and queued. Children stay active themselves but are inactive
        // in the hierarchy until their root is switched on.
        if (parent == null)
        {
            go.SetActive(false);
            roots.Add(go);
        }
        else
            go.transform.SetParent(parent.transform);
        return go;
    }

    private static void Activate()
    {
        // Clearing after activation means the next scene switches on only the roots it built.
        roots.ForEach(root => root.SetActive(true));
        roots.Clear();
    }

    private static Sprite Blank(string name) => new Sprite { name = name };

    private static void Wire(string name, UnityAction action) => New(name).AddComponent<Button>().onClick.AddListener(action);
}
