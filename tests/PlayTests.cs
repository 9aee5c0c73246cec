using UnityEngine;
using Xunit;

/// <summary>
/// The rules of moves, undo and level outcomes.
/// </summary>
public class PlayTests
{
    /// <summary>
    /// The character at 1,1 of a row opened in the editor is swiped east: the row after, moves used, menu.
    /// </summary>
    [Theory]
    [InlineData("P.o.", "..oP", 1, "Game")] // a walker walks its distance, over a goal;
    [InlineData("P.S.", ".PS.", 1, "Game")] // a character stops it,
    [InlineData("S|.", "S|.", 0, "Game")] // a wall at once: no move, no cost
    [InlineData("P. ", ".. ", 1, "Death")] // an edge: it falls
    [InlineData("G..", ".G.", 1, "Game")] // the grasshopper jumps one slot,
    [InlineData("GS ", ".S ", 1, "Death")] // falls after a bounce
    [InlineData("E .|..", ". .|E.", 1, "Game")] // flyers fly their distance over gaps and walls,
    [InlineData("BSS.", ".SSB", 1, "Game")] // bounce along the characters they land on,
    [InlineData("B.S ", "..S ", 1, "Death")] // fall after a bounce,
    [InlineData("B. ", ".. ", 1, "Death")] // onto no platform
    [InlineData("E.", "..", 1, "Death")] // or off the board
    public void CharactersMoveByTheirKind(string before, string after, int cost, string menu)
    {
        var host = TestGame.AtLevel(3);
        host.Open(before);
        host.Play("1,1,east");
        Assert.Equal(after, host.Row(before.Replace("|", "").Length));
        Assert.Equal(100 - cost, host.MovesLeft());
        Assert.Equal(menu, host.Menu());
    }

    [Theory]
    [InlineData("S ", "Death")]
    [InlineData("S..", "OutOfMoves")]
    public void UndoFromDeathAndOutOfMovesRestoresTheMove(string row, string menu)
    {
        var host = TestGame.AtLevel(3);
        host.Open(row, "1,1,east");
        host.Play("1,1,east");
        Assert.Equal(menu, host.Menu());
        host.Taps("Undo");
        Assert.Equal("Game", host.Menu());
        Assert.Equal(row, host.Row(row.Length));
        var snail = host.Slot(1, 1).GetCharacter().transform;
        Assert.Equal(new Vector3(1, 0, 1), snail.position);
        Assert.Equal(Vector3.one, snail.lossyScale);
        Assert.Equal(1, host.MovesLeft());
        host.Play("1,1,east");
        Assert.Equal(menu, host.Menu());
    }

    /// <summary>
    /// Each level's solution (with the hint tutorial's taps on level 2) completes it and is the one in its file.
    /// </summary>
    [Theory]
    [InlineData(1, "1,1,north 1,2,north")]
    [InlineData(2, "Hint 1,1,north 3,1,north Hint 1,2,north 3,3,north OK 1,3,north")]
    [InlineData(3, "1,2,east 2,2,north 3,2,east 4,2,south")]
    [InlineData(4, "1,1,east 4,1,north 1,3,east 3,3,east")]
    [InlineData(5, "1,1,east 4,1,north 4,4,west 2,4,west")]
    [InlineData(6, "5,2,west 3,2,south 1,3,east 2,2,north 2,4,east")]
    public void EverySolutionCompletesItsLevel(int level, string solution)
    {
        var host = TestGame.AtLevel(level);
        Assert.Equal(level, host.Level());
        host.Play(solution);
        Assert.Equal(level == 6 ? "AllLevelsCompleted" : "LevelCompleted", host.Menu());
        Assert.Equal(0, host.MovesLeft());
        Assert.Equal(solution.Replace("Hint ", "").Replace("OK ", ""), TestGame.Solution(level));
    }

    [Fact]
    public void OnlyAFirstCompletionEarnsCoinsAndThePrompt()
    {
        var host = TestGame.AtLevel(3);
        host.Play(TestGame.Solution(3));
        host.Taps("Next", "NoThanks", "Menu", "L3");
        host.Play(TestGame.Solution(3));
        Assert.Equal("LevelCompleted", host.Menu());
        Assert.Equal(10, host.Coins());
        Assert.DoesNotContain("Coins earned", host.Screen());
        host.Taps("Next");
        Assert.Equal("Game", host.Menu());
        Assert.Equal(4, host.Level());
    }

    [Fact]
    public void RatePromptRewardsTheRatingAndGoesOn()
    {
        var host = TestGame.AtLevel(3);
        host.Play(TestGame.Solution(3));
        host.Taps("Next", "Rate");
        Assert.Contains("[analytics] rate_yes {level_index=1003}", TestGame.Printed.ToString());
        Assert.Equal("Game", host.Menu());
        Assert.Equal(4, host.Level());
        host.Return();
        Assert.Equal(60, host.Coins());
    }

    [Fact]
    public void ARatedGameGetsNoRatePrompt()
    {
        var host = TestGame.AtLevel(3);
        host.Taps("Menu", "Rate");
        host.Return();
        host.Taps("Resume");
        host.Play(TestGame.Solution(3));
        host.Taps("Next");
        Assert.Equal("Game", host.Menu());
    }

    [Fact]
    public void SalePromptAfterLevelFiveBuysThroughTheStore()
    {
        var host = TestGame.AtLevel(5);
        host.Play(TestGame.Solution(5));
        host.Taps("Next");
        Assert.Contains("== Sale ==  \"5 levels done! Sale!\"", host.Screen());
        host.Taps("Buy");
        Assert.Contains("[store] purchase coins_600_sale: unpaid", TestGame.Printed.ToString());
        Assert.Equal("Sale", host.Menu());
        host.Taps("NoThanks");
        Assert.Equal(6, host.Level());
    }

    [Fact]
    public void AllLevelsCompletedLeadsToTheMenuOnTheLastLevel()
    {
        var host = TestGame.AtLevel(6);
        host.Play(TestGame.Solution(6));
        Assert.Contains("\"All levels done!\"  \"Coins earned\"  \"+10\"", host.Screen());
        host.Taps("Menu");
        Assert.Contains("[L6: completed current]", host.Screen());
    }
}
