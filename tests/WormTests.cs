/*
 * Steers, hurts and feeds the worm in Main Game and checks movement, the camera, air and landing,
 * hunger, health, combo display and upgrade effects.
 */
using System.Linq;
using CacingBesarAlaska;
using UnityEngine;
using Xunit;

public class WormTests : Game
{
    private static SnakeView View => Object.FindObjectOfType<SnakeView>();

    [Fact]
    public void StickSteersTheHeadOnlyAfterTheHatch()
    {
        Start("Main Game");
        // Before the hatch the stick is ignored: x stays at 0 to one decimal. After 1.1 seconds it
        // steers, with body parts following 0.5 apart and the camera rig matching the head's x.
        Run("stick 1 0", "wait 0.5");
        Assert.Equal(0f, Head.position.x, 1);
        Run("stick 0 0", "wait 0.6", "stick 1 0", "wait 1");
        Assert.True(Head.position.x > 3);
        for (int a = 1; a < View.bodyParts.Count; a++)
            Assert.Equal(0.5f, Vector3.Distance(View.bodyParts[a - 1].position, View.bodyParts[a].position), 2);
        Assert.Equal(Head.position.x, GameObject.Find("Camera Rig").transform.position.x);
    }

    [Fact]
    public void BreakingTheSurfaceSwitchesToAirAndLandingEndsTheCombo()
    {
        Hatched();
        Rigidbody rb = Head.GetComponent<Rigidbody>();
        Run("stick 0 1");
        while (Head.position.y <= -0.5f) Run("wait 0.02");
        Assert.True(rb.useGravity);
        Assert.Equal(0.5f, GameObject.Find("Camera Rig").transform.position.y);
        Assert.Single(Pool<ParticleSystem>(Sand.Instance));
        Snake.combo.Value = 3;

        // In the air the camera follows the head's height; landing below -0.5 turns gravity off,
        // resets the combo to 0 and throws sand near the head.
        Run("stick 0 0", "wait 0.5");
        Assert.True(Head.position.y > 0.5f);
        Assert.Equal(Head.position.y, GameObject.Find("Camera Rig").transform.position.y);
        while (Head.position.y > -0.5f) Run("wait 0.02");
        Assert.False(rb.useGravity);
        Assert.Equal(0, Snake.combo.Value);
        Assert.Contains(Pool<ParticleSystem>(Sand.Instance), p => Mathf.Abs(p.transform.position.x - Head.position.x) < 0.5f);
    }

    [Fact]
    public void TravellingBringsNewFishAndTanksIntoPlayToEat()
    {
        Hatched();
        FishPrefab[] first = Pool<FishPrefab>(Fish.Instance);
        TankPrefab[] firstTanks = Pool<TankPrefab>(Tank.Instance);
        Run("stick 1 0");
        // Travels right for at most 40 half-second waits, twenty seconds, until a tank not in the
        // first set appears.
        for (int i = 0; i < 40 && !Pool<TankPrefab>(Tank.Instance).Except(firstTanks).Any(); i++) Run("wait 0.5");
        Assert.NotEmpty(Pool<TankPrefab>(Tank.Instance).Except(firstTanks));
        FishPrefab fish = Pool<FishPrefab>(Fish.Instance).Except(first).First();
        Assert.True(Mathf.Abs(fish.transform.position.x - Head.position.x) < 30);

        Touch(fish.transform);
        Assert.Equal(1, Snake.item.Sum());
    }

    [Fact]
    public void HungerDrainsFasterThenStarvingCostsHealthWithAFlash()
    {
        Hatched();
        // Drain is measured from one to two seconds after the hatch and again from four to five;
        // the later drain is larger.
        Run("wait 1");
        float early = Snake.hungry.Value;
        Run("wait 1");
        float drainEarly = early - Snake.hungry.Value;
        Run("wait 2");
        float late = Snake.hungry.Value;
        Run("wait 1");
        Assert.True(late - Snake.hungry.Value > drainEarly);
        Assert.Equal(Snake.hungry.Value, GameObject.Find("barHungry").transform.localScale.x);

        string output = "";
        while (!output.Contains("Sound: Punch")) output += Run("wait 0.02");
        Assert.Equal(85, Snake.health.Value);
        Assert.Equal(0.85f, GameObject.Find("barHealth").transform.localScale.x);
        Assert.Equal(Color.red, GameObject.Find("laper1Img").GetComponent<UnityEngine.UI.Image>().color);
        Run("wait 0.6");
        Assert.Equal(Color.white, GameObject.Find("laper1Img").GetComponent<UnityEngine.UI.Image>().color);
    }

    [Fact]
    public void HealthBelowZeroEndsTheRunButZeroDoesNot()
    {
        Hatched();
        // 100 damage leaves health at exactly 0 and the worm alive. After the flash, one more
        // point makes it -1, which kills it.
        Snake.GetHit(100);
        Assert.False(Snake.isDead);
        Run("wait 0.3");
        Snake.GetHit(1);
        Assert.True(Snake.isDead);
        Assert.Equal("Face 5", CacingFaceView.Instance.spriteRenderer.sprite.name);
        Assert.True(Active("deadMenuGmb") && !Active("liveMenuGmb"));
    }

    [Fact]
    public void HitsDuringTheFlashAreIgnored()
    {
        Hatched();
        Snake.GetHit(20);
        // The second hit lands during the flash and is ignored; 0.3 seconds later hits count
        // again.
        Snake.GetHit(20);
        Assert.Equal(80, Snake.health.Value);
        Run("wait 0.3");
        Snake.GetHit(20);
        Assert.Equal(60, Snake.health.Value);
    }

    [Fact]
    public void ComboShowsFromTwoHidesAfterThreeSecondsAndNgamukjirFromFive()
    {
        Hatched();
        Snake.combo.Value = 1;
        Assert.False(Active("comboTxt"));
        Snake.combo.Value = 2;
        Assert.Equal("2 COMBRO", Text("comboTxt"));
        Run("wait 1.5");
        // Raising the combo to 3 at 1.5 seconds restarts the three-second timer, so the text still
        // shows at 3.1 seconds and is gone by 4.6.
        Snake.combo.Value = 3;
        Run("wait 1.6");
        Assert.True(Active("comboTxt"));
        Run("wait 1.5");
        Assert.False(Active("comboTxt"));

        // Reaching 5 plays Lightning at once, inside the setter, and shows Ngamukjir for less than
        // 1.6 seconds.
        Assert.Contains("Sound: Lightning", Output(() => Snake.combo.Value = 5));
        Assert.True(Active("Ngamukjir"));
        Run("wait 1.6");
        Assert.False(Active("Ngamukjir"));
    }

    [Fact]
    public void UpgradeLevelsSetHealthSpeedAndTheHungerDrain()
    {
        Persistence.health.Value = 2;
        Persistence.speed.Value = 3;
        Persistence.hungry.Value = 0;
        Hatched();
        // Health level 2 gives a maximum of 200 and starts full; speed level 3 gives an
        // acceleration of 36.
        Assert.Equal(200, Snake.healthMax);
        Assert.Equal(200, Snake.health.Value);
        Assert.Equal(36, View.acceleration);
        Run("wait 5");
        float hungryAtLevel0 = Snake.hungry.Value;

        Persistence.hungry.Value = 7;
        Hatched();
        Run("wait 5");
        // After the same five seconds, level 7 leaves more hunger than level 0, so higher levels
        // drain it more slowly.
        Assert.True(Snake.hungry.Value > hungryAtLevel0);
    }
}
