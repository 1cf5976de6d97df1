using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameTests : Play
{
    [Fact]
    public void HighScoreLabelShowsTheLargerOfTheLevelsBestAndTheScore()
    {
        for (int level = 1; level <= 4; level++)
        {
            for (int file = 0; file < 4; file++) File.WriteAllText(data + Files[file], file == level - 1 ? "3" : "9");
            Run("wait 0.02");
            StartLevel(level);
            Assert.Equal("3", Find<Text>("HighScoreText").text);
            Find<GameManager>("_GameManager").score = 5;
            Run("wait 0.02");
            Assert.Equal("5", Find<Text>("HighScoreText").text);
            Run("escape");
        }
    }
}
