using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class MenuTests : Play
{
    [Fact]
    public void MenuOpens()
    {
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
}
