using System;
using System.IO;
using System.Linq;
using System.Text.Json;
using Game.Levels;
using Game.Slots;
using Lanravex.Data.Spatial;
using Lanravex.Levels.Core;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game as the host does, each test in its own data folder, drives it and reads the screen.
/// </summary>
static class TestGame
{
    /// <summary>What the stand-ins printed since the start.</summary>
    public static StringWriter Printed;

    public static string Folder => Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH");

    /// <summary>A new player in a fresh folder, or a later run of the player of that folder.</summary>
    public static Host Start(string folder = null, float seconds = 1)
    {
        Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", folder ?? Directory.CreateTempSubdirectory("game-test").FullName);
        EngineLoop.Reset();
        Console.SetOut(Printed = new StringWriter());
        var host = new Host();
        host.Step(seconds);
        return host;
    }

    /// <summary>Level n started from the level selector, the level before it skipped.</summary>
    public static Host AtLevel(int n)
    {
        var host = Start();
        if (n > 1) host.scene.progress.SkipLevel(new LevelId(1, n - 1));
        host.Taps("Play", "Menu", "L" + n);
        return host;
    }

    /// <summary>The solution in the level file of level n.</summary>
    public static string Solution(int n) => LevelReader.ReadFromResources(new LevelId(1, n)).blueprint.metadata.solutionString;

    public static void Taps(this Host host, params string[] buttons)
    {
        foreach (var button in buttons)
        {
            host.Tap(button);
            host.Step(.5f);
        }
    }

    /// <summary>Moves as in a level file ("1,1,north 1,2,north"), each swiped and played out; a word alone is a tap.</summary>
    public static void Play(this Host host, string moves)
    {
        foreach (var move in moves.Split(' ').Select(m => m.Split(',')))
        {
            if (move.Length == 1) host.Tap(move[0]);
            else host.Swipe(int.Parse(move[0]), int.Parse(move[1]), Direction.ForName(move[2]));
            host.Step(2);
        }
    }

    public static void Key(this Host host, params KeyCode[] keys)
    {
        host.Press(keys);
        host.Step(.1f);
    }

    /// <summary>The player leaves the app and comes back.</summary>
    public static void Return(this Host host)
    {
        EngineLoop.SendApplicationPause(true);
        EngineLoop.SendApplicationPause(false);
        host.Step(.1f);
    }

    public static string Menu(this Host host) => host.Shown().Single().name;

    /// <summary>What the host prints: menu, texts, buttons, coins, moves left, board and pointers.</summary>
    public static string Screen(this Host host)
    {
        var output = Console.Out;
        var screen = new StringWriter();
        Console.SetOut(screen);
        host.Print();
        Console.SetOut(output);
        return screen.ToString();
    }

    public static int Level(this Host host) => host.scene.root.GetComponentInChildren<CurrentLevel>().id.levelNo;

    public static int Coins(this Host host) => host.scene.progress.GetCoins();

    public static int MovesLeft(this Host host) => host.scene.movesLeft.GetMovesLeft();

    public static Slot Slot(this Host host, int x, int z) => host.Slots()[(x, z)];

    /// <summary>
    /// Opens with the editor tools a one-row board at z = 1 drawn as "P.|S o": '.' platform, 'o' goal,
    /// ' ' no platform, '|' wall, SPGLBE characters. Without a goal in the row a spare goal at 1,3 keeps
    /// the level going. Moves left: the solution's length (none: 100).
    /// </summary>
    public static void Open(this Host host, string row, string solution = "")
    {
        var platforms = row.Contains('o') ? new object[0] : new object[] { new { x = 1, z = 3, goal = true } };
        var walls = new object[0];
        var characters = new object[0];
        var x = 0;
        foreach (var c in row)
        {
            if (c == '|')
            {
                walls = walls.Append(new { x1 = x, z1 = 1, x2 = x + 1, z2 = 1 }).ToArray();
                continue;
            }
            x++;
            if (c != ' ') platforms = platforms.Append(new { x, z = 1, goal = c == 'o' }).ToArray();
            if (Host.LETTERS.Contains(c)) characters = characters.Append(new { x, z = 1, type = Host.LETTERS.IndexOf(c) }).ToArray();
        }
        var path = Path.Combine(Folder, "level.json");
        File.WriteAllText(path, JsonSerializer.Serialize(new
        {
            platforms, walls, characters, metadata = new { solutionString = solution, pointerCount = 0 }
        }));
        host.Edit(path);
        host.Step(.1f);
    }

    /// <summary>Row z = 1 of the board, drawn as for Open.</summary>
    public static string Row(this Host host, int cells) => string.Concat(Enumerable.Range(1, cells)
        .Select(x => host.Cell(host.Slot(x, 1)) + (host.Slot(x, 1).HasWallInDirection(Direction.EAST) ? "|" : "")));
}
