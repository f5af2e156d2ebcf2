/*
 * The game is driven as a player would drive it: Example.Start loads a scene, each typed line goes
 * to Example.Play, and the text screen it returns is checked together with object positions from
 * GameObject.Find and the values saved in PlayerPrefs. xUnit makes a new instance for every test,
 * so the constructor points PlayerPrefs at a new, empty temp file, and each test starts with no
 * saved stage, scores or HP. Play starts a scene and Then continues the current one. The other
 * helpers read state between lines.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The game's jobs, each played through the example's scenes on typed input, then the rules they
// rest on. The engine stand-in holds one scene at a time, so these tests share one class and run
// one after another.
public class GameTests
{
    /// <summary>
    /// Input shared by several Stage_1 tests that need the player well past the start. ToTheGoal
    /// adds more lines to it; from Stage_1 it ends in GameClear, and from Stage_2 it ends in
    /// AllClear.
    /// </summary>
    static readonly string[] OverThePit = { "Horizontal=1 *92", "Horizontal=1 Jump", "Horizontal=1 *38" };
    static readonly string[] ToTheGoal = OverThePit.Concat(new[] { "Horizontal=1 *20", "Fire1", "Horizontal=1 *300" }).ToArray();

    public GameTests()
    {
        // GetTempFileName creates a zero-length file. The first PlayerPrefs read therefore finds
        // no lines, and every Get call returns its default.
        PlayerPrefs.Open(Path.GetTempFileName());
    }

    /// <summary>
    /// With no lines, this returns the screen exactly as Start left it.
    /// </summary>
    static string Play(string scene, params string[] lines)
    {
        Example.Start(scene);
        return Then(lines);
    }

    static string Then(params string[] lines)
    {
        // Taken first so that Then() with no lines still returns the current screen instead of
        // null.
        string screen = Host.Screen();
        foreach (string line in lines)
            screen = Example.Play(line);
        return screen;
    }

    static Vector3 At(string name)
    {
        // GameObject.Find returns null for a missing object, so this throws rather than returning
        // a position. Tests use Assert.Null(GameObject.Find(...)) to check that an object has
        // gone.
        return GameObject.Find(name).transform.position;
    }

    static float HP
    {
        get { return PlayerController.GetController().GetHP(); }
    }

    static int Count(string screen, string name)
    {
        // Matches only lines that start with the exact name followed by " (". For "Shot", a line
        // such as "Shot (..." counts, but "EnemyABullet (..." and "Score_Text: ..." do not.
        return screen.Split('\n').Count(line => line.StartsWith(name + " ("));
    }

    static void WalkTo(float x)
    {
        // Feeds one right step per line. The 300-step cap ends the loop if the player is blocked;
        // the caller is not told whether x was reached.
        for (int i = 0; i < 300 && At("Player").x < x; i++)
            Then("Horizontal=1");
    }

    static int[] Table()
    {
        // Keys score1 to score7 that were never written read as 0.
        return Enumerable.Range(1, 7).Select(i => PlayerPrefs.GetInt("score" + i)).ToArray();
    }

    [Fact]
    public void TitleMenuCyclesStartAndScoreWhileNothingIsSaved()
    {
        // With no lastStage saved, the menu shows only Start and Score, so one UpArrow reaches
        // Score.
        Assert.Contains("Score_ (", Play("MainMenu", "UpArrow"));
        Assert.Contains("Start_ (", Then("", "DownArrow"));
        Then("", "Fire1");
        Assert.Equal("Stage_1", Host.sceneName);
    }

    [Fact]
    public void TitleMenuLoadsTheSavedStage()
    {
        // Once lastStage is saved, DownArrow lands on a Load entry that isn't greyed out, and
        // Fire1 opens the saved stage.
        PlayerPrefs.SetString("lastStage", "Stage_2");
        string screen = Play("MainMenu", "DownArrow");
        Assert.Contains("Load_ (", screen);
        Assert.DoesNotContain("Load_glay", screen);
        Then("Fire1");
        Assert.Equal("Stage_2", Host.sceneName);
    }

    [Fact]
    public void TypingDeleteWipesTheSavedDataAndAWrongLetterStartsOver()
    {
        PlayerPrefs.SetString("lastStage", "Stage_1");
        // An X typed in the middle of the word leaves the saved data in place. So does an X typed
        // just before the last letter. Only the six correct letters in a row remove lastStage and
        // grey out Load.
        Play("MainMenu", "D", "E", "L", "X", "E", "T", "E");
        Assert.True(PlayerPrefs.HasKey("lastStage"));
        Then("D", "E", "L", "E", "T", "X", "E");
        Assert.True(PlayerPrefs.HasKey("lastStage"));
        string screen = Then("D", "E", "L", "E", "T", "E");
        Assert.False(PlayerPrefs.HasKey("lastStage"));
        Assert.Contains("Load_glay", screen);
    }

    [Fact]
    public void ExtraUnlockedMenuOpensTheExtraStage()
    {
        PlayerPrefs.SetInt("EXTRA", 1);
        // With EXTRA saved, this input ends in MainMenuZwei. EXTRA stays saved, which is checked
        // next.
        Play("MainMenu", "", "D", "E", "L", "E", "T", "X", "E");
        Assert.Equal("MainMenuZwei", Host.sceneName);
        Assert.True(PlayerPrefs.HasKey("EXTRA"));
        Assert.Contains("Extra_ (", Then("UpArrow"));
        Then("Fire1");
        Assert.Equal("StageExtrafinal", Host.sceneName);
    }

    [Fact]
    public void ScoreTableShowsSavedScoresPaddedToSixDigits()
    {
        // Six digits is the minimum width: 1234567 shows in full, 42 shows as 000042, and the
        // unsaved score7 shows as 000000.
        PlayerPrefs.SetInt("score1", 1234567);
        PlayerPrefs.SetInt("score2", 42);
        string screen = Play("MainMenu", "UpArrow", "Fire1");
        Assert.Contains("Score1: 1st: 1234567", screen);
        Assert.Contains("Score2: 2nd: 000042", screen);
        Assert.Contains("Score7: 7th: 000000", screen);
        Then("", "Fire1");
        Assert.Equal("MainMenu", Host.sceneName);
    }

    [Fact]
    public void PlayerRunsBothWaysWithTheCameraAndTheHudFollowing()
    {
        // HP 10 against a full HP of 20 gives the hpbar_on scale of 0.5 checked below; 10 / 20 =
        // 0.5.
        PlayerPrefs.SetFloat(PlayerController.HP_KEY, 10);
        string screen = Play("Stage_1", "Horizontal=1 *20");
        float x = At("Player").x;
        Assert.True(x > 1.5f);
        // The camera trails the player by at most 0.11 and never gets ahead.
        Assert.InRange(Camera.main.transform.position.x, x - 0.11f, x);
        Assert.Contains("HP_Text: HP:10", screen);
        Assert.Contains("Score_Text: Score:0", screen);
        Assert.Equal(0.5f, GameObject.Find("hpbar_on").transform.localScale.x, 3);
        Then("Horizontal=-1 *10");
        Assert.True(At("Player").x < x - 0.5f);
        // A negative x scale means the sprite has been flipped to face left.
        Assert.True(GameObject.Find("Player").transform.localScale.x < 0);
    }

    [Fact]
    public void PlayerJumpsOnlyFromTheGroundAndLands()
    {
        Play("Stage_1", "Jump", "*10");
        float peak = 0;
        for (int i = 0; i < 40; i++)
        {
            // The second Jump comes ten lines after the first. The 6.5 upper bound on the peak
            // would fail if that press added height.
            Then(i == 0 ? "Jump" : "");
            peak = Math.Max(peak, At("Player").y);
        }
        Assert.InRange(peak, 4, 6.5f);
        // A y of 0.5 is the resting ground height that the player returns to after the jump.
        Assert.Equal(0.5f, At("Player").y, 3);
        Then("Jump", "*5");
        Assert.True(At("Player").y > 2);
    }

    [Fact]
    public void ShotsFlyTheWayThePlayerFacesScatterInTheAirAndBomb()
    {
        // After facing left, the single shot is more than 0.6 to the left of the player.
        string screen = Play("Stage_1", "Horizontal=-1", "Fire1", "");
        Assert.Equal(1, Count(screen, "Shot"));
        Assert.True(At("Shot").x < At("Player").x - 0.6f);
        screen = Then("Jump", "Fire1");
        // Firing in the air brings the screen's shot count to 4.
        Assert.Equal(4, Count(screen, "Shot"));
        screen = Then("Fire2");
        Assert.Equal(1, Count(screen, "Bomb"));
    }

    [Fact]
    public void ShotKillsAnEnemyAndAddsItsScore()
    {
        Play("Stage_1", OverThePit);
        WalkTo(15);
        // Firing from x 15 removes EnemyA and adds 1 to the score.
        string screen = Then("Fire1", "*30");
        Assert.Null(GameObject.Find("EnemyA"));
        Assert.Contains("Score_Text: Score:1", screen);
    }

    [Fact]
    public void EnemyInRangeFacesAndFiresAndAHitLeavesThePlayerSafeForSuperTime()
    {
        Play("Stage_1", OverThePit);
        WalkTo(15.5f);
        // At 15.5 the enemy hasn't fired after 60 lines, so this is out of its range.
        Then("*60");
        Assert.Null(GameObject.Find("EnemyABullet"));
        WalkTo(16.5f);
        // At 16.5 the enemy has turned to face the player (x scale -1) and starts firing.
        Assert.Equal(-1, GameObject.Find("EnemyA").transform.localScale.x);
        for (int i = 0; i < 120 && HP == 20; i++)
            Then("");
        // One hit costs 1 HP, taking it from 20 to 19.
        Assert.Equal(19, HP);
        WalkTo(19.5f);
        // Walking on through the enemy's fire to 19.5 costs nothing more, because the player is
        // still protected after the hit.
        Assert.Equal(19, HP);
        Then("*60");
        // Sixty lines later the protection has run out and HP drops again.
        Assert.True(HP < 19);
    }

    [Fact]
    public void EnemyBulletsFlyWithTheirPatterns()
    {
        Play("Stage_1", OverThePit);
        foreach (string enemy in new[] { "EnemyA", "EnemyB", "EnemyC" })
        {
            // The player stops 2.5 short of each enemy and jumps whenever it is on the ground (y <
            // 0.51). The loop ends at the first newly fired bullet seen while the player is above
            // y 1, with a cap of 600 lines.
            WalkTo(At(enemy).x - 2.5f);
            string bullet = enemy + "Bullet";
            // jumps until a shot is fired while the player is in the air
            GameObject seen = null;
            for (int i = 0; i < 600; i++)
            {
                Then(At("Player").y < 0.51f ? "Jump" : "");
                GameObject now = GameObject.Find(bullet);
                // Find returns the same bullet for as long as it lives, so comparing with seen
                // means each bullet is considered only once.
                if (now != null && now != seen)
                {
                    seen = now;
                    if (At("Player").y > 1)
                        break;
                }
            }
            Vector3 p0 = At(bullet);
            Then("*5");
            Vector3 p1 = At(bullet);
            Then("*5");
            // The bullet's movement is measured over two five-line spans. EnemyA's bullet stays
            // level; EnemyB's rises at a steady rate; EnemyC's upward movement shrinks, so its
            // path bends down. All of them move left.
            Vector3 step1 = p1 - p0, step2 = At(bullet) - p1;
            if (enemy == "EnemyA")
                Assert.Equal(0, step2.y, 4);
            else if (enemy == "EnemyB")
                Assert.True(step2.y > 0.05f && Math.Abs(step2.y - step1.y) < 0.0001f);
            else
                Assert.True(step1.y - step2.y > 0.05f);
            Assert.True(step2.x < 0);
            Then("*150");
        }
    }

    [Fact]
    public void AppleHealsUpToTheMostHpAndGoes()
    {
        // Starting at HP 18, eating the apple stops at 20, and the apple is removed.
        PlayerPrefs.SetFloat(PlayerController.HP_KEY, 18);
        Play("Stage_1", "Horizontal=1 *50");
        Assert.Equal(20, HP);
        Assert.Null(GameObject.Find("Apple"));
    }

    [Fact]
    public void TrapThrowsThePlayerUpAndHurts()
    {
        // Standing on the trap costs 1 HP, then lifts the player more than 1 unit within five
        // lines.
        Play("Stage_1", "Horizontal=1 *106");
        for (int i = 0; i < 60 && HP == 20; i++)
            Then("");
        Assert.Equal(19, HP);
        float y = At("Player").y;
        Then("*5");
        Assert.True(At("Player").y > y + 1);
    }

    [Fact]
    public void AtZeroHpThePlayerDiesIntoGameOverWithTheScoreWritten()
    {
        // At HP 1, one hit is fatal. The saved prevScore of 5 is then entered into the empty table
        // as score1, and prevScore is reset to 0.
        PlayerPrefs.SetFloat(PlayerController.HP_KEY, 1);
        PlayerPrefs.SetInt("prevScore", 5);
        Play("Stage_1", "Horizontal=1 *30", "Horizontal=1 Jump", "Horizontal=1 *76", "*30");
        Assert.Equal("GameOver", Host.sceneName);
        Assert.Equal(0, PlayerPrefs.GetInt("prevScore"));
        Assert.Equal(5, PlayerPrefs.GetInt("score1"));
    }

    [Fact]
    public void GoalSavesAndTheNextStageStartsWithTheScoreCarried()
    {
        Play("Stage_1", ToTheGoal);
        Assert.Equal("GameClear", Host.sceneName);
        // Clearing a stage saves full HP (20) and enters the score of 1 into the table.
        Assert.Equal(20, PlayerPrefs.GetFloat(PlayerController.HP_KEY));
        Assert.Equal(1, PlayerPrefs.GetInt("score1"));
        Assert.Contains("Score_Text: Score:1", Then("Fire1", ""));
        Assert.Equal("Stage_2", Host.sceneName);
        Then(ToTheGoal);
        // After the score of 1 is carried into Stage_2 and that stage is cleared, the total of 2
        // is the only entry in the table.
        Assert.Equal(new[] { 2, 0, 0, 0, 0, 0, 0 }, Table());
    }

    [Fact]
    public void AfterTheLastStageAllClearUnlocksExtra()
    {
        Play("Stage_2", ToTheGoal);
        // Clearing Stage_2 leads to AllClear instead of GameClear. Fire1 then unlocks EXTRA and
        // sets lastStage to "MainStage1".
        Assert.Equal("AllClear", Host.sceneName);
        Then("Fire1", "");
        Assert.Equal("MainMenuZwei", Host.sceneName);
        Assert.Equal(1, PlayerPrefs.GetInt("EXTRA"));
        Assert.Equal("MainStage1", PlayerPrefs.GetString("lastStage"));
    }

    [Fact]
    public void PauseStopsTheStageResumesAndQuitsOnceConfirmed()
    {
        Assert.Contains("Pause_Black", Play("Stage_1", "Cancel"));
        float x = At("Player").x;
        Then("Horizontal=1 *10");
        // While paused, movement input doesn't move the player.
        Assert.Equal(x, At("Player").x);
        Assert.DoesNotContain("Pause_Black", Then("Fire1"));
        Then("Horizontal=1 *10");
        Assert.True(At("Player").x > x + 0.5f);
        // Choosing quit in the pause menu only opens a Confirm prompt; the stage does not change
        // until the quit is confirmed.
        Assert.Contains("Confirm", Then("Cancel", "DownArrow", "Fire1"));
        Assert.Equal("Stage_1", Host.sceneName);
        Then("DownArrow", "Fire1");
        Assert.Equal("MainMenu", Host.sceneName);
    }

    [Fact]
    public void GameOverPromptOpensAfterThreeSecondsThenRetriesOrQuits()
    {
        PlayerPrefs.SetString("lastStage", "Stage_2");
        // The retry prompt is not shown at 140 lines but is shown by 160. Fire1 then retries the
        // saved lastStage.
        Assert.DoesNotContain("Pause_Black", Play("GameOver", "*140"));
        Assert.Contains("Pause_Black", Then("*20"));
        Then("Fire1");
        Assert.Equal("Stage_2", Host.sceneName);
        Assert.Contains("Confirm", Play("GameOver", "*160", "DownArrow", "Fire1"));
        Then("DownArrow", "Fire1");
        Assert.Equal("MainMenu", Host.sceneName);
    }

    [Fact]
    public void GameOverScreenReturnsToTheMenu()
    {
        Play("GameOverScreen", "Fire1");
        Assert.Equal("MainMenu", Host.sceneName);
    }

    [Fact]
    public void BackgroundFollowsAtItsRateAndSnapsBack()
    {
        Play("Stage_1", OverThePit[0]);
        // While the player moves, the background follows at half the player's x.
        Assert.Equal(At("Player").x * 0.5f, At("BackGround").x, 3);
        Then(OverThePit.Skip(1).ToArray());
        // After the rest of the input, the background has snapped back to within 1 of the player.
        Assert.True(Math.Abs(At("BackGround").x - At("Player").x) < 1);
    }

    [Fact]
    public void PassingTheBossMarkerSwapsTheMusic()
    {
        string screen = Play("Stage_1", OverThePit);
        Assert.Contains("sound StageBGM", screen);
        Assert.DoesNotContain("sound BossBGM", screen);
        // Only after the player passes x 32.5 does the stage music give way to the boss music.
        WalkTo(32.5f);
        screen = Then("");
        Assert.Contains("sound BossBGM", screen);
        Assert.DoesNotContain("sound StageBGM", screen);
    }

    [Fact]
    public void ScoreTableRanksATieAboveAndIgnoresAScoreBelowAll()
    {
        // The table starts as 70, 60, 50, 40, 30, 20, 10.
        for (int i = 1; i <= 7; i++)
            PlayerPrefs.SetInt("score" + i, 80 - 10 * i);
        Play("Stage_1", "");
        PlayerController.GetController().Score = 40;
        // Setting Score and calling TurnToScene directly writes the table without playing the
        // stage. A new 40 sits beside the saved 40, and 10 drops off the end.
        PlayerController.GetController().TurnToScene("GameClear");
        Assert.Equal(new[] { 70, 60, 50, 40, 40, 30, 20 }, Table());
        Play("Stage_1", "");
        PlayerController.GetController().Score = 5;
        // A score of 5 is below the lowest entry (20), so the table is left unchanged.
        PlayerController.GetController().TurnToScene("GameClear");
        Assert.Equal(new[] { 70, 60, 50, 40, 40, 30, 20 }, Table());
    }
}
