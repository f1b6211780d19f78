/*
 * Tests that start a game, drive it with scripted commands and check its gameplay rules. The rules
 * covered are which hazards each wave spawns, how spawn wait shrinks, which shot power-ups choose,
 * how multishot spreads, power timers, extra lives, red-shot damage, power drops and asteroid
 * splits. Each test calls NewGame first, sometimes with a save fragment in JSON. It then sends
 * commands through Run and checks the scene's objects or counts. Tests whose outcome depends on a
 * random roll seed Unity's Random first so they give the same result each run.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RuleTests : Play
{
    [Theory]
    [InlineData (3, "AsteroidMedium AsteroidSmall")]
    [InlineData (5, "AsteroidBig AsteroidMedium AsteroidSmall")]
    [InlineData (7, "AsteroidBig AsteroidMedium AsteroidSmall EnemyShip")]
    [InlineData (10, "AsteroidBig AsteroidMedium AsteroidSmall EnemyShip EnemyShipTwo")]
    public void TheHazardPoolWidensWithTheWave (int wave, string pool)
    {
        NewGame ();
        Get<GameController> ("GameController").wave = wave;
        // The seed fixes which hazards appear during the 11-second wait, so the expected pool for
        // each wave depends on this value.
        Random.InitState (2);

        Run ("wait 11");

        // Removes the "(Clone)" suffix from spawned names, then drops duplicates and sorts by
        // name. Spawn order therefore doesn't matter, and wave 3 gives "AsteroidMedium
        // AsteroidSmall".
        string[] hazards = Host.Objects.Where (o => o.tag == "Enemy").Select (o => o.name.Replace ("(Clone)", "")).Distinct ().OrderBy (n => n).ToArray ();
        Assert.Equal (pool, string.Join (" ", hazards));
    }

    /// <summary>
    /// Wave 5 at 0.5 drops by a tenth to 0.4. Wave 5 at 0.1 stays at 0.1 because it is not above a
    /// tenth, and wave 4 leaves it unchanged.
    /// </summary>
    [Theory]
    [InlineData (5, 0.5f, 0.4f)]
    [InlineData (5, 0.1f, 0.1f)]
    [InlineData (4, 0.5f, 0.5f)]
    public void SpawnWaitDropsEveryFifthWaveWhileAboveATenth (int wave, float spawnWait, float after)
    {
        NewGame ();
        GameController gameController = Get<GameController> ("GameController");
        gameController.wave = wave;
        gameController.spawnWait = spawnWait;

        Run ("wait 12");

        // Uses a tolerance because 0.5 minus 0.1 in float is not exactly 0.4.
        Assert.Equal (after, gameController.spawnWait, 0.0001f);
    }

    [Theory]
    [InlineData ("PwrDamage", "BoltRed(Clone)")]
    [InlineData ("PwrSize", "BoltBig(Clone)")]
    [InlineData ("PwrDamage PwrSize", "BoltBigRed(Clone)")]
    public void PowersChooseTheShot (string powers, string shot)
    {
        NewGame ();
        // Each power is picked up in turn, so they stack, and "PwrDamage PwrSize" expects the
        // combined BoltBigRed shot.
        foreach (string power in powers.Split (' '))
        {
            Run ("spawn " + power, "hit Player " + power);
        }

        Run ("wait 0.4");

        Assert.NotEqual (0, Count (shot));
    }

    [Theory]
    [InlineData (2, -0.5f, -0.8f)]
    [InlineData (3, -0.8f, -0.5f)]
    public void MultiShotFiresTwoOrThreeByLevel (int level, float used, float unused)
    {
        NewGame ("\"projectilesUnlocked\":true,\"projectilesLevel\":" + level);
        Run ("spawn PwrMultiShot", "hit Player PwrMultiShot", "wait 0.4");

        // Level 2 must include x = -0.5 but not -0.8. Level 3 is the reverse and also needs 0 and
        // 0.8, giving a three-shot spread of -0.8, 0 and 0.8.
        float[] xs = Host.Objects.Where (o => o.name == "Bolt(Clone)").Select (o => o.transform.position.x).ToArray ();

        Assert.Contains (used, xs);
        Assert.DoesNotContain (unused, xs);
        Assert.Equal (level >= 3, xs.Contains (0f) && xs.Contains (0.8f));
    }

    [Fact]
    public void ASecondPickUpRestartsTheTimer ()
    {
        NewGame ();
        PlayerController pc = Get<PlayerController> ("Player");

        // The second pick-up comes 20 s after the first, and the power is still active 20 s later.
        // It is off 10.2 s after that, so the timer counts from the second pick-up.
        Run ("spawn PwrSize", "hit Player PwrSize", "wait 20", "spawn PwrSize", "hit Player PwrSize", "wait 20");
        Assert.True (pc.sizeActive);
        Run ("wait 10.2");
        Assert.False (pc.sizeActive);
    }

    [Fact]
    public void AnExtraLifeDelaysGameOverAndJumpRestarts ()
    {
        NewGame ();
        Run ("spawn PwrLife", "hit Player PwrLife");

        Assert.DoesNotContain ("Game Over!", GameOver ());
        Run ("wait 9.5");
        Assert.Contains ("Game Over!", Die ());

        // Unity's overloaded == reports a destroyed object as null, so the old controller being
        // null shows that Jump rebuilt the game.
        GameController old = Get<GameController> ("GameController");
        string screen = Run ("key Jump");
        Assert.True (old == null);
        Assert.DoesNotContain ("Game Over!", screen);
    }

    [Theory]
    [InlineData ("AsteroidMedium", 1)]
    [InlineData ("AsteroidBig", 2)]
    public void RedShotsDealTheControllersDamage (string asteroid, int hits)
    {
        NewGame ();
        Run ("spawn " + asteroid);
        GameObject target = Find (asteroid + "(Clone)");

        // Fires one red shot fewer than needed and checks the asteroid survives, then the last
        // shot must destroy it.
        for (int i = 1; i < hits; i++)
        {
            Shoot (asteroid, "BoltRed");
        }
        Assert.True (target != null);
        Shoot (asteroid, "BoltRed");

        Assert.True (target == null);
    }

    [Theory]
    [InlineData ("\"damageUnlocked\":true", 6, "PwrDamage(Clone)", 1)]
    [InlineData ("\"damageUnlocked\":true", 1, "PwrDamage(Clone)", 0)]
    [InlineData ("\"livesUnlocked\":true,\"livesLevel\":1", 22, "PwrLife(Clone)", 0)]
    [InlineData ("\"livesUnlocked\":true,\"livesLevel\":2", 22, "PwrLife(Clone)", 1)]
    public void KillsRollForAnUnlockedPower (string save, int seed, string power, int drops)
    {
        NewGame (save);
        Run ("spawn AsteroidSmall", "spawn Bolt");

        // Seeding right before the hit fixes the drop roll. With the same seed 22, lives level 2
        // drops a life and level 1 does not.
        Random.InitState (seed);
        Run ("hit Bolt AsteroidSmall");

        Assert.Equal (drops, Count (power));
    }

    [Theory]
    [InlineData ("Bolt", 5, 1)]
    [InlineData ("Bolt", 1, 0)]
    [InlineData ("BoltRed", 5, 0)]
    public void OnlyAPlainShotKillSplitsTheBigAsteroid (string shot, int seed, int splits)
    {
        NewGame ();
        Run ("spawn AsteroidBig");
        Shoot ("AsteroidBig", shot);
        // A plain Bolt needs one more shot than BoltRed before the killing one.
        if (shot == "Bolt")
        {
            Shoot ("AsteroidBig", shot);
        }

        // With seed 5, a plain kill splits into one small asteroid, while seed 1 gives none. A red
        // kill with seed 5 gives none either.
        Random.InitState (seed);
        Shoot ("AsteroidBig", shot);

        Assert.Equal (0, Count ("AsteroidBig(Clone)"));
        Assert.Equal (splits, Count ("AsteroidSmall(Clone)"));
    }
}
