/*
 * The tests start Main Game and wait for the hatch. They then put fish, tanks, shells, the king
 * jellyfish or an extra item against the head with Touch and check the worm's counters, health,
 * face, sounds and pooled effects over the simulated frames that follow. The random seed fixed by
 * the base class makes each spawn repeat from run to run. Only the wanted object is kept active,
 * so no other pooled thing can touch the head or be counted.
 */
using System;
using System.Linq;
using CacingBesarAlaska;
using UnityEngine;
using Xunit;

public class EatingTests : Game
{
    // Spawns fish away from the worm until one of the kind asked for is in play.
    private static FishPrefab SpawnFish(Func<FishPrefab, bool> kind)
    {
        // Each round hides the whole pool, spawns at ten to the right of the head and one up, and
        // keeps looking until the random spawn gives the asked-for kind.
        FishPrefab fish = null;
        while (!fish)
        {
            foreach (FishPrefab other in Pool<FishPrefab>(Fish.Instance)) other.gameObject.SetActive(false);
            Fish.Instance.InstantiateFish(Head.position.x + 10, 1);
            fish = Pool<FishPrefab>(Fish.Instance).FirstOrDefault(kind);
        }
        // Deactivates every other fish so that only the chosen one can reach the head or show up
        // in Pool.
        foreach (FishPrefab other in Pool<FishPrefab>(Fish.Instance)) other.gameObject.SetActive(other == fish);
        return fish;
    }

    /// <summary>
    /// Treats a fish whose box collider is 1.2 wide as the exploding kind; the comparison is exact,
    /// so the prefab value must match it to the bit.
    /// </summary>
    private static bool Exploding(FishPrefab fish) => fish.GetComponent<BoxCollider>().size.x == 1.2f;

    /// <summary>
    /// Any other fish spawned below a height of one counts as a walking fish.
    /// </summary>
    private static bool Walking(FishPrefab fish) => !Exploding(fish) && fish.transform.position.y < 1;

    [Fact]
    public void EatenFishCountsBleedsRefillsHungerAndChews()
    {
        Hatched();
        // Half hungry before the bite, so the refill shows as 0.5 rising to 0.8, compared to one
        // decimal.
        Snake.hungry.Value = 0.5f;
        FishPrefab fish = SpawnFish(Walking);
        Vector3 where = fish.transform.position;
        // Touch returns what the next frame printed; the AudioSource prints each clip it plays by
        // name.
        Assert.Contains("Sound: Bite", Touch(fish.transform));
        Assert.False(fish.gameObject.activeInHierarchy);
        Assert.Equal(1, Snake.item[0]);
        Assert.Equal(1, Snake.combo.Value);
        Assert.Equal(0.8f, Snake.hungry.Value, 1);
        // Eating leaves two blood splashes where the fish stood, found within 0.01 of its last
        // position.
        Assert.Equal(2, Pool<Transform>(Blood.Instance).Count(b => Vector3.Distance(b.position, where) < 0.01f));
        // While chewing, the face shows "Face 1"; within 0.4 seconds it is back to "Face 0".
        Assert.Equal("Face 1", CacingFaceView.Instance.spriteRenderer.sprite.name);
        Run("wait 0.4");
        Assert.Equal("Face 0", CacingFaceView.Instance.spriteRenderer.sprite.name);

        for (int i = 0; i < 3; i++) Touch(SpawnFish(Walking).transform);
        // Four fish in all bring the size to 5, with one body part per unit of size.
        Assert.Equal(5, Snake.size.Value);
        Assert.Equal(5, UnityEngine.Object.FindObjectOfType<SnakeView>().bodyParts.Count);
        // From 0.8, three more fish would overshoot, so hunger must stop at 1.
        Assert.Equal(1f, Snake.hungry.Value, 1);
    }

    [Fact]
    public void ExplodingFishExplodesAtItsXAndShakesTheCamera()
    {
        Hatched();
        FishPrefab fish = SpawnFish(Exploding);
        Transform camera = EarthquakeManager.Instance.transform;
        Vector3 rest = camera.localPosition;
        // The exploding fish counts in item[1] rather than item[0], and its explosion is placed at
        // the head's x, where Touch put it.
        Assert.Contains("Sound: Explosion Hit", Touch(fish.transform));
        Assert.Equal(1, Snake.item[1]);
        Assert.Equal(Head.position.x, Pool<Transform>(Explosion.Instance).Single().position.x);
        // The camera leaves its rest position while shaking and returns exactly to it within 0.6
        // seconds, by which time the explosion is back in its pool.
        Assert.NotEqual(rest, camera.localPosition);
        Run("wait 0.6");
        Assert.Equal(rest, camera.localPosition);
        Assert.Empty(Pool<Transform>(Explosion.Instance));
    }

    [Fact]
    public void NearbyRunableFishFleeFromTheWorm()
    {
        Hatched();
        FishPrefab fish = SpawnFish(Exploding);
        // Head stopped 2.5 to the left of the fish; half a second later the gap is over 3.3, so
        // the fish moved at least 0.8 away if the head stayed put.
        Head.GetComponent<Rigidbody>().velocity = Vector3.zero;
        Head.position = fish.transform.position + new Vector3(-2.5f, 0, 0);
        Run("wait 0.5");
        Assert.True(fish.transform.position.x - Head.position.x > 3.3f);
    }

    [Fact]
    public void TanksFaceTheWormFireShellsAndCountWhenEaten()
    {
        Hatched();
        while (Pool<TankPrefab>(Tank.Instance).Length == 0) Tank.Instance.InstantiateTank(Head.position.x, 1);
        TankPrefab tank = Pool<TankPrefab>(Tank.Instance)[0];
        tank.transform.position = new Vector3(Head.position.x - 8, tank.transform.position.y, 0);
        Run("wait 0.02");
        // A tank with the worm 8 to its left turns to scale x -1; with the worm to its right it
        // turns back to 1, each within one frame.
        Assert.Equal(-1, tank.transform.localScale.x);
        tank.transform.position = new Vector3(Head.position.x + 8, tank.transform.position.y, 0);
        Run("wait 0.02");
        Assert.Equal(1, tank.transform.localScale.x);
        string output = Run("wait 2");
        Assert.Contains("Sound: Explosion Strike", output);
        // Within two seconds it fires; the shell is either still in flight or has already
        // exploded.
        Assert.True(Pool<Transform>(TankBullet.Instance).Length > 0 || output.Contains("Sound: Explosion Hit"));
        Assert.Contains("Sound: Explosion Hit", Run("wait 1"));

        Touch(tank.transform);
        // A tank that is eaten counts in item[3] and leaves play.
        Assert.Equal(1, Snake.item[3]);
        Assert.False(tank.gameObject.activeInHierarchy);
    }

    [Fact]
    public void ShellThatTouchesTheWormCostsTwentyAndExplodes()
    {
        Hatched();
        TankBullet.Instance.InstantiateTankBullet(Head.position.x - 10, 1);
        Transform shell = Pool<Transform>(TankBullet.Instance)[0];
        // The shell is stopped and put on the head, so the next frame's overlap is the hit: health
        // goes from 100 to 80 and one Explosion2 appears.
        shell.GetComponent<Rigidbody>().velocity = Vector3.zero;
        shell.position = Head.position;
        Run("wait 0.02");
        Assert.Equal(80, Snake.health.Value);
        Assert.False(shell.gameObject.activeInHierarchy);
        Assert.Single(Pool<Transform>(Explosion2.Instance));
    }

    [Fact]
    public void KingJellyfishStrikesAndEndsAfterThreeHits()
    {
        Hatched();
        KingJellyfish jellyfish = UnityEngine.Object.FindObjectOfType<SpawnManager>().kingJellyfish;
        Assert.True(jellyfish.gameObject.activeInHierarchy);
        Run("wait 3.9");
        Head.GetComponent<Rigidbody>().velocity = Vector3.zero;
        // After about four seconds from the start, the head waits under the jellyfish at -2.5; its
        // strike lands within half a second, taking health from 100 to 60.
        Head.position = new Vector3(jellyfish.transform.position.x, -2.5f, 0);
        Assert.Contains("Sound: Lightning", Run("wait 0.5"));
        Assert.Equal(60, Snake.health.Value);

        for (int hit = 0; hit < 3; hit++)
        {
            Touch(jellyfish.transform);
            // Moving the head away for a frame ends the overlap, so the next Touch begins a new
            // one and raises OnTriggerEnter again; without this, the later hits would not count.
            Head.position += new Vector3(5, 0, 0);
            Run("wait 0.02");
        }
        Assert.False(jellyfish.gameObject.activeInHierarchy);
        Assert.Equal(1, Snake.item[4]);
    }

    [Fact]
    public void KingJellyfishEndedMidStrikeComesBackWithoutItsLightning()
    {
        Hatched();
        KingJellyfish jellyfish = UnityEngine.Object.FindObjectOfType<SpawnManager>().kingJellyfish;
        string output = "";
        while (!output.Contains("Sound: Lightning")) output += Run("wait 0.02");
        for (int hit = 0; hit < 3; hit++)
        {
            Touch(jellyfish.transform);
            Head.position += new Vector3(5, 0, 0);
            Run("wait 0.02");
        }
        Assert.False(jellyfish.gameObject.activeInHierarchy);
        Run("wait 1");

        // The next stretch calls it up again.
        Head.position = new Vector3(20, -2.5f, 0);
        Run("wait 0.02");
        Assert.True(jellyfish.gameObject.activeInHierarchy);
        int health = Snake.health.Value;
        Head.position = new Vector3(jellyfish.transform.position.x, -2.5f, 0);
        Run("wait 0.02");
        Assert.Equal(health, Snake.health.Value);
        Assert.False(Active("Electric1") || Active("Electric2"));
    }

    [Fact]
    public void ExtraItemsHealSpeedUpAndShield()
    {
        Hatched();
        ExtraItem item = UnityEngine.Object.FindObjectOfType<SpawnManager>().extraItem;
        Action<int> take = type =>
        {
            // Re-initialises the one extra item ten to the right of the head until its random
            // sprite is the asked-for type.
            do
            {
                item.gameObject.SetActive(false);
                item.Init(Head.position.x + 10, 2);
            } while (item.sprRdr.sprite.name != "Extra Item " + type);
            Assert.Contains("Sound: Get Extra Item", Touch(item.transform));
        };

        Snake.health.Value = 10;
        take(0);
        // From 10, the first heal gives 76; the second stops at the maximum of 100.
        Assert.Equal(76, Snake.health.Value);
        take(0);
        Assert.Equal(100, Snake.health.Value);

        take(1);
        // Type 1 triples acceleration from 15 to 45 and shows the speed particles, both gone
        // within 7 seconds.
        Assert.Equal(45, Snake.acceleration.Value);
        Assert.True(Active("Speed Particle"));
        Run("wait 7");
        Assert.Equal(15, Snake.acceleration.Value);
        Assert.False(Active("Speed Particle"));

        take(2);
        int health = Snake.health.Value;
        Snake.GetHit(20);
        // Type 2 shields: a hit of 20 is ignored and the face is tinted blue-violet, until 15
        // seconds later, when hits count again.
        Assert.Equal(health, Snake.health.Value);
        Assert.Equal(new Color(0.5f, 0.5f, 1), CacingFaceView.Instance.spriteRenderer.color);
        Run("wait 15");
        health = Snake.health.Value;
        Snake.GetHit(20);
        Assert.Equal(health - 20, Snake.health.Value);
    }
}
