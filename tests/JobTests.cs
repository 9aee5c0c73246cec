/*
 * Plays each job of the game end to end through TestGame hosts. The jobs are the intro and welcome
 * menu, swipes by character kind, level completion, undo, restarts leading to a paid skip, video
 * hints, bought moves, the level selector, rating and social rewards, an unpaid store, settings
 * and language, saved progress, analytics, the back key and the level editor. A test starts either
 * a fresh player with Start or a level with AtLevel. It drives that player with Taps, Play, Swipe,
 * Step and Return, then checks slots, menu, coins, moves and the lines in Printed.
 * AppStore.PayInTests is reset in finally so a failed assertion cannot leave the store paying for
 * later tests, which run one at a time.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Game.Characters;
using Game.Levels;
using Lanravex.Data.Spatial;
using Lanravex.Levels.Core;
using Stubs.Store;
using UnityEngine;
using Xunit;

/// <summary>
/// One test per job the game offers, each started where the player (or the editor) starts it.
/// </summary>
public class JobTests
{
    [Fact]
    public void StartBuildsLevelOneBehindTheWelcomeMenu()
    {
        // Only a tenth of a second is run, so the intro is still growing the slots.
        var host = TestGame.Start(seconds: .1f);
        Assert.Equal(0, host.Slot(1, 3).transform.localScale.x); // the intro grows the far slots last
        host.Step(1);
        // One more second finishes the intro and level 1 of world 1 is current.
        Assert.Equal(new LevelId(1, 1), host.scene.progress.GetCurrentLevel());
        Assert.Equal("Welcome", host.Menu());
        Assert.Equal(CharacterType.SNAIL, host.Slot(1, 1).GetCharacter().type);
        Assert.True(host.Slot(1, 3).HasGoal());
        Assert.False(host.Slot(2, 1).HasPlatform());
        Assert.Equal(Vector3.one, host.Slot(1, 3).transform.localScale);
        // The camera rig's parent sits at (1, 0, 2) for level one's board. Clearing the board in
        // the editor test brings it back to zero.
        Assert.Equal(new Vector3(1, 0, 2), Camera.main.transform.parent.position);
        Assert.Equal("Meadow", Camera.main.GetComponentInChildren<MeshRenderer>().material.name);
        // No pointer shows until Play leaves the welcome menu.
        Assert.Empty(host.Pointers());
        host.Taps("Play");
        Assert.Equal("Game", host.Menu());
        Assert.Equal(new[] { "tutorial pointer: 1,1 north" }, host.Pointers());
    }

    [Fact]
    public void SwipeMovesByKindAndOnlyRealMovesCost()
    {
        var host = TestGame.AtLevel(3);
        host.Play("2,2,west"); // the grasshopper blocks the snail: it only turns
        Assert.Equal(Direction.WEST, host.Slot(2, 2).GetCharacter().GetDirection());
        // Level 3's solution has four moves, so 4 left means the turn was free.
        Assert.Equal(4, host.MovesLeft());
        // The goal platform at 4,2 has up.y below zero while its goal stands, and above zero once
        // the goal is taken.
        Assert.True(host.Slot(4, 2).GetThePlatform().up.y < 0);
        host.Play("1,2,east"); // the grasshopper bounces over both snails onto the goal
        Assert.False(host.Slot(1, 2).HasCharacter());
        Assert.False(host.Slot(4, 2).HasGoal());
        Assert.True(host.Slot(4, 2).GetThePlatform().up.y > 0);
        Assert.Equal(3, host.MovesLeft());
    }

    [Fact]
    public void LastGoalCompletesTheLevelAndNextGoesOn()
    {
        var host = TestGame.Start();
        host.Taps("Play");
        host.Play("1,1,north");
        // The winning swipe is stepped by hand at 30 frames a second for five seconds. This
        // records the coin counter's anchored y each frame.
        host.Swipe(1, 2, Direction.NORTH);
        var ys = new List<float>();
        for (var i = 0; i < 150; i++)
        {
            host.Step(1 / 30f);
            ys.Add(((RectTransform) host.scene.coinInventory.transform).anchoredPosition.y);
        }
        // The counter slides in, counts, and slides out from where it counted.
        Assert.Contains(ys.SkipWhile(y => y < 881).SkipWhile(y => y > 881), y => y > 881 && y < 1099);
        Assert.Equal(1100, ys.Last(), 1);
        Assert.Equal("LevelCompleted", host.Menu());
        // A first completion pays 10 coins.
        Assert.Equal(10, host.Coins());
        Assert.Contains("\"Well done!\"  \"Coins earned\"  \"+10\"", host.Screen());
        host.Taps("Next");
        Assert.Equal("Game", host.Menu());
        Assert.Equal(2, host.Level());
        // Next builds level 2, whose ladybug stands at 3,1.
        Assert.Equal(CharacterType.LADYBUG, host.Slot(3, 1).GetCharacter().type);
    }

    [Fact]
    public void UndoRestoresCharacterFacingGoalAndMoves()
    {
        var host = TestGame.AtLevel(3);
        host.Play("2,2,west 2,2,north"); // turns west, then walks onto the goal at 2,3
        Assert.False(host.Slot(2, 3).HasGoal());
        // Three minutes pass before Undo, and that Undo prints an interstitial ad. The restart
        // test waits the same before its first restart, which also prints one.
        host.Step(180);
        host.Taps("Undo");
        Assert.Contains("[ad] interstitial", TestGame.Printed.ToString());
        var snail = host.Slot(2, 2).GetCharacter();
        Assert.Equal(Direction.WEST, snail.GetDirection());
        Assert.Equal(Vector3.one, snail.transform.localScale);
        Assert.True(host.Slot(2, 3).HasGoal());
        // The restored goal's platform again has up.y below zero.
        Assert.True(host.Slot(2, 3).GetThePlatform().up.y < 0);
        // Undo gives the move back, returning to level 3's full four.
        Assert.Equal(4, host.MovesLeft());
        Assert.Contains("(Restart) (Undo)", host.Screen());
    }

    [Fact]
    public void RestartsStartAgainThenOfferTheSkip()
    {
        var host = TestGame.AtLevel(3);
        host.Step(180);
        host.Play("1,2,west"); // the grasshopper falls off
        Assert.Equal("Death", host.Menu());
        host.Taps("Restart");
        Assert.Contains("[ad] interstitial", TestGame.Printed.ToString());
        Assert.Equal("Game", host.Menu());
        // Restart after death rebuilds the board with the grasshopper back at 1,2 and all four
        // moves.
        Assert.Equal(CharacterType.GRASSHOPPER, host.Slot(1, 2).GetCharacter().type);
        Assert.Equal(4, host.MovesLeft());
        host.Play("1,2,east");
        host.Taps("Restart");
        Assert.True(host.Slot(4, 2).HasGoal());
        host.Play("1,2,east");
        host.Taps("Restart");
        // The third restart of the level opens SkipLevel instead of restarting.
        Assert.Equal("SkipLevel", host.Menu());
        host.scene.progress.AddCoins(30);
        host.Taps("Skip");
        Assert.Equal("Game", host.Menu());
        Assert.Equal(4, host.Level());
        // Skipping costs exactly the 30 coins added, and level 4 starts and is unlocked.
        Assert.Equal(0, host.Coins());
        Assert.True(host.scene.progress.IsLevelUnlocked(new LevelId(1, 4)));
        Assert.Contains("[analytics] level_skip {level_index=1003, menu=skip}", TestGame.Printed.ToString());
    }

    [Fact]
    public void VideoHintShowsTheNextTwoMoves()
    {
        var host = TestGame.AtLevel(3);
        Assert.Empty(host.Pointers());
        host.Taps("Hint", "VideoHint");
        // The video hint plays a rewarded video before showing pointers.
        Assert.Contains("[ad] rewardedVideo shown", TestGame.Printed.ToString());
        Assert.Contains("[analytics] video_hint {level_index=1003}", TestGame.Printed.ToString());
        // One of the three charges is used.
        Assert.Equal(2, host.scene.progress.videoHints.Remaining());
        Assert.Equal(new[] { "hint pointer: 1,2 east" }, host.Pointers());
        host.Play("1,2,east");
        Assert.Equal(new[] { "hint pointer: 2,2 north" }, host.Pointers());
        // While pointers are shown, the Hint button is hidden.
        Assert.DoesNotContain("[Hint", host.Screen());
        host.Play("2,2,north");
        // The video hint covers two moves, so after the second no pointer remains.
        Assert.Empty(host.Pointers());
        Assert.Contains("[Hint", host.Screen());
        host.Play("3,2,east"); // on the solution without a hint: still offered
        Assert.Contains("[Hint", host.Screen());
    }

    [Fact]
    public void ExtraMoveBoughtWhenOutOfMoves()
    {
        var host = TestGame.AtLevel(3);
        // The 10 coins added pay for one extra move.
        host.scene.progress.AddCoins(10);
        // These four swipes use all four of level 3's moves without finishing it.
        host.Play("2,2,north 3,2,north 3,3,south 3,2,south");
        Assert.Equal("OutOfMoves", host.Menu());
        host.Taps("ExtraMove");
        Assert.Equal("Game", host.Menu());
        // The bought move gives exactly one move and takes all 10 coins.
        Assert.Equal(1, host.MovesLeft());
        Assert.Equal(0, host.Coins());
        Assert.Contains("[analytics] coin_move {level_index=1003}", TestGame.Printed.ToString());
        host.Play("1,2,east");
        Assert.Equal(CharacterType.GRASSHOPPER, host.Slot(2, 2).GetCharacter().type);
    }

    [Fact]
    public void LevelSelectorShowsStatesAndStartsOrResumes()
    {
        var host = TestGame.Start();
        host.Taps("Play");
        host.Play("1,1,north 1,2,north");
        host.Taps("Next", "Menu");
        // After level 1 is completed and level 2 reached, level 3 is unlockable for coins and
        // level 4 stays locked.
        Assert.Contains("[L1: completed] [L2: unlocked current] [L3: unlockable] [L4: locked]", host.Screen());
        host.Taps("Resume");
        Assert.Equal("Game", host.Menu());
        Assert.Equal(2, host.Level());
        // Tapping a completed level starts it.
        host.Taps("Menu", "L1");
        Assert.Equal(1, host.Level());
        host.Play("1,1,north");
        host.Taps("Menu", "L1"); // the current level resumes
        Assert.Equal("Game", host.Menu());
        // One of level 1's two moves is still played, so the level resumed rather than restarted.
        Assert.Equal(1, host.MovesLeft());
    }

    [Fact]
    public void RatingOpensTheStorePageAndPaysOnceOnReturn()
    {
        var host = TestGame.Start();
        host.Taps("Play", "Menu", "Rate");
        Assert.Contains("[url] https://play.google.com/store/apps/details?id=", TestGame.Printed.ToString());
        Assert.Equal(0, host.Coins());
        // Coming back to the app after the store page pays 50 coins.
        host.Return();
        Assert.Equal(50, host.Coins());
        host.Taps("Rate");
        host.Return();
        // A second rating pays nothing more.
        Assert.Equal(50, host.Coins());
    }

    [Fact]
    public void SocialPagePaysOnceAndTheFacebookBadgeGoes()
    {
        var host = TestGame.Start();
        host.Taps("Play", "Menu", "Social");
        // The Facebook button carries a +50 badge until its page is visited.
        Assert.Contains("[Facebook: Facebook +50]", host.Screen());
        host.Taps("Social");
        host.Tap("Social");
        // A tenth of a second in, the social buttons are still coming in when Shop is tapped.
        host.Step(.1f);
        host.Tap("Shop"); // while the buttons come in; back, they are hidden at once and show again
        host.Taps("Back", "Social");
        Assert.Contains("[Facebook: Facebook +50]", host.Screen());
        host.Taps("Facebook");
        Assert.Contains("[url] https://www.facebook.com/", TestGame.Printed.ToString());
        host.Return();
        Assert.Equal(50, host.Coins());
        // After the visit the badge is gone from the Facebook button.
        Assert.Contains("[Facebook] [Twitter]", host.Screen());
        host.Taps("Twitter");
        Assert.Contains("[url] https://twitter.com/", TestGame.Printed.ToString());
        host.Return();
        // Returning from Twitter pays nothing.
        Assert.Equal(50, host.Coins());
    }

    [Fact]
    public void UnpaidStoreGrantsNothing()
    {
        var host = TestGame.Start();
        host.Taps("Play", "Menu", "Shop", "Coins1", "NoAds");
        // Without PayInTests the store reports each purchase unpaid and grants neither coins nor
        // ad removal.
        Assert.Contains("[store] purchase coins_100: unpaid", TestGame.Printed.ToString());
        Assert.Contains("[store] purchase no_ads: unpaid", TestGame.Printed.ToString());
        Assert.Equal(0, host.Coins());
        Assert.False(host.scene.progress.HaveAdsBeenRemoved());
        Assert.Contains("[NoAds: Remove ads]", host.Screen());
        Assert.DoesNotContain("Ads removed", host.Screen());
    }

    [Fact]
    public void SettingsAreKeptAndTextsFollowTheLanguage()
    {
        var host = TestGame.Start();
        host.Taps("Play", "Menu", "Settings", "Sound", "Music", "Language", "sv");
        // Switching to Swedish changes the texts at once, the menu title included.
        Assert.Contains("== Language ==  \"Språk\"", host.Screen());
        host.Taps("Back", "Website", "Privacy");
        Assert.Contains("[Sound: Ljud off] [Music: Musik off]", host.Screen());
        // Windows line endings are removed so the "\n" after the bare site address matches on any
        // platform.
        Assert.Contains("[url] https://www.example.com\n", TestGame.Printed.ToString().Replace("\r", ""));
        Assert.Contains("[url] https://www.example.com/privacy", TestGame.Printed.ToString());
        // A new run in the same folder reads back the settings and language saved by the first.
        host = TestGame.Start(TestGame.Folder);
        Assert.Contains("\"Välkommen!\"", host.Screen());
        host.Taps("Play");
        host.Play("1,1,north");
        Assert.Equal(1, host.MovesLeft());
        // Sound stayed off across runs, so the move prints no sound line.
        Assert.DoesNotContain("[sound]", TestGame.Printed.ToString());
    }

    [Fact]
    public void ProgressIsKeptBetweenRuns()
    {
        var host = TestGame.Start();
        host.Taps("Play");
        host.Play("1,1,north 1,2,north");
        host.Taps("Next", "Menu", "Rate");
        host.Return();
        host.Taps("Social", "Facebook");
        host.Return();
        // The first L3 tap unlocks level 3 for 30 coins and the second starts it. With 10 for
        // level 1, 50 for rating and 50 for Facebook, this leaves the 80 coins checked after the
        // restart.
        host.Taps("L3", "L3", "Hint", "VideoHint");
        try
        {
            AppStore.PayInTests = true;
            host.Taps("Menu", "Shop", "NoAds");
        }
        finally
        {
            AppStore.PayInTests = false;
        }
        // The same folder again: a second run of this player.
        host = TestGame.Start(TestGame.Folder);
        var progress = host.scene.progress;
        Assert.Equal(new LevelId(1, 3), progress.GetCurrentLevel());
        Assert.True(progress.IsLevelCompleted(new LevelId(1, 1)) && progress.IsLevelCompleted(new LevelId(1, 2)));
        Assert.Equal(80, host.Coins());
        Assert.True(progress.HaveAdsBeenRemoved());
        Assert.True(progress.HasRatedGame());
        Assert.True(progress.HasVisitedFacebookPage());
        Assert.Equal(2, progress.videoHints.Remaining());
        // The next run builds level 3's board with its grasshopper at 1,2.
        Assert.Equal(CharacterType.GRASSHOPPER, host.Slot(1, 2).GetCharacter().type);
    }

    [Fact]
    public void AnalyticsReportCompletionsAndBrokenLevels()
    {
        var host = TestGame.AtLevel(3);
        host.Play("2,2,north");
        host.Taps("Restart");
        host.Play("1,2,east 2,2,north 3,2,east 4,2,south");
        // The restart before the solved run is reported as restarts=1.
        Assert.Contains("[analytics] level_complete {level_index=1003, restarts=1", TestGame.Printed.ToString());
        Assert.DoesNotContain("level_broken", TestGame.Printed.ToString());
        // Next after this completion shows the rating prompt, declined here.
        host.Taps("Next", "NoThanks");
        Assert.Contains("[analytics] rate_no {level_index=1003}", TestGame.Printed.ToString());
        host.Open("So", "1,1,east 1,1,east"); // solved in one of its two moves
        host.Play("1,1,east");
        // The edited level's solution has two moves but was won in one, so one move is left over.
        // The report carries level_index 1004 because level 4 was current when it was opened.
        Assert.Contains("[analytics] level_broken {level_index=1004, moves_left=1}", TestGame.Printed.ToString());
    }

    [Fact]
    public void BackKeyGoesBackButNotDuringAMove()
    {
        var host = TestGame.Start();
        host.Taps("Play", "Menu", "Settings");
        host.Key(KeyCode.Escape);
        // From Settings, Escape goes back to the main menu, and a second Escape goes back to the
        // game.
        Assert.Equal("Main", host.Menu());
        host.Key(KeyCode.Escape);
        Assert.Equal("Game", host.Menu());
        // The swipe is not stepped, so the move is still playing when Escape is pressed.
        host.Swipe(1, 1, Direction.NORTH);
        host.Key(KeyCode.Escape);
        Assert.Equal("Game", host.Menu());
        // After two seconds the move has finished and Escape goes back to the welcome menu.
        host.Step(2);
        host.Key(KeyCode.Escape);
        Assert.Equal("Welcome", host.Menu());
    }

    [Fact]
    public void EditorOpensAStandardizedLevelFileAndClearsIt()
    {
        var host = TestGame.AtLevel(3);
        var path = Path.Combine(TestGame.Folder, "edited.json");
        // Platforms at x 3 and 4 on row z 0 come out at slots 1,1 and 2,1, so the editor moves the
        // level to start at 1,1. Character type 0 is read as the snail.
        File.WriteAllText(path, "{\"platforms\":[{\"x\":3,\"z\":0,\"goal\":false},{\"x\":4,\"z\":0,\"goal\":true}],\"walls\":[],"
            + "\"characters\":[{\"x\":3,\"z\":0,\"type\":0}],\"metadata\":{\"solutionString\":\"1,1,east\",\"pointerCount\":0}}");
        host.Edit(path);
        host.Step(.1f);
        Assert.Equal(CharacterType.SNAIL, host.Slot(1, 1).GetCharacter().type);
        Assert.True(host.Slot(2, 1).HasGoal());
        // Moves left is the one-move length of the file's solution.
        Assert.Equal(1, host.MovesLeft());
        host.Play("1,1,east");
        Assert.Equal("LevelCompleted", host.Menu());
        host.Edit("clear");
        host.Step(.1f);
        // Clearing removes every slot and returns the camera rig to the origin.
        Assert.Equal(0, host.scene.slotsParent.transform.childCount);
        Assert.Equal(Vector3.zero, Camera.main.transform.parent.position);
    }
}
