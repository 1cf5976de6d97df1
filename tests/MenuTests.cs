/*
 * Drives the menu scene through the Play base class. Each test presets PlayerPrefs or writes score
 * files into the test's own data folder, then feeds host commands such as click, wait and escape
 * through Run. It then checks PlayerPrefs, UI Text and Animation components, Engine.scene, or the
 * console text captured in output.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MenuTests : Play
{
    [Fact]
    public void MenuOpens()
    {
        // These stored values are deliberately wrong, so the asserts below can show that loading
        // Menu sets sound back to 1 and zeroes the previous Hard score and the interstitial
        // counter.
        PlayerPrefs.SetInt("SoundOnOff", 0);
        PlayerPrefs.SetInt("_PreviousScore_Hard", 7);
        PlayerPrefs.SetInt("interstitial", 5);
        SceneManager.LoadScene("Menu");
        Run("wait 0.02");

        Assert.Equal(1, PlayerPrefs.GetInt("SoundOnOff"));
        Assert.Equal(0, PlayerPrefs.GetInt("_PreviousScore_Hard"));
        Assert.Equal(0, PlayerPrefs.GetInt("interstitial"));
        Assert.Contains("banner ad loaded at the bottom", output.ToString());
    }

    [Fact]
    public void BestScoresAreReadFromEachLevelsOwnFile()
    {
        // The int addition happens before the concatenation, so file 0 holds "1\n", file 1 "2\n"
        // and file 2 "3\n". Brutal's file is never written, and its label is expected to read "0".
        for (int file = 0; file < 3; file++) File.WriteAllText(Path.Combine(data, Files[file]), file + 1 + "\n");
        Run("wait 0.02");
        string[] labels = { "HighScoreSimple", "HighScoreMedium", "HighScoreHard", "HighScoreBrutal" };
        Assert.Equal(new[] { "1", "2", "3", "0" }, labels.Select(label => Find<Text>(label).text));
        // Besides its label, the Medium score is also expected to be copied into
        // _PreviousScore_Medium.
        Assert.Equal(2, PlayerPrefs.GetInt("_PreviousScore_Medium"));
        Assert.Equal("ON", Find<Text>("SoundOnOffText").text);

        // A first line that is no number throws in that frame, before the later files are read.
        File.WriteAllText(Path.Combine(data, Files[0]), "x");
        // Medium's new value of 5 is never read after Simple's file fails to parse, so its label
        // keeps the earlier "2".
        File.WriteAllText(Path.Combine(data, Files[1]), "5");
        Run("wait 0.02");
        Assert.Equal("2", Find<Text>("HighScoreMedium").text);
    }

    [Fact]
    public void ChoosingALevelStoresItAndPointsAtIt()
    {
        for (int level = 1; level <= 4; level++)
        {
            // The button name comes from Levels[level - 1]; for example, level 3 clicks HardDiff
            // and expects DifficultyLevel 3 and clip "3".
            Run("click _MenuManager " + Levels[level - 1], "wait 0.02");
            Assert.Equal(level, PlayerPrefs.GetInt("DifficultyLevel"));
            Assert.Equal(level.ToString(), Find<Animation>("DifficultyPointer").clip);
        }
        // Five is out of range, so the pointer is expected to fall back to clip "1".
        PlayerPrefs.SetInt("DifficultyLevel", 5);
        Run("wait 0.02");
        Assert.Equal("1", Find<Animation>("DifficultyPointer").clip);
    }

    [Fact]
    public void StartLoadsGameBrutalForLevelFourAndGameSimpleOtherwise()
    {
        // With no level chosen yet, starting loads GameSimple.
        Run("click _MenuManager StartTheGame");
        Assert.Equal("GameSimple", Engine.scene);
        Run("escape");
        StartLevel(4);
        Assert.Equal("GameBrutal", Engine.scene);
        Run("escape");
        // Only level 4 leads to GameBrutal; level 3 still loads GameSimple.
        StartLevel(3);
        Assert.Equal("GameSimple", Engine.scene);
    }

    [Fact]
    public void EscapeClosesTheDifficultyPanelThenTheSettingsPanelThenQuits()
    {
        // Bringing a panel in moves it to y 0, and closing it moves it back to y -20.
        Run("click _MenuManager DifficultyPanel_Bring", "click _MenuManager SettingsPanel_Bring");
        Assert.Equal(0f, GameObject.Find("DifficultyPanel").transform.position.y);
        Assert.Equal(0f, GameObject.Find("SettingsPanel").transform.position.y);
        Run("escape");
        Assert.Equal(-20f, GameObject.Find("DifficultyPanel").transform.position.y);
        Assert.Equal(0f, GameObject.Find("SettingsPanel").transform.position.y);
        Run("escape");
        Assert.Equal(-20f, GameObject.Find("SettingsPanel").transform.position.y);
        Assert.False(Find<MenuManager>("_MenuManager").panelSettOpen);
        Assert.False(Application.quitting);
        // Escape quits only once both panels are already closed.
        Run("escape");
        Assert.True(Application.quitting);
    }

    [Fact]
    public void SoundToggleTurnsOneIntoZeroAndAnythingElseIntoOne()
    {
        // Sound starts at 1 after the menu loads, so the first click turns it to 0 and shows
        // "OFF".
        Run("click _MenuManager SoundOnAndOff", "wait 0.02");
        Assert.Equal("OFF", Find<Text>("SoundOnOffText").text);
        Run("click _MenuManager SoundOnAndOff");
        Assert.Equal(1, PlayerPrefs.GetInt("SoundOnOff"));
        // A value of 7 is not 1, so the toggle treats it like 0 and stores 1.
        PlayerPrefs.SetInt("SoundOnOff", 7);
        Run("click _MenuManager SoundOnAndOff");
        Assert.Equal(1, PlayerPrefs.GetInt("SoundOnOff"));
    }

    [Fact]
    public void ResetWritesZeroIntoAllFourScoreFiles()
    {
        // Each file starts at 8, so reading "0" after the reset proves that every file was
        // rewritten.
        foreach (string file in Files) File.WriteAllText(Path.Combine(data, file), "8\n");
        Run("click _MenuManager ResetAllScores");
        Assert.All(Files, file => Assert.Equal("0", File.ReadAllText(Path.Combine(data, file)).Trim()));
    }

    [Fact]
    public void ShareStartsAPlainTextSendIntentInAChooser()
    {
        Run("click _MenuManager ShareTheGame");
        // The host prints the Android intent calls it receives, so the test matches them in
        // output.
        Assert.Contains("starts activity createChooser(setAction(android.content.Intent.ACTION_SEND) "
            + "putExtra(android.content.Intent.EXTRA_TEXT, You must try this brand new game.", output.ToString());
        Assert.Contains("setType(text/plain), Share)", output.ToString());
    }

    [Fact]
    public void StoreLinksOpenTheirMarketPages()
    {
        Run("click _MenuManager RateTheGame", "click _MenuManager AnnoyingBallLink");
        Assert.Contains("opens link market://details?id=com.TalraNia.BrainTeaser", output.ToString());
        Assert.Contains("opens link market://details?id=com.talraNia.AnnoyingBall", output.ToString());
    }

    [Fact]
    public void AdTestSceneLoadsTheBannerAndTheInterstitial()
    {
        Run("click _MenuManager DenemeReklam", "wait 0.02");
        Assert.Equal("Deneme", Engine.scene);
        // The order matters here: the scene change comes first, then the banner, then the
        // interstitial.
        Assert.EndsWith("scene Deneme\nbanner ad loaded at the bottom\ninterstitial ad loaded\n", output.ToString());
    }
}
