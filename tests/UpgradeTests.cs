/*
 * Sets the saved upgrade levels and fish, opens Upgrade Menu, and checks prices, purchases, the
 * maximum level, the reward ad and the buttons that leave.
 */
using CacingBesarAlaska;
using Xunit;

public class UpgradeTests : Game
{
    [Fact]
    public void PurchasesNeedEnoughFishCostTheLevelsPriceAndStopAtTheMaximum()
    {
        Persistence.fish.Value = 1800;
        Persistence.topScore.Value = 99;
        Persistence.speed.Value = 4;
        Persistence.hungry.Value = 7;
        Start("Upgrade Menu");
        Assert.Equal("1800", Text("fishesTxt"));
        Assert.Equal("99", Text("topScoreTxt"));
        Assert.Equal("50", Text("healthPriceTxt"));
        Assert.Equal("1750", Text("speedPriceTxt"));
        // Hunger level 7 is the maximum, so its button is replaced by the max marker.
        Assert.True(Active("hungryMaxGmb") && !Active("hungryBtn"));

        // The first health level costs 50, leaving 1750. The next level costs 200, and the bar
        // shows 0.2.
        Run("click healthBtn");
        Assert.Equal("1750", Text("fishesTxt"));
        Assert.Equal("200", Text("healthPriceTxt"));
        Assert.Equal(0.2f, UnityEngine.GameObject.Find("barHealthTrans").transform.localScale.x);

        // Speed level 4 costs exactly the 1750 left; level 5 is the maximum.
        Run("click speedBtn");
        Assert.Equal(5, Persistence.speed.Value);
        Assert.True(Active("speedMaxGmb") && !Active("speedBtn"));

        // With no fish left, the second health purchase is refused and the level stays at 1.
        Run("click healthBtn");
        Assert.Equal(1, Persistence.health.Value);
        Assert.Equal("0", Text("fishesTxt"));
    }

    [Fact]
    public void TambahIkanShowsTheRewardAdAndTheButtonsLeave()
    {
        Start("Upgrade Menu");
        Assert.Contains("Ad: rewardedVideo", Run("click tambahIkanBtn"));
        Assert.Equal(AddFishAd.Instance.reward.ToString(), Text("fishesTxt"));

        Assert.Contains("Scene: Transition\nScene: Main Game", Run("click mainkanBtn", "wait 2"));
        Start("Upgrade Menu");
        Assert.Contains("Scene: Main Menu", Run("click balikBtn", "wait 2"));
    }

    [Fact]
    public void ProgressSurvivesARestart()
    {
        // Two separate processes share this test's data folder, so the second one must read what
        // the first saved: two rewards less the 50 spent leave 50 fish, and the next health price
        // is 200.
        Process("Upgrade Menu", "click tambahIkanBtn\nclick tambahIkanBtn\nclick healthBtn\nquit\n");
        string output = Process("Upgrade Menu", "show\n");
        Assert.Contains("fishesTxt (0.00, 0.00, 0.00) scale (1.00, 1.00, 1.00) \"50\"", output);
        Assert.Contains("\"200\"", output);
    }
}
