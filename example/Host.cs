/*
 * Plays the game through its own objects the way a player would, and turns the screen into text. A
 * GameScene is built once. Step advances the engine loop frame by frame, and Tap, Swipe, Press and
 * Edit inject button clicks, pointer drags, keys and level-editor actions. Print then reads back
 * each menu on screen with its texts and buttons, the coin and move counters, and the board drawn
 * from the slots. Visible, meaning a non-zero x scale, is the single test of what is on screen.
 * Tap and Describe both use Name, so any button Print shows can be tapped by the name it shows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Game.Guidance;
using Game.Levels;
using Game.Slots;
using Game.Startup;
using Game.UI.Game;
using Game.UI.Main;
using Lanravex.Data.Spatial;
using Lanravex.Levels.Selector;
using Lanravex.UI.Core;
using Lanravex.UI.State;
using Lanravex.Utilities.Core;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Drives the game the way a player would and prints what the screen shows.
/// </summary>
public class Host
{
    /// <summary>
    /// The smallest step: 1/30 s. Swipe and Press advance exactly one such frame between their
    /// stages.
    /// </summary>
    const float FRAME = 1 / 30f;
    /// <summary>
    /// Cell indexes this string by the character type's integer value, so its letter order has to
    /// follow CharacterType's order. Program's legend and GameScene's character prefab array list
    /// the types in this same order.
    /// </summary>
    public const string LETTERS = "SPGLBE";

    /// <summary>
    /// Build has already activated the scene's root when this returns, so every Awake has run
    /// before the host is used.
    /// </summary>
    public readonly GameScene scene = GameScene.Build();

    // Long waits take bigger frames, so an hour passes quickly.
    public void Step(float seconds)
    {
        // The frame is 1/30 s, or a thousandth of the wait when that is larger, so no wait takes
        // much more than 1000 steps. For a 2 s wait, 2/1000 is below 1/30, so 60 frames of 1/30 s
        // run. An hour gives 3.6 s frames and 1000 steps.
        float frame = Math.Max(FRAME, seconds / 1000);
        // The 1e-4 margin absorbs float drift: after 60 additions of 1/30, t can sit just under 2,
        // and without the margin a 61st frame would run.
        for (float t = 0; t < seconds - 1e-4f; t += frame) EngineLoop.Step(frame);
    }

    // Level buttons are named after their level: L1, L2, ...
    string Name(Button button) =>
        button.GetComponent<LevelButton>() is LevelButton level ? "L" + level.GetLevelId().levelNo : button.name;

    /// <summary>
    /// Taps the first visible button whose printed name matches. A missing button is reported, and
    /// a non-interactable button is silently ignored.
    /// </summary>
    public void Tap(string name)
    {
        // Several menus own buttons with the same name, such as Back, Restart and Undo. Skipping
        // invisible buttons, and the inactive ones GetComponentsInChildren leaves out by default,
        // picks the one on screen. If two visible buttons share a name, the first in hierarchy
        // order wins.
        var button = scene.root.GetComponentsInChildren<Button>().FirstOrDefault(b => Visible(b) && Name(b).Equals(name, StringComparison.OrdinalIgnoreCase));
        if (button == null) Console.WriteLine("no such button");
        else if (button.interactable) button.onClick.Invoke();
    }

    // A swipe reaches the input plane only when no menu but the game menu, and no hint-tutorial veil, covers the board.
    public void Swipe(int x, int z, Direction direction)
    {
        // Shown lists every menu on screen, so the check fails as soon as any of them is not the
        // game menu.
        if (Shown().Any(m => m is not GameMenu) || scene.menus.Get<GameMenu>().hintTutorial.InForeground())
        {
            Console.WriteLine("a menu covers the board");
            return;
        }
        // Board coordinates become world positions on the y = 0 plane, and the drag ends one cell
        // further along the direction.
        var from = new Vector3(x, 0, z);
        var to = from + new Vector3(direction.x, 0, direction.z);
        // The event looks like a touch whose ray hit the input plane at the given world position.
        PointerEventData At(Vector3 position) => new PointerEventData
        {
            pointerCurrentRaycast = new RaycastResult { gameObject = scene.inputPlane.gameObject, worldPosition = position }
        };
        // Down, drag and up are each followed by an engine frame, so each stage is handled on its
        // own frame.
        scene.inputPlane.OnPointerDown(At(from));
        EngineLoop.Step(FRAME);
        scene.inputPlane.OnDrag(At(to));
        EngineLoop.Step(FRAME);
        scene.inputPlane.OnPointerUp(At(to));
    }

    // The level editor's tools: open a level file from disk (standardized), or clear the board.
    public void Edit(string path)
    {
        // The word "clear" is taken as the command, so a level file with that exact name can only
        // be opened through another path.
        if (path == "clear")
        {
            Game.Debugging.Edit.LevelStarter().ClearFromEditor();
            return;
        }
        // A read failure throws out of here. Program catches IOException and prints its message.
        var level = LevelReader.ReadFromFileSystem(path);
        // The level is rebuilt through Standardized from its four parts before it is opened, so
        // the board shows the standardized form.
        level = LevelBlueprint.Standardized(level.platforms, level.walls, level.characters, level.metadata);
        Game.Debugging.Edit.LevelStarter().OpenLevel(level, Game.Debugging.Edit.Theme());
    }

    // Keys held together for one frame.
    public void Press(KeyCode[] keys)
    {
        // All keys go down before the single frame and come up after it, so a combination
        // registers as held together.
        foreach (var key in keys) EngineLoop.PressKey(key);
        EngineLoop.Step(FRAME);
        foreach (var key in keys) EngineLoop.ReleaseKey(key);
    }

    // Scaled to zero is hidden.
    bool Visible(Component c) => c.transform.lossyScale.x != 0;

    // The menus on the screen.
    public IEnumerable<Menu> Shown() => scene.menus.all.Where(m => m.gameObject.activeInHierarchy && Visible(m));

    /// <summary>
    /// Slots keyed by board coordinates. Two slots with the same (x, z) make ToDictionary throw an
    /// ArgumentException.
    /// </summary>
    public Dictionary<(int, int), Slot> Slots() => scene.slotsParent.GetComponentsInChildren<Slot>().ToDictionary(s => (s.x, s.z));

    // A board cell: character letter, o goal, . platform, blank.
    public char Cell(Slot slot) => slot.HasCharacter() ? LETTERS[(int) slot.GetCharacter().type] : slot.HasGoal() ? 'o' : slot.HasPlatform() ? '.' : ' ';

    // The visible pointers and the moves they sweep along, as "hint pointer: 1,2 east".
    public IEnumerable<string> Pointers() => scene.slotsParent.transform.parent.GetComponentsInChildren<Pointer>().Where(Visible).Select(p =>
    {
        // The pointer's start and end positions are private fields, read by reflection.
        Vector3 from = Field(p, "fromPosition"), to = Field(p, "toPosition");
        // The direction comes from the whole-cell difference between end and start. A pointer from
        // 1,2 to 1,3 gives Direction.Of(0, 1), and its name is printed after the start cell.
        return p.name.ToLower() + ": " + from.x + "," + from.z + " " + Direction.Of((int) (to.x - from.x), (int) (to.z - from.z)).name;
    });

    /// <summary>
    /// Only instance non-public fields match, so the names passed in must match Pointer's own field
    /// names.
    /// </summary>
    static Vector3 Field(Pointer pointer, string name) =>
        (Vector3) typeof(Pointer).GetField(name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(pointer);

    // [Name: label] for an interactable button, (Name: label) for one that is not.
    string Describe(Button button)
    {
        // The name is the same one Tap matches against.
        var name = Name(button);
        // Every visible non-empty text inside the button is joined, so a paid button shows both
        // its label and its cost, for example "Hint 20".
        var label = string.Join(" ", button.GetComponentsInChildren<Text>().Where(t => Visible(t) && t.text != "").Select(t => t.text));
        if (button.GetComponent<LevelButton>() is LevelButton level)
        {
            // includeInactive is true so the customizer is found even while the main menu's
            // objects are inactive.
            var current = scene.root.GetComponentInChildren<GameLevelButtonCustomizer>(true).currentEdgeColor;
            // A level button's label is replaced by its lowercased state. " current" is added when
            // its edge decoration is on and has the customizer's current-edge colour.
            label = level.GetState().ToString().ToLower() + (level.decoration.enabled && level.decoration.color.Equals(current) ? " current" : "");
        }
        else if (label == name) label = "";
        // Toggles show on or off by comparing the button's graphic colour with the indicator's
        // enabled colour.
        if (button.GetComponent<ColorEnabledIndicator>() is ColorEnabledIndicator indicator)
            label += button.GetComponent<Graphic>().color.Equals(indicator.enabledColor) ? " on" : " off";
        // The language button whose normal colour equals its selected colour is marked with " *".
        if (button.GetComponent<LanguageButton>() is LanguageButton language && button.colors.normalColor.Equals(language.selectedColor))
            label += " *";
        // Trim covers labels that begin with the space of " on", " off" or " *". An empty label
        // with " on" becomes "Name: on".
        var text = label == "" ? name : name + ": " + label.Trim();
        // Square brackets mean interactable; parentheses mean not.
        return button.interactable ? "[" + text + "]" : "(" + text + ")";
    }

    public void Print()
    {
        // Menus print in the order of menus.all, which is the order GameScene created them.
        foreach (var menu in Shown())
        {
            // Texts inside buttons are left out here because Describe prints them. The MovesLeft
            // text is left out because the counter line prints it.
            var texts = menu.GetComponentsInChildren<Text>()
                .Where(t => Visible(t) && t.text != "" && t.GetComponentInParent<Button>() == null && t.GetComponent<MovesLeft>() == null);
            var buttons = menu.GetComponentsInChildren<Button>().Where(Visible);
            Console.WriteLine("== " + menu.name + " ==  " + string.Join("  ", texts.Select(t => "\"" + t.text + "\"")));
            Console.WriteLine("   " + string.Join(" ", buttons.Select(Describe)));
        }
        // The coin count is read from the displayed text, while moves left comes from the
        // MovesLeft component.
        Console.WriteLine("   coins " + scene.coinInventory.amountText.text + "   moves left " + scene.movesLeft.GetMovesLeft());
        PrintBoard();
    }

    // Top row = highest z; walls between cells as | and -.
    void PrintBoard()
    {
        var slots = Slots();
        var platforms = slots.Values.Where(s => s.HasPlatform()).ToList();
        // With no platform there is no board, and nothing is printed, not even pointers.
        if (platforms.Count == 0) return;
        // The extent is taken from platforms only, and coordinates start at 1. The dictionary must
        // hold every cell from (1, 1) to (maxX, maxZ), or the lookups below throw
        // KeyNotFoundException.
        int maxX = platforms.Max(s => s.x), maxZ = platforms.Max(s => s.z);
        // Each cell takes two characters, " -" or two spaces, matching a row's letter plus its
        // east-wall column. Three leading spaces match the row label and west-wall column.
        string Walls(int z, Direction side) => "   " + string.Concat(Enumerable.Range(1, maxX).Select(x => slots[(x, z)].HasWallInDirection(side) ? " -" : "  "));
        void Line(string text)
        {
            // Wall lines with no wall are skipped; trailing spaces are cut.
            if (text.Trim() != "") Console.WriteLine(text.TrimEnd());
        }
        // Rows are printed from the highest z down, so north is at the top.
        for (int z = maxZ; z >= 1; z--)
        {
            Line(Walls(z, Direction.NORTH));
            // The row starts with z right-aligned in two characters, then " |" if the first cell
            // has a west wall. Row 3 with a west wall starts " 3 |".
            var row = z.ToString().PadLeft(2) + (slots[(1, z)].HasWallInDirection(Direction.WEST) ? " |" : "  ");
            for (int x = 1; x <= maxX; x++)
            {
                // Each cell is its letter followed by "|" for an east wall, otherwise a space, so
                // walls appear between cells.
                row += Cell(slots[(x, z)]) + (slots[(x, z)].HasWallInDirection(Direction.EAST) ? "|" : " ");
            }
            Console.WriteLine(row.TrimEnd());
        }
        // Only row 1's south walls are drawn here. Walls between rows come from each row's north
        // side.
        Line(Walls(1, Direction.SOUTH));
        // Column numbers, indented four characters so each sits under its cell.
        Console.WriteLine("    " + string.Join(" ", Enumerable.Range(1, maxX)));
        foreach (var pointer in Pointers()) Console.WriteLine("   " + pointer);
    }
}
