/*
 * Plays the example game end to end: each test feeds Host.Run a script of commands (prefs, waits,
 * presses, clicks, calls by name, hits, shows) and checks what the process printed, mostly through
 * Host.Block, which cuts out what the nth occurrence of one command printed. Host.Level answers
 * the rate-us popup so the level starts at once. Host.Shot and Host.Hits fire arrows and score
 * rings. Host.GoToLevel and a scene argument of 0 start from the menu scene instead of the default
 * level scene.
 */
using Xunit;

/// <summary>One short run of each thing the game does, through its own code as the host joins it.</summary>
public class PlayTests
{
    /// <summary>
    /// The fresh HUD reads 5 arrows, a score of 0 against the 20 required, 0$ and Level 1. The
    /// script also asks for an object named CurrentLevelLAbel, which the host reports as missing,
    /// and calls UpdateHealthBar on GameManager, whose block must print no error.
    /// </summary>
    [Fact]
    public void StartingALevelFillsTheHud()
    {
        string output = Host.Run("pref RateUsStatus 1\nwait 0.5\nshow\nwait 3\nshow CurrentLevelLAbel\ncall GameManager UpdateHealthBar\n");
        Assert.Contains("ads: load all ads", output);
        string hud = Host.Block(output, "show");
        foreach (string line in new[] { "BulletLeftLabel: 5", "TargetLeftLabel: 0", "TargetRequiredLabel: 20", "CreditText: 0$", "CurrentLevelText: Level 1" })
        {
            Assert.Contains(line, hud);
        }
        Assert.Contains("error: no object CurrentLevelLAbel", output);
        Assert.DoesNotContain("error", Host.Block(output, "call GameManager UpdateHealthBar"));
    }

    /// <summary>
    /// One Host.Shot spends an arrow, so the count goes from 5 to 4, and leaves the arrow moving at
    /// 40 along z.
    /// </summary>
    [Fact]
    public void ShootingPutsAnArrowInFlight()
    {
        string output = Host.Run(Host.Level + Host.Shot + "show Arrow\nshow BulletLeftLabel\n");
        Assert.Contains("velocity: (0.00, 0.00, 40.00)\n", Host.Block(output, "show Arrow"));
        Assert.Contains("label: 4", Host.Block(output, "show BulletLeftLabel"));
    }

    /// <summary>
    /// A ring-7 hit gives score 7 and 350$, and TargetLeftLabel counts up from 0 to 7. The arrow
    /// stops and turns kinematic. After 0.4 s the Center marker is hidden but keeps sprite Circle7.
    /// After 1.2 s more the ShotScore popup is hidden too, and the second show Arrow finds the
    /// arrow still stuck. Unlike the moving-target levels, this hit unlocks no achievement.
    /// </summary>
    [Fact]
    public void HittingARingScoresItAndSticksTheArrow()
    {
        string output = Host.Run(Host.Level + Host.Hits(7) + "show\nshow Arrow\nwait 0.4\nshow Center\nwait 1.2\nshow ShotScore\nshow Arrow\n");
        Assert.Contains("sound: ArrowHit", output);
        string hud = Host.Block(output, "show");
        Assert.Contains("ShotScore: 7", hud);
        Assert.Contains("CreditText: 350$", hud);
        Assert.Contains("TargetLeftLabel: 7", hud);
        Assert.Contains("velocity: (0.00, 0.00, 0.00), kinematic", Host.Block(output, "show Arrow"));
        Assert.Contains("Center: inactive", Host.Block(output, "show Center"));
        Assert.Contains("sprite: Circle7", Host.Block(output, "show Center"));
        Assert.Contains("ShotScore: inactive", Host.Block(output, "show ShotScore"));
        Assert.Contains("velocity: (0.00, 0.00, 0.00), kinematic", Host.Block(output, "show Arrow", 2));
        Assert.DoesNotContain("achievement", output);
    }

    /// <summary>
    /// Two ring-10 hits reach exactly the 20 required on level 1 and clear it with 3 stars. After a
    /// 1 s wait the test checks the win sounds, analytics, leaderboard and the saved credit, unlock
    /// and progress values.
    /// </summary>
    [Fact]
    public void ReachingTheRequiredScoreClearsTheLevel()
    {
        string output = Host.Run(Host.Level + Host.Hits(10, 10) + "wait 1\nshow\nprefs\n");
        foreach (string line in new[] { "sound: WinningSound", "sound: LevelClearSfx", "analytics: progress 4", "play games: leaderboard score 8000", "analytics: screen SuccessMode1Level0" })
        {
            Assert.Contains(line, output);
        }
        Assert.Contains("BonusCollectedText: Bonus Collected: 1100$", Host.Block(output, "show"));
        string prefs = Host.Block(output, "prefs");
        Assert.Contains("Credit = 1100", prefs);
        Assert.Contains("UnlockedLevels = 1", prefs);
        Assert.Contains("GameProgress = 4", prefs);
        Assert.Contains("starsPerLevel = 3,0,", prefs);
    }

    /// <summary>
    /// Five ring-1 hits use all 5 arrows for a total of 5, short of 20, so the fifth arrow loses
    /// the level. The loss screen shows the out-of-arrows picture, the 250$ earned is still saved,
    /// and no clear sound plays.
    /// </summary>
    [Fact]
    public void TheLastArrowShortOfTheScoreLosesTheLevel()
    {
        string output = Host.Run(Host.Level + Host.Hits(1, 1, 1, 1, 1) + "wait 1.6\nshow\nshow DescriptionObject\nprefs\n");
        Assert.Contains("sound: FailSound", output);
        Assert.Contains("sound: LevelFailedSfx", output);
        Assert.Contains("analytics: screen FailedMode1Level0", output);
        Assert.Contains("BonusCollectedText: Bonus Collected: 250$", Host.Block(output, "show"));
        Assert.Contains("sprite: OutOfArrows", Host.Block(output, "show DescriptionObject"));
        Assert.Contains("Credit = 250", Host.Block(output, "prefs"));
        Assert.DoesNotContain("LevelClearSfx", output);
    }

    /// <summary>
    /// Host.Level already waits 0.1 s, so after 14.9 s more, 15 s of a 60 s timer have passed. The
    /// label reads 45 s (minutes, seconds, hundredths) and the bar reads 45/60 = 0.75.
    /// </summary>
    [Fact]
    public void TheTimerCountsDownWithItsBar()
    {
        string output = Host.Run(Host.Level + "wait 14.9\nshow TimerLabel\nshow TimerBar\n");
        Assert.Contains("label: 00:45:00", Host.Block(output, "show TimerLabel"));
        Assert.Contains("fill: 0.75", Host.Block(output, "show TimerBar"));
    }

    /// <summary>
    /// Only 0.1 s runs before the pause, so the hidden label still reads 00:59:90 after the paused
    /// second. After ResumeButton and 0.5 s it reads 00:59:40. The second pause ends by calling
    /// ResumeButton on PauseMenu by name, after which the PauseMenu object is gone and the HUD is
    /// active.
    /// </summary>
    [Fact]
    public void PauseFreezesTheLevelAndEitherButtonResumesIt()
    {
        string output = Host.Run(Host.Level + "click PauseButton\nwait 1\nshow TimerLabel\nclick ResumeButton\nwait 0.5\nshow TimerLabel\n" +
            "click PauseButton\nwait 0.1\ncall PauseMenu ResumeButton\nwait 0.1\nshow PauseMenu\nshow HudMenu\n");
        Assert.Contains("TimerLabel: inactive", Host.Block(output, "show TimerLabel"));
        Assert.Contains("label: 00:59:90", Host.Block(output, "show TimerLabel"));
        Assert.Contains("TimerLabel: active", Host.Block(output, "show TimerLabel", 2));
        Assert.Contains("label: 00:59:40", Host.Block(output, "show TimerLabel", 2));
        Assert.Contains("sound: PlayButtonSfx", output);
        Assert.Contains("error: no object PauseMenu", output);
        Assert.Contains("HudMenu: active", Host.Block(output, "show HudMenu"));
    }

    /// <summary>
    /// Level 2 requires 22 and is saved as CurrentLevel 1, counted from zero. The second case wins,
    /// leaves through MenuButton, reloads scene 1 and wins again before calling NextButton on
    /// LevelClearMenu, so the button must still work in a scene loaded anew.
    /// </summary>
    [Theory]
    [InlineData("click NextButton", false)]
    [InlineData("call LevelClearMenu NextButton", true)]
    public void TheNextButtonLoadsTheNextLevel(string next, bool backFromTheMenu)
    {
        string win = Host.Hits(10, 10) + "wait 1\n";
        string detour = backFromTheMenu ? win + "click MenuButton\nwait 0.1\nscene 1\nwait 0.1\n" : "";
        string output = Host.Run(Host.Level + detour + win + next + "\nwait 0.1\nshow\nprefs\n");
        string hud = Host.Block(output, "show");
        Assert.Contains("CurrentLevelText: Level 2", hud);
        Assert.Contains("TargetRequiredLabel: 22", hud);
        Assert.Contains("CurrentLevel = 1", Host.Block(output, "prefs"));
    }

    /// <summary>
    /// Level 1 is restarted after one ring-10 hit (10 of 20), so it is still unfinished. The HUD
    /// must go back to 5 arrows and 0$, which shows the restart reset what the hit and the shot
    /// changed.
    /// </summary>
    [Theory]
    [InlineData("click RestartButton")]
    [InlineData("call PauseMenu RestartButton")]
    public void RestartPlaysTheLevelAgain(string restart)
    {
        string output = Host.Run(Host.Level + Host.Hits(10) + "click PauseButton\nwait 0.1\n" + restart + "\nwait 0.1\nshow\n");
        string hud = Host.Block(output, "show");
        Assert.Contains("CurrentLevelText: Level 1", hud);
        Assert.Contains("BulletLeftLabel: 5", hud);
        Assert.Contains("CreditText: 0$", hud);
    }

    /// <summary>
    /// Waiting 60 s runs out the level timer and ends the level. Either MenuButton or the game-over
    /// menu's button must then load the car selection, where GameManager no longer exists.
    /// </summary>
    [Theory]
    [InlineData("click MenuButton")]
    [InlineData("call GameOverMenu MainMenuButton")]
    public void TheMenuButtonGoesToTheCarSelection(string menu)
    {
        string output = Host.Run(Host.Level + "wait 60\n" + menu + "\nwait 0.1\nshow VahicleSelection\nshow GameManager\n");
        Assert.Contains("VahicleSelection: active", output);
        Assert.Contains("error: no object GameManager", output);
    }

    /// <summary>
    /// Without Host.Level the RateUsStatus pref is unset, so the popup opens and the HUD is hidden.
    /// Like opens the store address, removes the popup, brings the HUD back and saves RateUsStatus
    /// 1.
    /// </summary>
    [Fact]
    public void RateUsIsOfferedOnAFreshStartAndLikeOpensTheStore()
    {
        string output = Host.Run("wait 0.1\nshow RateUsMenu\nshow HudMenu\ncall RateUsMenu Like\nwait 0.2\nshow RateUsMenu\nshow HudMenu\nprefs\n");
        Assert.Contains("RateUsMenu: active", output);
        Assert.Contains("HudMenu: inactive", Host.Block(output, "show HudMenu"));
        Assert.Contains("open url: market://details?id=com.example.stuntgame", output);
        Assert.Contains("error: no object RateUsMenu", output);
        Assert.Contains("HudMenu: active", Host.Block(output, "show HudMenu", 2));
        Assert.Contains("RateUsStatus = 1", Host.Block(output, "prefs"));
    }

    /// <summary>
    /// Each CameraButton press switches between the main and the front camera. The first press
    /// enables FrontCamera and disables MainCamera; the second enables MainCamera again.
    /// </summary>
    [Fact]
    public void TheCameraButtonSwitchesCameras()
    {
        string output = Host.Run(Host.Level + "click CameraButton\nshow MainCamera\nshow FrontCamera\nclick CameraButton\nshow MainCamera\n");
        Assert.Contains("Camera: disabled", Host.Block(output, "show MainCamera"));
        Assert.Contains("Camera: enabled", Host.Block(output, "show FrontCamera"));
        Assert.Contains("Camera: enabled", Host.Block(output, "show MainCamera", 2));
    }

    /// <summary>
    /// Starts in scene 0. Car1 is shown unlocked, so the lock panel is off. LeftButton wraps from
    /// the first car to Car4, which is locked until level 13 and turns the panel on. After
    /// NextButton the test expects no LevelSelection object. BackButton then returns to the main
    /// menu and removes VahicleSelection.
    /// </summary>
    [Fact]
    public void CarSelectionWrapsLocksAndGoesBack()
    {
        string output = Host.Run("wait 0.1\nshow LockPanel\nclick LeftButton\nshow CarsCollection\nshow LockLabel\nshow LockPanel\n" +
            "click NextButton\nwait 0.1\nshow LevelSelection\nclick RightButton\nclick BackButton\nwait 0.1\nshow MainMenu\nshow VahicleSelection\n", 0);
        Assert.Contains("UIPanel: disabled", Host.Block(output, "show LockPanel"));
        Assert.Contains("child Car4: active", Host.Block(output, "show CarsCollection"));
        Assert.Contains("child Car1: inactive", Host.Block(output, "show CarsCollection"));
        Assert.Contains("label: Unlock After 13th Level", Host.Block(output, "show LockLabel"));
        Assert.Contains("UIPanel: enabled", Host.Block(output, "show LockPanel", 2));
        Assert.Contains("error: no object LevelSelection", output);
        Assert.Contains("MainMenu: active", output);
        Assert.Contains("error: no object VahicleSelection", output);
    }

    /// <summary>
    /// Clearing level 1 with 3 stars unlocks level 2. Level1 shows no lock, three stars and the
    /// current marker; Level2 shows no lock and no first star; Level3 shows a lock.
    /// </summary>
    [Fact]
    public void LevelSelectionShowsLocksStarsAndTheCurrentLevel()
    {
        string output = Host.Run(Host.Level + Host.Hits(10, 10) + "wait 1\nclick MenuButton\nwait 0.1\npref CurrentLevel 1\nclick NextButton\nwait 0.1\n" +
            "show Level1\nshow Level2\nshow Level3\n");
        string first = Host.Block(output, "show Level1");
        Assert.Contains("child Lock: inactive", first);
        Assert.Contains("child Star3: active", first);
        Assert.Contains("child Current: active", first);
        Assert.Contains("child Lock: inactive", Host.Block(output, "show Level2"));
        Assert.Contains("child Star1: inactive", Host.Block(output, "show Level2"));
        Assert.Contains("child Lock: active", Host.Block(output, "show Level3"));
    }

    /// <summary>
    /// Each sound must print inside its own command's block, so it comes from that collision or
    /// that resume and not from an earlier step.
    /// </summary>
    [Fact]
    public void TheSoundManagerAndAudioManagerPlayTheirSounds()
    {
        string output = Host.Run(Host.Level + Host.Shot + "collide Player\nclick PauseButton\nwait 0.1\ncall PauseMenu ResumeButton\n");
        Assert.Contains("sound: CollisionSound\n", Host.Block(output, "collide Player"));
        Assert.Contains("sound: PlayButtonSfx\n", Host.Block(output, "call PauseMenu ResumeButton"));
    }

    /// <summary>
    /// After SlowDownTimeScale the arrow still flies at 40.00 once 0.1 s has passed. Only 0.2 s
    /// later has the delayed push raised it to 40.20.
    /// </summary>
    [Fact]
    public void SlowMotionDelaysThePushOnTheArrow()
    {
        string output = Host.Run(Host.Level + Host.Shot + "call GameManager SlowDownTimeScale\nwait 0.1\nshow Arrow\nwait 0.2\nshow Arrow\n");
        Assert.Contains("velocity: (0.00, 0.00, 40.00)\n", Host.Block(output, "show Arrow"));
        Assert.Contains("velocity: (0.00, 0.00, 40.20)\n", Host.Block(output, "show Arrow", 2));
    }

    /// <summary>
    /// The windmill has turned 50 degrees about z within the first 0.5 s. One second after a shot
    /// the arrow camera is gone while the arrow stays. 2.1 s after pausing, the pause submenu has
    /// slid to y = -0.10.
    /// </summary>
    [Fact]
    public void TheWindmillTurnsTheArrowCameraExpiresAndMenusSlideIn()
    {
        string output = Host.Run("pref RateUsStatus 1\nwait 0.5\nshow Windmill\n" + Host.Shot + "wait 1\nshow ArrowCamPS\nshow Arrow\n" +
            "click PauseButton\nwait 2.1\nshow PauseSubMenu\n");
        Assert.Contains("angles (0.00, 0.00, 50.00)", Host.Block(output, "show Windmill"));
        Assert.Contains("error: no object ArrowCamPS", output);
        Assert.Contains("Arrow: active", output);
        Assert.Contains("position (0.00, -0.10, 0.00)", Host.Block(output, "show PauseSubMenu"));
    }

    /// <summary>
    /// GoToLevel starts in scene 0 and saves CurrentLevel as level - 1. After 2.3 s level 2's
    /// target has slid along x to 1.76. Levels 3 and 4 stay at x 0.70, tilted 5 degrees about x or
    /// turned 108 degrees about y. A ring-10 hit on any of them unlocks the moving-target
    /// achievement.
    /// </summary>
    [Theory]
    [InlineData(2, "position (1.76, 1.50, 16.20), angles (0.00, 0.00, 0.00)")]
    [InlineData(3, "position (0.70, 1.50, 16.20), angles (5.00, 0.00, 0.00)")]
    [InlineData(4, "position (0.70, 1.50, 16.20), angles (0.00, 108.00, 0.00)")]
    public void MovingTargetsMoveAndCountForTheAchievement(int level, string placement)
    {
        string output = Host.Run(Host.GoToLevel(level) + "wait 2.3\nshow Target\n" + Host.Hits(10), 0);
        Assert.Contains("Target: active, " + placement, output);
        Assert.Contains("play games: achievement unlocked achievement_hit_moving_target", output);
    }

    /// <summary>
    /// CurrentLevel 21 is level 22 counted from one. The Drop GUI button sets the archer at height
    /// 0.00. Reset lifts it to 0.14 and turns it 14 degrees about y, with x and z unchanged.
    /// </summary>
    [Fact]
    public void DropAndResetMoveTheArcher()
    {
        string output = Host.Run("pref CurrentLevel 21\nwait 0.1\ngui Drop\nshow DefaultAvatar\ngui Reset\nshow DefaultAvatar\n");
        Assert.Contains("position (2.95, 0.00, 30.42)", Host.Block(output, "show DefaultAvatar"));
        Assert.Contains("position (2.95, 0.14, 30.42), angles (0.00, 14.00, 0.00)", Host.Block(output, "show DefaultAvatar", 2));
    }

    /// <summary>
    /// On level 22 the archer's angles are all zero after a full shot.
    /// </summary>
    [Fact]
    public void TheTimeManagerLetsTheArcherTurnToTheCamera()
    {
        string output = Host.Run("pref CurrentLevel 21\nwait 0.1\n" + Host.Shot + "show DefaultAvatar\n");
        Assert.Contains("angles (0.00, 0.00, 0.00)", Host.Block(output, "show DefaultAvatar"));
    }
}
