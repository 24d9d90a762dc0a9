/*
 * Drives the menu scenes with typed commands (click, press, leave, enter, release, wait, show) and
 * checks the printed scene changes, opened URLs, logs, which panels are active, and saved values.
 */
using CacingBesarAlaska;
using UnityEngine;
using Xunit;

public class MenuTests : Game
{
    [Fact]
    public void InformationWaitsForPermissionsThenGoesStraightOn()
    {
        // On the first start, Information shows maenlahBtn within a second and waits for its
        // click. A second start in the same data folder goes to Main Menu at once.
        Assert.Contains("maenlahBtn", Start("Information") + Run("wait 1", "show"));
        Assert.Contains("Scene: Main Menu", Run("click maenlahBtn"));

        Assert.Contains("Scene: Main Menu", Start("Information"));
    }

    [Fact]
    public void MainMenuStartsTheZaprServiceWithTheRequestOff()
    {
        Assert.Contains("Log: Zapr service started, runtime permission request off", Start("Main Menu"));
    }

    [Fact]
    public void MainMenuPanelsShowOneAtATime()
    {
        Start("Main Menu");
        Assert.True(Active("mainkanBtn") && !Active("creditGmb") && !Active("ulangDataGmb"));
        Run("click creditBtn");
        Assert.True(Active("creditGmb") && !Active("mainGmb"));
        Run("click backCreditBtn");
        Assert.True(Active("mainGmb") && !Active("creditGmb"));
    }

    [Fact]
    public void ResetDataClearsOnlyWhenConfirmed()
    {
        Start("Main Menu");
        Persistence.fish.Value = 120;
        Persistence.speed.Value = 2;
        // Cancelling the reset keeps the 120 fish and returns to the main panel.
        Run("click ulangDataBtn", "click ulangDataKagaBtn");
        Assert.Equal(120, Persistence.fish.Value);
        Assert.True(Active("mainGmb"));

        Run("click ulangDataBtn");
        Assert.True(Active("ulangDataGmb") && !Active("mainGmb"));
        Run("click ulangDataIyaBtn");
        Assert.Equal(0, Persistence.fish.Value);
        Assert.Equal(0, Persistence.speed.Value);
        Assert.True(Active("mainGmb"));
    }

    [Fact]
    public void MainMenuButtonsOpenPlayAndQuit()
    {
        Start("Main Menu");
        // Play goes through the Transition scene to Main Game within two seconds, each load
        // printed on its own line.
        string output = Run("click facebookBtn", "click rateBtn", "click mainkanBtn", "wait 2", "show");
        Assert.Contains("Open URL: https://www.facebook.com/", output);
        Assert.Contains("Open URL: https://play.google.com/store/apps/details?id=com.example.cacingbesaralaska", output);
        Assert.Contains("Scene: Transition\nScene: Main Game", output);

        Start("Main Menu");
        Assert.Contains("Quit", Run("click keluarBtn", "show"));
    }

    [Fact]
    public void TransitionStaysTwoSecondsThenLoadsTheNamedScene()
    {
        // The static next scene must be set before Transition starts. Nothing loads at 1.9
        // seconds, and the named scene loads by 2.0.
        TransitionManager.nextScene = "Upgrade Menu";
        Start("Transition");
        Assert.DoesNotContain("Scene:", Run("wait 1.9"));
        Assert.Contains("Scene: Upgrade Menu", Run("wait 0.1"));
    }

    [Fact]
    public void ButtonShrinksWhilePressedAndPlaysBubbleOnlyWhenReleasedOnIt()
    {
        Start("Main Menu");
        Transform button = GameObject.Find("creditBtn").transform;
        // Pressing shrinks the button to 0.7 within 0.3 seconds, and leaving restores 1. Releasing
        // off the button plays no sound and opens nothing.
        Run("press creditBtn", "wait 0.3");
        Assert.Equal(0.7f, button.localScale.x, 2);
        Run("leave", "wait 0.3");
        Assert.Equal(1f, button.localScale.x, 2);
        Assert.DoesNotContain("Bubble", Run("release"));
        Assert.False(Active("creditGmb"));

        // Coming back onto the button shrinks it again. Releasing there plays Bubble and opens the
        // credits; 0.04 seconds later the scale is still growing back.
        Run("press creditBtn", "leave", "enter", "wait 0.3");
        Assert.Equal(0.7f, button.localScale.x, 2);
        Assert.Contains("Sound: Bubble", Run("release", "wait 0.04"));
        Assert.NotEqual(1f, button.localScale.x);
        Assert.True(Active("creditGmb"));
    }

    [Fact]
    public void BasicsCubesMoveByTheOffsetAndBackEndlessly()
    {
        Start("Basics");
        Basics basics = Object.FindObjectOfType<Basics>();
        Run("wait 1");
        // Vector3 prints with two decimals. After 1 second cube A is at (-4, 2, 0) and cube B at
        // (0, 2, 0); at 2 seconds cube A is at (-2, 0, 0); at 7 seconds cube B is back at (0, 2,
        // 0).
        Assert.Equal("(-4.00, 2.00, 0.00)", basics.cubeA.position.ToString());
        Assert.Equal("(0.00, 2.00, 0.00)", basics.cubeB.position.ToString());
        Run("wait 1");
        Assert.Equal("(-2.00, 0.00, 0.00)", basics.cubeA.position.ToString());
        Run("wait 5");
        Assert.Equal("(0.00, 2.00, 0.00)", basics.cubeB.position.ToString());
    }
}
