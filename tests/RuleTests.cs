/*
 * Drives the game through text scripts passed to Host.Run and checks the printed output for the
 * scoring, menu, sound, unlocking and achievement rules. Each test builds a script of commands
 * such as pref, wait, click, collide and show, mostly starting from Host.Level and Host.Hits. It
 * then searches either the whole output or the part that Host.Block cuts out after a named
 * command. The tests that click through to level selection pass 0 as a second argument to Run.
 */
using System.Linq;
using Xunit;

/// <summary>The rules and branches that play rests on.</summary>
public class RuleTests
{
    // Tens needed to clear each of the first levels.
    static readonly int[] TensPerLevel = { 2, 3, 3, 3, 3, 4, 4, 4, 5, 5 };

    /// <summary>
    /// Builds one clear per level, starting at the 1-based level first, which is why first - 1
    /// entries are skipped. Each clear fires that level's count of tens, waits, then clicks
    /// NextButton; for example, ClearLevels(5, 1) skips four entries and fires three tens.
    /// </summary>
    static string ClearLevels(int first, int count)
    {
        return string.Concat(TensPerLevel.Skip(first - 1).Take(count)
            .Select(tens => Host.Hits(Enumerable.Repeat(10, tens).ToArray()) + "wait 1\nclick NextButton\nwait 0.1\n"));
    }

    [Theory]
    [InlineData(0, 3, "active", "active")]
    [InlineData(25, 2, "active", "inactive")]
    [InlineData(35, 1, "inactive", "inactive")]
    public void StarsFollowTheShareOfTimeLeft(int waitFirst, int stars, string second, string third)
    {
        // Waiting before the two tens uses up part of the timer: no wait earns three stars, 25
        // seconds earns two, and 35 earns one.
        string output = Host.Run(Host.Level + "wait " + waitFirst + "\n" + Host.Hits(10, 10) + "wait 1\nshow StarsParent\nprefs\n");
        string parent = Host.Block(output, "show StarsParent");
        Assert.Contains("child Star5: " + second, parent);
        Assert.Contains("child Star6: " + third, parent);
        // The stars are stored as the first entry of starsPerLevel, followed here by 0.
        Assert.Contains("starsPerLevel = " + stars + ",0,", Host.Block(output, "prefs"));
    }

    [Fact]
    public void PauseIsIgnoredOnceTheLevelIsDecided()
    {
        // The two tens have already won the level, so the later pause click opens no PauseMenu
        // while the clear menu still appears.
        string output = Host.Run(Host.Level + Host.Hits(10, 10) + "click PauseButton\nwait 1\nshow PauseMenu\nshow LevelClearMenu\n");
        Assert.Contains("error: no object PauseMenu", output);
        Assert.Contains("LevelClearMenu: active", output);
    }

    [Fact]
    public void ReplayingAnOlderLevelNeitherUnlocksNorProgresses()
    {
        // With three levels already unlocked, clearing the current level still plays the clear
        // sound but leaves UnlockedLevels at 3 and records no progress.
        string output = Host.Run("pref UnlockedLevels 3\n" + Host.Level + Host.Hits(10, 10) + "wait 1\nprefs\n");
        Assert.Contains("LevelClearSfx", output);
        Assert.Contains("UnlockedLevels = 3", Host.Block(output, "prefs"));
        Assert.DoesNotContain("GameProgress", output);
        Assert.DoesNotContain("analytics: progress", output);
    }

    [Fact]
    public void RateUsIsNotOfferedOnOddLevelsNorOnceAnswered()
    {
        // The rate-us menu is never shown while CurrentLevel is 1.
        Assert.Contains("error: no object RateUsMenu", Host.Run("pref CurrentLevel 1\nwait 0.1\nshow RateUsMenu\n"));

        // DisLikeButton stores the answer as RateUsStatus 10, and the menu then stays closed both
        // straight away and after scene 1 is reloaded.
        string output = Host.Run("wait 0.1\nclick DisLikeButton\nwait 0.1\nshow RateUsMenu\nprefs\nscene 1\nwait 0.1\nshow RateUsMenu\n");
        Assert.Contains("error: no object RateUsMenu", Host.Block(output, "show RateUsMenu"));
        Assert.Contains("RateUsStatus = 10", Host.Block(output, "prefs"));
        // The second show RateUsMenu block is the one after the scene reload.
        Assert.Contains("error: no object RateUsMenu", Host.Block(output, "show RateUsMenu", 2));
    }

    [Fact]
    public void SoundStatusOneMutesAndAMuteDoesNotCarryToTheNextLevel()
    {
        // SoundStatus 1 mutes the collision sound; setting it back to 0 before the reload makes
        // the next level's collision audible.
        string output = Host.Run("pref SoundStatus 1\n" + Host.Level + Host.Shot + "collide Player\npref SoundStatus 0\nscene 1\nwait 0.1\n" + Host.Shot + "collide Player\n");
        Assert.Contains("sound: CollisionSound (muted)\n", Host.Block(output, "collide Player"));
        Assert.Contains("sound: CollisionSound\n", Host.Block(output, "collide Player", 2));
    }

    [Fact]
    public void TheTimeRunningOutLosesWithTheTimeUpReason()
    {
        // After 59.5 seconds the timer label and bar read zero; the further 0.1 seconds ends the
        // level as a loss with the TimeUp description.
        string output = Host.Run(Host.Level + "wait 59.5\nshow TimerLabel\nshow TimerBar\nwait 0.1\nshow DescriptionObject\n");
        Assert.Contains("label: 00:00:00", Host.Block(output, "show TimerLabel"));
        Assert.Contains("fill: 0.00", Host.Block(output, "show TimerBar"));
        Assert.Contains("sound: FailSound", output);
        Assert.Contains("sprite: TimeUp", Host.Block(output, "show DescriptionObject"));
    }

    [Theory]
    [InlineData(1, 3, "Unlock After 4th Level")]
    [InlineData(1, 4, null)]
    [InlineData(2, 7, "Unlock After 8th Level")]
    [InlineData(2, 8, null)]
    [InlineData(3, 12, "Unlock After 13th Level")]
    [InlineData(3, 13, null)]
    public void CarsUnlockPastTheirLevelThreshold(int car, int unlocked, string lockText)
    {
        // Car 1 needs 4 unlocked levels, car 2 needs 8 and car 3 needs 13. Below that count the
        // lock panel shows its label and NextButton does not open level selection.
        string output = Host.Run("pref CurrentCar " + car + "\npref UnlockedLevels " + unlocked + "\nwait 0.1\nshow LockPanel\nshow LockLabel\nclick NextButton\nwait 0.1\nshow LevelSelection\n", 0);
        Assert.Contains("UIPanel: " + (lockText == null ? "disabled" : "enabled"), Host.Block(output, "show LockPanel"));
        if (lockText == null)
        {
            Assert.Contains("LevelSelection: active", output);
        }
        else
        {
            Assert.Contains("label: " + lockText, Host.Block(output, "show LockLabel"));
            Assert.Contains("error: no object LevelSelection", output);
        }
    }

    [Fact]
    public void LevelSelectionCapsTheUnlockedLevelsAt25()
    {
        // An UnlockedLevels of 30 is written back as 25, and Level26 shows its Lock child
        // inactive.
        string output = Host.Run("pref UnlockedLevels 30\nwait 0.1\nclick NextButton\nwait 0.1\nshow Level26\nprefs\n", 0);
        Assert.Contains("child Lock: inactive", Host.Block(output, "show Level26"));
        Assert.Contains("UnlockedLevels = 25", Host.Block(output, "prefs"));
    }

    [Fact]
    public void TheTwentyFifthLevelLeadsToTheTwentySixth()
    {
        // Ten tens clear level 25, and NextButton then loads level 26 with a target of 100 and 12
        // bullets, with no errors printed.
        string output = Host.Run(Host.GoToLevel(25) + Host.Hits(Enumerable.Repeat(10, 10).ToArray()) + "wait 1\nclick NextButton\nwait 0.1\nshow\n", 0);
        string hud = Host.Block(output, "show");
        Assert.Contains("CurrentLevelText: Level 26", hud);
        Assert.Contains("TargetRequiredLabel: 100", hud);
        Assert.Contains("BulletLeftLabel: 12", hud);
        Assert.DoesNotContain("error:", output);
    }

    [Theory]
    [InlineData(new[] { 10, 10, 10, 10, 10 }, true)]
    [InlineData(new[] { 10, 10, 9, 10, 10, 10, 10 }, false)]
    public void OnlyFiveTensInARowArePerfectShots(int[] rings, bool unlocked)
    {
        // Five tens in a row unlock the achievement. The 9 breaks the run, and the four tens after
        // it are too few.
        string output = Host.Run("pref CurrentLevel 11\n" + Host.Level + Host.Hits(rings));
        Assert.Equal(unlocked, output.Contains("achievement unlocked achievement_5_perfect_shots"));
    }

    [Fact]
    public void TenPerfectLevelsInARowUnlockTheStreakAndCreditAchievements()
    {
        string output = Host.Run(Host.Level + ClearLevels(1, 10));
        Assert.Contains("achievement unlocked achievement_collect_3000_credit", output);
        Assert.Contains("achievement unlocked achievement_complete_5_levels_with_perfect_score", output);
        Assert.Contains("achievement unlocked achievement_complete_10_levels_consecutive", output);
    }

    [Fact]
    public void ALossResetsThePerfectLevelStreak()
    {
        // Four perfect clears, then a timeout loss and a restart, then one more perfect clear.
        // That makes five perfect levels, but not in a row, so the five-perfect achievement stays
        // locked.
        string output = Host.Run(Host.Level + ClearLevels(1, 4) + "wait 60\nclick RestartButton\nwait 0.1\n" + ClearLevels(5, 1));
        Assert.Contains("analytics: screen FailedMode1Level4", output);
        Assert.Contains("analytics: screen SuccessMode1Level4", output);
        Assert.DoesNotContain("achievement_complete_5_levels_with_perfect_score", output);
    }
}
