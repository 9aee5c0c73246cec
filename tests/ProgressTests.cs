/*
 * Checks unlocking a level for coins and what a player keeps between runs: the level reached with
 * Next, and purchases when the store is made to pay, which Restore gives back. It also checks the
 * debug keys for language, screenshots and time scale. A test starts a second run on the first
 * run's folder with TestGame.Start(TestGame.Folder) and reads the progress saved by the first.
 */
using System.IO;
using Lanravex.Levels.Core;
using Lanravex.Utilities.Debugging;
using Stubs.Store;
using UnityEngine;
using Xunit;

/// <summary>
/// Unlocking, progress between runs, the store made to pay, and the debug keys.
/// </summary>
public class ProgressTests
{
    [Fact]
    public void TheLevelAfterTheLastUnlockedOneIsUnlockedForCoins()
    {
        var host = TestGame.Start();
        host.Taps("Play", "Menu", "L3");
        // Tapping a locked level does nothing and the main menu stays.
        Assert.Equal("Main", host.Menu());
        host.Taps("L2");
        // Level 2 is the unlockable one, and without coins tapping it opens the shop.
        Assert.Equal("Shop", host.Menu());
        host.scene.progress.AddCoins(30);
        host.Taps("Back", "L2");
        // Unlocking costs the 30 coins added, and the level is unlocked but not started.
        Assert.Equal(0, host.Coins());
        Assert.Contains("[L1: completed current] [L2: unlocked] [L3: unlockable] [L4: locked]", host.Screen());
        // A skip made from the main menu is reported with menu=main.
        Assert.Contains("[analytics] level_skip {level_index=1001, menu=main}", TestGame.Printed.ToString());
        host.Taps("L2");
        // Once unlocked, tapping the level starts it.
        Assert.Equal(2, host.Level());
    }

    [Fact]
    public void TheNextRunStartsOnTheLevelReachedWithNext()
    {
        var host = TestGame.Start();
        host.Taps("Play");
        host.Play("1,1,north 1,2,north");
        host.Taps("Next");
        // A second run in the same folder resumes on level 2, the level Next reached.
        host = TestGame.Start(TestGame.Folder);
        Assert.Equal(new LevelId(1, 2), host.scene.progress.GetCurrentLevel());
        Assert.Equal(2, host.Level());
    }

    [Fact]
    public void PaidStoreGrantsCoinsAndAdRemovalAndRestoresThem()
    {
        var host = TestGame.AtLevel(3);
        try
        {
            AppStore.PayInTests = true;
            host.Taps("Menu", "Shop", "Coins1", "NoAds");
        }
        finally
        {
            AppStore.PayInTests = false;
        }
        Assert.Equal(100, host.Coins());
        Assert.Contains("\"Ads removed\"", host.Screen());
        Assert.DoesNotContain("NoAds", host.Screen());
        host.Taps("Back", "Resume", "Hint");
        // With ads removed, video hints are free but still count three charges.
        Assert.Contains("[VideoHint: Hint Free 3]", host.Screen());
        host.Step(180);
        host.Taps("VideoHint");
        host.Play("1,2,east");
        host.Taps("Restart");
        // No ad of any kind is printed, even after three minutes and a restart.
        Assert.DoesNotContain("[ad]", TestGame.Printed.ToString());
        Assert.Equal(2, host.scene.progress.videoHints.Remaining());
        // A new player in a fresh folder gets ad removal back through Restore, with the store no
        // longer paying.
        host = TestGame.Start();
        host.Taps("Play", "Menu", "Settings", "Restore");
        Assert.True(host.scene.progress.HaveAdsBeenRemoved());
    }

    [Theory]
    [InlineData(new[] { KeyCode.Tab }, "Välkommen!")]
    [InlineData(new[] { KeyCode.LeftShift, KeyCode.Tab }, "환영합니다!")]
    [InlineData(new[] { KeyCode.Alpha3 }, "Willkommen!")]
    public void LanguageKeysSwitchTheTexts(KeyCode[] keys, string welcome)
    {
        var host = TestGame.Start();
        // The keys are pressed together in one frame.
        host.Key(keys);
        Assert.Contains("\"" + welcome + "\"", host.Screen());
    }

    [Fact]
    public void ScreenshotKeyAndTimeScale()
    {
        var host = TestGame.Start();
        host.Key(KeyCode.Return);
        host.Key(KeyCode.Return);
        Assert.True(File.Exists(Path.Combine(TestGame.Folder, "screenshot1.png")));
        host.scene.root.GetComponentInChildren<TimeScale>().timeScale = 0;
        host.Taps("Play");
        host.Play("1,1,north");
        // With time scale zero the swiped character has not left 1,1.
        Assert.True(host.Slot(1, 1).HasCharacter());
        host.scene.root.GetComponentInChildren<TimeScale>().timeScale = 1;
        host.Step(1);
        // Back at scale one, a second is enough to finish the move to 1,2.
        Assert.True(host.Slot(1, 2).HasCharacter());
    }
}
