/*
 * Checks when hint pointers and the hint button appear across level 1, 2 and 3. It covers the
 * tutorial pointer that only lets level 1's pointed move through, the coin hint that costs coins
 * or opens the shop, and the video hint whose charges regenerate on a timer. It also covers
 * pointers that follow moves and undo, the arrow that comes after repeated restarts, and the level
 * 2 hint tutorial. Each test starts its own host through TestGame. It reads the outcome from
 * Pointers, Screen, Menu, the scene's progress object, and the analytics and ad lines collected in
 * Printed.
 */
using Xunit;
using Lanravex.Items;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Hints: the coin and video hints, their pointers, moves off the solution, the attention arrow and the tutorial.
/// </summary>
public class HintTests
{
    [Fact]
    public void TutorialPointersLeadTheFirstMoves()
    {
        var host = TestGame.Start();
        host.Taps("Play");
        host.Play("1,1,south"); // not the pointer's move: refused
        Assert.Equal("Game", host.Menu());
        // Level 1's solution has two moves, so still having 2 left shows the refused swipe cost
        // nothing.
        Assert.Equal(2, host.MovesLeft());
        host.Play("1,1,north");
        Assert.Equal(new[] { "tutorial pointer: 1,2 north" }, host.Pointers());
    }

    [Fact]
    public void CoinHintSpendsCoinsOrOpensTheShop()
    {
        var host = TestGame.AtLevel(3);
        // With no coins, the coin hint sends the player to the shop and shows no pointer.
        host.Taps("Hint", "CoinHint");
        Assert.Equal("Shop", host.Menu());
        Assert.Empty(host.Pointers());
        host.scene.progress.AddCoins(25);
        host.Taps("Back", "CoinHint");
        // The player had 25 coins and 5 are left, so a coin hint costs 20.
        Assert.Equal(5, host.Coins());
        Assert.Equal(new[] { "hint pointer: 1,2 east" }, host.Pointers());
        // Level 3 is reported as level_index 1003.
        Assert.Contains("[analytics] coin_hint {level_index=1003}", TestGame.Printed.ToString());
    }

    [Fact]
    public void UndoBringsTheHintPointerBack()
    {
        var host = TestGame.AtLevel(3);
        host.Taps("Hint", "VideoHint");
        host.Play("1,2,east");
        // Once the pointed move is played, the pointer moves on to the solution's next move.
        Assert.Equal(new[] { "hint pointer: 2,2 north" }, host.Pointers());
        host.Taps("Undo");
        Assert.Equal(new[] { "hint pointer: 1,2 east" }, host.Pointers());
    }

    [Fact]
    public void AMoveOffTheSolutionStopsHintsUntilItIsUndone()
    {
        var host = TestGame.AtLevel(3);
        Assert.Contains("[Hint]", host.Screen());
        host.Play("3,2,north 1,2,east"); // off the solution, then the solution's first move
        Assert.DoesNotContain("[Hint]", host.Screen());
        host.Taps("Undo");
        // This Undo takes back only the later move. The off-solution move still stands, so Hint
        // stays hidden.
        Assert.DoesNotContain("[Hint]", host.Screen());
        host.Taps("Undo");
        Assert.Contains("[Hint]", host.Screen());
        host.Taps("Hint", "VideoHint");
        // Back on the solution, the video hint points at the solution's first move again.
        Assert.Equal(new[] { "hint pointer: 1,2 east" }, host.Pointers());
    }

    [Fact]
    public void VideoHintChargesRegenerateWithTimerAndCounter()
    {
        var host = TestGame.AtLevel(3);
        // A fresh player has three video hint charges, so three consumes use them all.
        for (var i = 0; i < 3; i++) host.scene.progress.Consume(host.scene.progress.videoHints);
        host.Taps("Hint");
        // The button shows 0 charges and the countdown to the next one.
        Assert.Contains("[VideoHint: Hint Video 0 9:59]", host.Screen());
        TestGame.Printed.GetStringBuilder().Clear();
        host.Taps("VideoHint");
        Assert.Empty(host.Pointers());
        // With no charge left, the tap plays no rewarded video.
        Assert.DoesNotContain("[ad]", TestGame.Printed.ToString());
        Assert.Equal(Color.red, host.scene.root.GetComponentInChildren<RegenerationTimer>().GetComponent<Text>().color);
        // After ten minutes one charge is back. The timer restarts, so only the "9:5" prefix is
        // matched and the exact seconds don't matter.
        host.Step(600);
        Assert.Contains("[VideoHint: Hint Video 1 9:5", host.Screen());
        host.Taps("VideoHint");
        Assert.Equal(new[] { "hint pointer: 1,2 east" }, host.Pointers());
    }

    [Fact]
    public void AttentionArrowComesAfterRepeatedRestarts()
    {
        var host = TestGame.AtLevel(3);
        host.Play("1,2,east");
        host.Taps("Restart");
        Assert.DoesNotContain("\"↓\"", host.Screen());
        host.Play("1,2,east");
        host.Taps("Restart");
        // One restart shows no arrow; the second one does.
        Assert.Contains("\"↓\"", host.Screen());
        host.Taps("Hint");
        // Opening the hint menu takes the arrow away.
        Assert.DoesNotContain("\"↓\"", host.Screen());
    }

    [Fact]
    public void HintTutorialGoesPageByPageToItsMenu()
    {
        var host = TestGame.AtLevel(2);
        Assert.Contains("\"↓\"  \"Stuck? Tap Hint!\"", host.Screen());
        host.Key(KeyCode.Escape); // the veil holds the back key
        // Escape leaves the game menu in place while the tutorial is showing.
        Assert.Equal("Game", host.Menu());
        host.Taps("Hint");
        Assert.Equal(new[] { "hint pointer: 1,1 north" }, host.Pointers());
        host.Play("1,1,north 3,1,north");
        Assert.Contains("\"↓\"  \"One more hint!\"", host.Screen());
        Assert.Contains("(Undo) [Hint]", host.Screen()); // tutorial moves cannot be undone
        host.Play("Hint 1,2,north 3,3,north");
        // The tutorial's last move ends it with its own menu instead of LevelCompleted.
        Assert.Equal("HintTutorialCompleted", host.Menu());
        host.Taps("OK");
        Assert.Equal("Game", host.Menu());
        Assert.DoesNotContain("\"↓\"", host.Screen());
    }
}
