// The console host: starts the game, steps frames, takes typed commands and prints the screen.
using System;
using System.Globalization;
using System.Linq;
using Lanravex.Data.Spatial;
using UnityEngine;

// USAGE is printed at start and for any command that fails to parse.
const string USAGE = "commands: tap <button> | swipe <x> <z> <north|east|south|west> | key <KeyCode>... | wait <seconds> | leave | return"
    + " | edit <level file> | edit clear | quit";

var host = new Host();
Console.WriteLine("board: . platform, o goal, S snail, P spider, G grasshopper, L ladybug, B butterfly, E bumblebee, | - walls");
Console.WriteLine(USAGE);
// Two seconds of game time pass before the first print.
host.Step(2);
host.Print();

// ReadLine returns null at the end of input, which ends the program.
while (Console.ReadLine() is string line)
{
    var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    if (words.Length == 0) continue;
    // When commands come from a file or pipe, each is echoed so the output reads as a transcript.
    if (Console.IsInputRedirected) Console.WriteLine("> " + line);
    try
    {
        switch (words[0])
        {
            case "quit": return;
            case "tap": host.Tap(string.Join(" ", words.Skip(1))); break;
            // ForName's null for an unknown direction becomes a FormatException, so it prints the
            // usage.
            case "swipe": host.Swipe(int.Parse(words[1]), int.Parse(words[2]), Direction.ForName(words[3]) ?? throw new FormatException()); break;
            // Key names are parsed case-insensitively, and an unknown name throws
            // ArgumentException.
            case "key": host.Press(words.Skip(1).Select(w => Enum.Parse<KeyCode>(w, true)).ToArray()); break;
            case "wait": host.Step(float.Parse(words[1], CultureInfo.InvariantCulture)); break;
            // leave and return send the application's pause and resume.
            case "leave": EngineLoop.SendApplicationPause(true); break;
            case "return": EngineLoop.SendApplicationPause(false); break;
            case "edit": host.Edit(string.Join(" ", words.Skip(1))); break;
            default: throw new FormatException();
        }
    }
    catch (Exception e) when (e is FormatException or IndexOutOfRangeException or ArgumentException or System.IO.IOException)
    {
        // File errors from edit print their own message; parse and argument errors print the
        // usage.
        Console.WriteLine(e is System.IO.IOException ? e.Message : USAGE);
        // A failed command skips the wait and the print.
        continue;
    }
    // After each command, three seconds pass before the screen is printed.
    host.Step(3);
    host.Print();
}

