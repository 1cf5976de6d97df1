/*
 * Checks the game's scripts by playing them through the host's commands, then asserting on scene
 * objects, PlayerPrefs, printed output and the score files in the data folder. Each test sets
 * PlayerPrefs or files, starts a level, and runs commands that advance frames or call script
 * methods. Most tests loop over levels and press escape after each pass, which returns to the Menu
 * scene before the next level is set. Levels 0 to 4 are DifficultyLevel values, and 0 and 1 behave
 * alike.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameTests : Play
{
    [Fact]
    public void GameOpensWithTheLevelsNameColourAndCircles()
    {
        // Indexed by DifficultyLevel, so levels 0 and 1 expect the same name, green channel and
        // circle.
        string[] names = { "SiMPLE", "SiMPLE", "MEDiUM", "HARD", "BRUTAL" };
        byte[] greens = { 150, 150, 217, 147, 38 };
        string[] circles = { "2Circle", "2Circle", "3Circle", "4Circle", "4Circle" };
        for (int level = 0; level <= 4; level++)
        {
            PlayerPrefs.SetInt("DifficultyLevel", level);
            // initialScore starts at 9 so the assert after the click proves StartTheGame resets it
            // to 0.
            PlayerPrefs.SetInt("initialScore", 9);
            Run("click _MenuManager StartTheGame");
            Assert.Equal(0, PlayerPrefs.GetInt("initialScore"));
            Assert.Equal(names[level], Find<Text>("DifficultyText").text);
            Assert.Equal(greens[level], Find<Text>("DifficultyText").color.g);
            foreach (string place in new[] { "LeftCirclePlace", "RightCirclePlace" })
                Assert.Equal(circles[level], Assert.Single(GameObject.Find(place).transform.children).tag);
            Run("escape");
        }
    }

    [Fact]
    public void BallsSpawnEveryTwoSecondsFromTheLevelsColourPool()
    {
        string[][] pools = { new[] { "blue", "red" }, new[] { "blue", "red" }, new[] { "green", "red", "yellow" },
            new[] { "blue", "green", "red", "yellow" }, new[] { "blue", "green", "red", "yellow" } };
        for (int level = 0; level <= 4; level++)
        {
            PlayerPrefs.SetInt("DifficultyLevel", level);
            // wait 1.98 is 99 frames, one short of 2 seconds, so no ball exists yet; the next
            // frame spawns one ball per spawner.
            Run("click _MenuManager StartTheGame", "wait 1.98");
            Assert.Empty(Balls());
            Run("wait 0.02");
            Assert.Equal(2, Balls().Length);
            Assert.Contains("sound: spawn", output.ToString());
            // Sixty extra spawns make a missed colour unlikely: a given colour of four is missed
            // with chance (3/4)^60, about 3 in 100 million.
            for (int spawn = 0; spawn < 60; spawn++) Run("click LeftBallCreator CreateTheBalls");
            // The pools are written in sorted order to match the sorted distinct tags.
            Assert.Equal(pools[level], Balls().Select(ball => ball.tag).Distinct().OrderBy(tag => tag));
            Run("escape");
        }
    }

    [Fact]
    public void BallSpeedFollowsTheScoreTiersWithTheLevelsAdjustment()
    {
        // There is one adjustment per level from 1 to 3, added to every tier but the first: level
        // 2 at score 30 expects 4 - 0.15 = 3.85, as a downward velocity of -3.85.
        float[] adjustments = { 0.1f, -0.15f, 0f };
        float[] speeds = { 3.25f, 3.5f, 3.75f, 4f, 4.25f, 4.5f };
        for (int level = 1; level <= 3; level++)
        {
            StartLevel(level);
            Run("wait 2");
            int[] scores = { 9, 10, 20, 30, 40, 50 };
            for (int tier = 0; tier < 6; tier++)
            {
                Find<GameManager>("_GameManager").score = scores[tier];
                Run("wait 0.02");
                float expected = tier == 0 ? speeds[0] : speeds[tier] + adjustments[level - 1];
                // Compared to 4 decimal places, so float rounding in the sums still passes.
                Assert.All(Balls(), ball => Assert.Equal(-expected, ball.GetComponent<Rigidbody2D>().velocity.y, 4));
            }
            Run("escape");
        }

        // On level 4 the left spawner sits below the left circle, where balls move up.
        StartLevel(4);
        Run("wait 2");
        // Ordered by x, the left ball comes first, moving up at 3.25, then the right one moving
        // down.
        Assert.Equal(new[] { 3.25f, -3.25f }, Balls().OrderBy(ball => ball.transform.position.x).Select(ball => ball.GetComponent<Rigidbody2D>().velocity.y));
    }

    [Fact]
    public void TurnAroundTurnsEachCircleBySegment()
    {
        // The turn per click is 360 over the segment count: 180, 120 and 90 for 2, 3 and 4
        // segments, so two clicks give 360 % 360 = 0 on level 1 and 240 on level 2.
        float[] angles = { 180f, 120f, 90f };
        for (int level = 1; level <= 3; level++)
        {
            StartLevel(level);
            Run("click LeftCirclePlace TurnAround", "click LeftCirclePlace TurnAround");
            Assert.Equal(2 * angles[level - 1] % 360, GameObject.Find("LeftCirclePlace").transform.children[0].eulerAngles.z);
            Assert.Equal(0f, GameObject.Find("RightCirclePlace").transform.children[0].eulerAngles.z);
            Run("escape");
        }
    }

    [Fact]
    public void BallLeavingItsOwnColourScores()
    {
        StartLevel(3);
        Run("wait 2");
        GameObject ball = Balls()[0];
        // Leaving another colour's segment keeps the ball; leaving its own colour scores one and
        // removes the ball.
        Run("exit " + (ball.tag == "red" ? "blue" : "red"));
        Assert.True(ball.live);
        Run("exit " + ball.tag);
        Assert.False(ball.live);
        Assert.Equal(1, PlayerPrefs.GetInt("initialScore"));
        Assert.Equal("1", Find<Text>("NewScoreText").text);
        Assert.Equal("1", Find<Text>("HighScoreText").text);
    }

    [Fact]
    public void GameOverSavesTheHalvedScoreIntoTheLevelsFileOnlyWhenItBeatsTheBest()
    {
        // Each case gives the level, the best score already in the file, the balls scored, and the
        // file's expected text. Both 4 and 5 passes show 2, which beats "1" but not "02", so that
        // file is kept as it was.
        foreach ((int level, string best, int passes, string saved) in new[] { (1, "1", 4, "2"), (2, "1", 4, "2"), (3, "1", 4, "2"), (4, "1", 4, "2"), (2, "02", 5, "02") })
        {
            // Every score file gets 7 first, so counting the files still holding 7 proves that
            // only the level's own file changed.
            foreach (string file in Files) File.WriteAllText(Path.Combine(data, file), "7");
            File.WriteAllText(Path.Combine(data, Files[level - 1]), best);
            Run("wait 0.02");
            StartLevel(level);
            Score(passes);
            GameOver();
            Assert.Contains("sound: game over", output.ToString());
            Assert.Empty(Balls());
            Assert.Empty(Engine.objects.Where(obj => obj.live && obj.GetComponent<CirceThings>() != null));
            Assert.Equal(0f, Time.timeScale);
            Assert.Equal(new Vector3(), GameObject.Find("GameOverPanel").transform.position);
            Assert.Equal("2", Find<Text>("NewScoreText").text);
            Assert.Equal(saved, File.ReadAllText(Path.Combine(data, Files[level - 1])).Trim());
            Assert.Equal(3, Files.Count(file => File.ReadAllText(Path.Combine(data, file)).Trim() == "7"));
            // 200 frames at time scale 0 spawn nothing, since Frame runs no timers while time is
            // stopped.
            Run("wait 4");
            Assert.Empty(Balls());
            Run("escape");
        }
    }

    [Fact]
    public void ReplayAndEscapeRestoreTimeAndLoadTheirScenes()
    {
        StartLevel(4);
        GameOver();
        Assert.Equal(0f, Time.timeScale);
        // RePlay sets time back to 1 and reloads the scene being played.
        Run("click _GameManager RePlay");
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal("GameBrutal", Engine.scene);
        GameOver();
        Run("escape");
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal("Menu", Engine.scene);
        StartLevel(2);
        Run("click _GameManager RePlay");
        Assert.Equal("GameSimple", Engine.scene);
    }

    [Fact]
    public void InterstitialShowsAtExactlyFourThenCountsAgain()
    {
        StartLevel(1);
        // Three counts and a frame leave the counter at 3 with no ad; the fourth count shows the
        // ad and resets the counter.
        Run("click _GameManager CountInterstitial", "click _GameManager CountInterstitial", "click _GameManager CountInterstitial", "wait 0.02");
        Assert.Equal(3, PlayerPrefs.GetInt("interstitial"));
        Assert.DoesNotContain("interstitial ad shown", output.ToString());
        Run("click _GameManager CountInterstitial", "wait 0.02");
        Assert.Contains("interstitial ad shown", output.ToString());
        Assert.Equal(0, PlayerPrefs.GetInt("interstitial"));
        // A counter above four also goes back to 0 after one frame.
        PlayerPrefs.SetInt("interstitial", 5);
        Run("wait 0.02");
        Assert.Equal(0, PlayerPrefs.GetInt("interstitial"));
    }
}
