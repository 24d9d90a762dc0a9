/*
 * Kills the worm with chosen item counts and checks the end-of-run tally: the counting steps, the
 * score, the top score, the saved fish and the buttons that leave.
 */
using System.Collections.Generic;
using CacingBesarAlaska;
using Xunit;

public class TallyTests : Game
{
    // Kills the worm with these item counts and runs the tally to its end; returns the first row's texts.
    private static List<string> Die(params int[] items)
    {
        Hatched();
        items.CopyTo(Snake.item, 0);
        // A hit of 1000 always drives health below zero, which ends the run.
        Snake.GetHit(1000);
        List<string> counts = new List<string>();
        // 400 frames of 0.02 give eight seconds. Each new text of the first row is recorded once,
        // in order.
        for (int i = 0; i < 400; i++)
        {
            Run("wait 0.02");
            if (Active("itemsTxt0") && (counts.Count == 0 || counts[^1] != Text("itemsTxt0"))) counts.Add(Text("itemsTxt0"));
        }
        return counts;
    }

    [Fact]
    public void TallyCountsInFifthsAddsTheFishAndSavesATopScore()
    {
        Persistence.fish.Value = 10;
        // Seven fish counted in fifths of 1.4 show 0, 1.4, 2.8, 4.2, 5.6 and 7, floored to 0, 1,
        // 2, 4, 5 and 7. The score of 113 becomes the top score and is added to the 10 saved fish,
        // giving 123.
        Assert.Equal(new[] { "0", "1", "2", "4", "5", "7" }, Die(7, 3, 0, 1, 0, 1));
        Assert.Equal("3", Text("itemsTxt1"));
        Assert.Equal("113", Text("itemsTxt6"));
        Assert.Equal("123", Text("itemsTxt7"));
        Assert.True(Active("topScoreGmb"));
        Assert.Equal(113, Persistence.topScore.Value);
        Assert.Equal(123, Persistence.fish.Value);

        string output = Run("click bagusinCacingnyaBtn", "wait 2");
        Assert.Contains("Ad: video", output);
        Assert.Contains("Scene: Transition\nScene: Upgrade Menu", output);
    }

    [Fact]
    public void TallyBelowTheTopScoreKeepsItAndTheButtonsLeave()
    {
        Persistence.topScore.Value = 50;
        Die(2);
        Assert.False(Active("topScoreGmb"));
        Assert.Equal(50, Persistence.topScore.Value);
        Assert.Equal(2, Persistence.fish.Value);
        Assert.Contains("Scene: Main Game", Run("click cobaLagiBtn", "wait 2"));

        Die();
        Assert.Contains("Scene: Main Menu", Run("click balikBtn", "wait 2"));
    }
}
