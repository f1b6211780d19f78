/*
 * Plays the Game scene through the host's text commands and checks its rules from outside: waves,
 * saved upgrades, firing, movement, death and respawn, power-ups, scoring, drops and removal. Each
 * test clicks NewGame through Play, sometimes after writing a save, then drives time, axes, keys,
 * spawns and collisions with commands such as "wait", "axis", "key", "spawn", "hit" and "leave".
 * Results come from the returned screen text, from components fetched by object name, or from
 * counts of live objects with a given name, where "(Clone)" names count spawned instances.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameTests : Play
{
    [Fact]
    public void WavesSpawnHazardsAndShowTheWave ()
    {
        NewGame ();

        // After 14 s the first wave is expected to have spawned 20 small asteroids, and 1.1 s more
        // to show wave 2 with one more asteroid.
        Run ("wait 14");
        Assert.Equal (20, Count ("AsteroidSmall(Clone)"));

        Assert.Contains ("Score: 0 | Wave: 2", Run ("wait 1.1"));
        Assert.Equal (21, Count ("AsteroidSmall(Clone)"));
    }

    [Fact]
    public void SavedUpgradesTakeEffect ()
    {
        NewGame ("\"projectilesUnlocked\":true,\"projectilesLevel\":2,\"shiledUnlocked\":true,\"shieldLevel\":1,\"livesUnlocked\":true,\"damageLevel\":3,\"fireRateLevel\":4");

        GameController gameController = Get<GameController> ("GameController");
        PickupPlayer pickup = Get<PickupPlayer> ("Player");
        // Unlocked powers fill the first three of five slots, multi-shot, shield, then life;
        // p?.name keeps the empty slots as null.
        Assert.Equal (new[] { "PwrMultiShot", "PwrShield", "PwrLife", null, null }, gameController.unlockedPowers.Select (p => p?.name));
        Assert.Equal (3, gameController.damage);
        // fireRateLevel 4 is expected to give a 0.15 s interval, against the 0.35 the player
        // returns to when the fire-rate power ends in TimedPowerUpsLastTheirDurations.
        Assert.Equal (0.15f, gameController.fireRate, 0.0001f);
        // Order is damage, projectiles, fire rate, shield; the shield's 7 at level 1 is the figure
        // the shop shows for level 1 in MenuTests.
        Assert.Equal (new[] { 14, 11, 13, 7 }, new[] { pickup.damageDuration, pickup.projectilesDuration, pickup.fireRateDuration, pickup.shieldDuration });
    }

    [Fact]
    public void ShipFiresByItself ()
    {
        NewGame ();
        int before = Count ("Bolt(Clone)");

        // Ten more bolts in 3.6 s fits the base interval of 0.35 s, as ten intervals take 3.5 s.
        Run ("wait 3.6");

        Assert.Equal (before + 10, Count ("Bolt(Clone)"));
    }

    [Fact]
    public void AxesMoveTheShipInsideTheBoundary ()
    {
        NewGame ();
        Transform player = Find ("Player").transform;

        // Full right input for 0.5 s moves the ship 5 units, so 10 units a second, and tilts it to
        // -40 degrees about z; only the z part of the rotation is compared.
        Run ("axis Horizontal 1", "wait 0.5");
        Assert.Equal (5f, player.position.x, 0.01f);
        Assert.Equal (Quaternion.Euler (0, 0, -40).z, player.rotation.z, 0.0001f);

        // At that speed another second would carry the ship to x 15, so the ranges check it is
        // held near x 6 and z -4; the 0.21 margin is just over one 0.02 s frame of movement.
        Run ("axis Vertical -1", "wait 1");
        Assert.InRange (player.position.x, 6f, 6.21f);
        Assert.InRange (player.position.z, -4.21f, -4f);
        Assert.Equal (0f, player.position.y);
    }

    [Fact]
    public void DeathTakesALifeAndRespawnsWithAShield ()
    {
        NewGame ();
        GameObject player = Find ("Player");
        // The ship is moved off centre and given the damage power first, so the checks after
        // respawn show both are reset.
        Run ("axis Horizontal 1", "wait 0.3", "axis Horizontal 0", "spawn PwrDamage", "hit Player PwrDamage");

        string screen = Die ();
        Assert.Contains ("Lives: 0", screen);
        Assert.False (player.activeSelf);
        Assert.Equal (1, Count ("ExplosionPlayer(Clone)"));

        // Respawn is expected between 4.9 and 5.1 s after the death, at x 0 and z -4, shielded and
        // without the damage power.
        Run ("wait 4.9");
        Assert.False (player.activeSelf);
        Run ("wait 0.2");
        PlayerController pc = player.GetComponent<PlayerController> ();
        Assert.True (player.activeSelf);
        Assert.Equal (-4f, player.transform.position.z);
        Assert.Equal (0f, player.transform.position.x);
        Assert.True (pc.shieldActive);
        Assert.False (pc.damageActive);
    }

    [Fact]
    public void GameOverTurnsScoreIntoSavedCash ()
    {
        // Cash 10 plus the 1 point for one small asteroid gives the 11 shown on the game-over
        // screen and kept in the save file.
        NewGame ("\"cash\":10");
        Run ("spawn AsteroidSmall");
        Shoot ("AsteroidSmall");

        string screen = GameOver ();

        Assert.Contains ("Game Over!", screen);
        Assert.Contains ("Cash: 11", screen);
        Assert.EndsWith ("buttons: Restart Menu NewGame", screen);
        Assert.Contains ("\"cash\":11", System.IO.File.ReadAllText (saveFile));

        // R restarts straight from the game-over screen with the single starting life.
        screen = Run ("key R");
        Assert.DoesNotContain ("Game Over!", screen);
        Assert.Contains ("Lives: 1", screen);
    }

    [Theory]
    [InlineData ("Restart", "Game")]
    [InlineData ("NewGame", "Game")]
    [InlineData ("Menu", "Menu")]
    public void DeathMenuButtonsLoadTheirScene (string button, string scene)
    {
        NewGame ();
        GameOver ();

        string screen = Run ("click " + button);

        Assert.StartsWith ("== " + scene + " ==", screen);
        Assert.DoesNotContain ("Game Over!", screen);
    }

    [Fact]
    public void TimedPowerUpsLastTheirDurations ()
    {
        NewGame ();
        PlayerController pc = Get<PlayerController> ("Player");
        // While the fire-rate power lasts, the player fires at the GameController's rate instead
        // of its own.
        foreach (string power in new[] { "PwrSize", "PwrDamage", "PwrMultiShot", "PwrFireRate" })
        {
            Run ("spawn " + power, "hit Player " + power);
        }
        Assert.True (pc.sizeActive && pc.damageActive && pc.multiShot);
        Assert.Equal (Get<GameController> ("GameController").fireRate, pc.fireRate);

        // Expected end times: multi-shot and fire rate by 5 s, damage between 5 and 8 s, matching
        // the shop's level-0 damage duration of 8, and size between 8 and 30 s.
        Run ("wait 5");
        Assert.False (pc.multiShot);
        Assert.Equal (0.35f, pc.fireRate);
        Assert.True (pc.damageActive);
        Run ("wait 3");
        Assert.False (pc.damageActive);
        Assert.True (pc.sizeActive);
        Run ("wait 22");
        Assert.False (pc.sizeActive);
    }

    [Fact]
    public void StoredShieldIsSpentOnTheShieldButton ()
    {
        NewGame ();
        PlayerController pc = Get<PlayerController> ("Player");
        Image icon = Get<Image> ("ShieldIcon");

        // The first shield is stored and turns the icon green; a second one touched while a shield
        // is stored stays in the scene.
        Run ("spawn PwrShield", "hit Player PwrShield");
        Assert.Equal (Color.green, icon.color);
        Run ("spawn PwrShield", "hit Player PwrShield");
        Assert.Equal (1, Count ("PwrShield(Clone)"));

        // Spending the stored shield makes the next hit cost no life and leave the asteroid in
        // place; 4 s later the shield is off.
        Run ("key Shield");
        Assert.Equal (Color.white, icon.color);
        Assert.True (pc.shieldActive && pc.shield.activeSelf);
        string screen = Die ();
        Assert.Contains ("Lives: 1", screen);
        Assert.Equal (1, Count ("AsteroidSmall(Clone)"));

        Run ("wait 4");
        Assert.False (pc.shieldActive || pc.shield.activeSelf);
    }

    [Fact]
    public void ExtraLifeAddsALife ()
    {
        NewGame ();

        Assert.Contains ("Lives: 2", Run ("spawn PwrLife", "hit Player PwrLife"));
    }

    [Theory]
    [InlineData ("AsteroidSmall", 1)]
    [InlineData ("AsteroidMedium", 2)]
    [InlineData ("AsteroidBig", 3)]
    public void AsteroidsTakeAHitPerPointOfScore (string asteroid, int hits)
    {
        NewGame ();
        Run ("spawn " + asteroid);
        GameObject target = Find (asteroid + "(Clone)");

        // Every hit but the last leaves the asteroid; the last removes it, scores one point per
        // hit needed and leaves one explosion, and the removed object must compare equal to null.
        for (int i = 1; i < hits; i++)
        {
            Shoot (asteroid);
        }
        Assert.True (target != null);
        string screen = Shoot (asteroid);

        Assert.True (target == null);
        Assert.Contains ("Score: " + hits, screen);
        Assert.Equal (1, Count ("ExplosionAsteroid(Clone)"));
    }

    [Fact]
    public void EnemyShipKillsScoreAndDropEachUnlockedPower ()
    {
        // With all four timed powers unlocked, each may drop; a collision with the player removes
        // the enemy ship and leaves one enemy and two player explosions.
        NewGame ("\"damageUnlocked\":true,\"projectilesUnlocked\":true,\"fireRateUnlocked\":true,\"shiledUnlocked\":true");
        Run ("spawn EnemyShip", "hit Player EnemyShip");
        Assert.Equal (0, Count ("EnemyShip(Clone)"));
        Assert.Equal (1, Count ("ExplosionEnemy(Clone)"));
        Assert.Equal (2, Count ("ExplosionPlayer(Clone)"));

        // Seeding fixes the random draws that follow; 60 kills at 5 points each give 300, and the
        // drops left must include bombs and exactly the four unlocked powers.
        Random.InitState (2);
        for (int i = 0; i < 60; i++)
        {
            Run ("spawn EnemyShip");
            Shoot ("EnemyShip");
        }

        Assert.Contains ("Score: 300", Program.Screen ());
        Assert.NotEqual (0, Count ("Bomb(Clone)"));
        string[] drops = Host.Objects.Select (o => o.name).Where (n => n.StartsWith ("Pwr")).Distinct ().OrderBy (n => n).ToArray ();
        Assert.Equal (new[] { "PwrDamage(Clone)", "PwrFireRate(Clone)", "PwrMultiShot(Clone)", "PwrShield(Clone)" }, drops);
    }

    [Fact]
    public void BombExplodesOnThePlayer ()
    {
        NewGame ();

        Run ("spawn Bomb", "hit Player Bomb");

        Assert.Equal (0, Count ("Bomb(Clone)"));
        Assert.Equal (2, Count ("ExplosionPlayer(Clone)"));
    }

    [Fact]
    public void ShotsRemoveEachOther ()
    {
        NewGame ();
        Run ("spawn BoltRed");
        // The ship's own first shot is expected to exist already, so no Bolt is spawned here.
        GameObject bolt = Find ("Bolt(Clone)");
        GameObject red = Find ("BoltRed(Clone)");

        Run ("hit Bolt BoltRed");

        Assert.True (bolt == null && red == null);
    }

    [Fact]
    public void ThingsMoveAsTheirMoversSay ()
    {
        NewGame ();
        Run ("spawn AsteroidSmall", "spawn EnemyShipTwo", "spawn PwrLife", "spawn EnemyShip");
        Transform ship = Find ("EnemyShip(Clone)").transform;
        // Placed at x 3, right of the player's start at x 0, the enemy ship is expected to move
        // toward smaller x while its z velocity is -6.
        ship.position = new Vector3 (3, 0, 2);

        Run ("wait 1");
        Assert.Equal (20f, Get<Rigidbody> ("Bolt(Clone)").velocity.z);
        Assert.Equal (-5.125f, Get<Rigidbody> ("AsteroidSmall(Clone)").velocity.z, 0.0001f);
        Assert.Equal (-5f - 1f / 6, Get<Rigidbody> ("EnemyShipTwo(Clone)").velocity.z, 0.0001f);
        Assert.Equal (-6f, ship.GetComponent<Rigidbody> ().velocity.z);
        Assert.True (ship.GetComponent<Rigidbody> ().velocity.x < 0);
        Assert.InRange (Find ("PwrLife(Clone)").transform.forward.y, -1f, -0.99f);
        // A squared spin between 0.0001 and 25 means the asteroid turns, at no more than 5 radians
        // a second.
        Vector3 spin = Get<Rigidbody> ("AsteroidSmall(Clone)").angularVelocity;
        Assert.InRange (spin.x * spin.x + spin.y * spin.y + spin.z * spin.z, 0.0001f, 25f);

        // The shield is expected to stay level about z while the player tilts under right input.
        Run ("spawn PwrShield", "hit Player PwrShield", "key Shield", "axis Horizontal 1", "wait 0.2");
        Assert.NotEqual (0f, Find ("Player").transform.rotation.z);
        Assert.Equal (0f, Find ("Shield").transform.rotation.z, 0.00001f);
    }

    [Fact]
    public void EnemiesFireAfterTheDelayThenAtTheirRate ()
    {
        NewGame ();
        Run ("spawn EnemyShip");

        // The first enemy bolt comes between 0.4 and 0.6 s after spawning, with its sound played
        // once, the next within 1.5 s more; 0.6 s after EnemyShipTwo appears the count has grown
        // by two.
        Run ("wait 0.4");
        Assert.Equal (0, Count ("BoltEnemy(Clone)"));
        Run ("wait 0.2");
        Assert.Equal (1, Count ("BoltEnemy(Clone)"));
        Assert.Equal (1, Get<AudioSource> ("EnemyShip(Clone)").timesPlayed);
        Run ("wait 1.5");
        Assert.Equal (2, Count ("BoltEnemy(Clone)"));

        Run ("spawn EnemyShipTwo", "wait 0.6");
        Assert.Equal (4, Count ("BoltEnemy(Clone)"));
    }

    [Fact]
    public void LeavingTheBoundaryOrOutlivingRemoves ()
    {
        NewGame ();

        // Leaving the Boundary removes an asteroid at once; an asteroid explosion goes between 1.9
        // and 2.1 s after it appears.
        Run ("spawn AsteroidSmall", "leave Boundary AsteroidSmall");
        Assert.Equal (0, Count ("AsteroidSmall(Clone)"));

        Run ("spawn ExplosionAsteroid", "wait 1.9");
        Assert.Equal (1, Count ("ExplosionAsteroid(Clone)"));
        Run ("wait 0.2");
        Assert.Equal (0, Count ("ExplosionAsteroid(Clone)"));
    }

    [Fact]
    public void BackgroundScrollsAndWraps ()
    {
        NewGame ();

        Run ("wait 10");

        // The background scrolls at -0.25 a second, wrapping over 30 units from z -20; C#'s %
        // keeps a negative sign, so 30 is added and % applied again: at time 10, -2.5 becomes
        // 27.5, giving z 7.5.
        double offset = ((Time.time * -0.25) % 30 + 30) % 30;
        Vector3 position = Find ("Background").transform.position;
        Assert.Equal (-20 + offset, position.z, 0.001);
        Assert.Equal (-10f, position.y);
    }
}
