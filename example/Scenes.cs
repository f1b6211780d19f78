// The host's part: the Menu and Game scenes, built in code with the project's own components, as
// the Unity editor would have laid them out.
using System;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// A fresh world with both scenes registered and the Menu loaded and started.
    /// </summary>
    public static void Load ()
    {
        // Reset also empties the scene list, so a second call to Load registers Menu and Game
        // again at build indexes 0 and 1 rather than appending them after the old ones.
        Host.Reset ();
        Host.AddScene ("Menu", Menu);
        Host.AddScene ("Game", Game);
        // Index 0 is Menu because it was added first. The builder runs with Awake held back, so
        // every field wired in Menu is set before any script's Awake.
        Host.LoadScene (0);
        // One frame runs the Starts of the Menu scripts, so the first screen the host prints shows
        // what those Starts have set.
        Host.Frame ();
    }

    static void Menu ()
    {
        Make ("SaveControl", "SaveControl").AddComponent<SaveControl> ();
        GameObject manager = Make ("MenuManager", "MenuManager");
        MenuManagerScript menu = manager.AddComponent<MenuManagerScript> ();
        UpgradesManagerScript upgrades = manager.AddComponent<UpgradesManagerScript> ();
        // These assignments come after AddComponent, yet the scripts see them in Awake, because
        // Awake waits until the builder returns.
        menu.mainMenuObj = Make ("MainMenu");
        menu.shopObjs = Make ("Shop");

        Click (menu.mainMenuObj, "NewGame", () => menu.NewGame ("Game"));
        // The shop opens first and then getLevels is called on the same object that holds all the
        // shop labels.
        Click (menu.mainMenuObj, "Upgrades", () => { menu.UpgradesOpen (); upgrades.getLevels (); });
        Click (menu.mainMenuObj, "Quit", menu.EndGame);

        upgrades.cashText = Label (menu.shopObjs, "Cash");
        upgrades.damageText = Label (menu.shopObjs, "Damage");
        upgrades.damageCostText = Label (menu.shopObjs, "DamageCost");
        upgrades.projectilesText = Label (menu.shopObjs, "Projectiles");
        upgrades.projectilesCostText = Label (menu.shopObjs, "ProjectilesCost");
        upgrades.fireRateText = Label (menu.shopObjs, "FireRate");
        upgrades.fireRrateCostText = Label (menu.shopObjs, "FireRateCost");
        upgrades.shieldText = Label (menu.shopObjs, "Shield");
        upgrades.shieldCostText = Label (menu.shopObjs, "ShieldCost");
        upgrades.livesText = Label (menu.shopObjs, "Lives");
        upgrades.livesCostText = Label (menu.shopObjs, "LivesCost");

        Click (menu.shopObjs, "BuyDamage", upgrades.upgradeDamage);
        Click (menu.shopObjs, "BuyProjectiles", upgrades.upgradeProjectiles);
        Click (menu.shopObjs, "BuyFireRate", upgrades.upgradeFireRate);
        Click (menu.shopObjs, "BuyShield", upgrades.upgradeShield);
        Click (menu.shopObjs, "BuyLives", upgrades.upgradeLives);
        // The levels are saved before MenuOpen runs, in the same click.
        Click (menu.shopObjs, "Back", () => { upgrades.saveLevels (); menu.MenuOpen (); });
        // The shop is deactivated last, so its labels and buttons are wired while active but stay
        // inactive in the hierarchy. The host neither lists nor clicks them, and their Awake
        // waits, until the shop is activated.
        menu.shopObjs.SetActive (false);
    }

    static void Game ()
    {
        // Explosions are prefabs, so they sit outside the scene. Only their instantiated copies
        // run DestroyByTime, which is given a lifetime of 2.
        GameObject explosionAsteroid = Explosion ("ExplosionAsteroid");
        GameObject explosionEnemy = Explosion ("ExplosionEnemy");
        GameObject explosionPlayer = Explosion ("ExplosionPlayer");

        // The two player shots share the tag "Bolt" and the two red ones share "Bolt Red", so
        // scripts that compare tags cannot tell big from small.
        GameObject bolt = Shot ("Bolt", "Bolt");
        GameObject boltBig = Shot ("BoltBig", "Bolt");
        GameObject boltRed = Shot ("BoltRed", "Bolt Red");
        GameObject boltBigRed = Shot ("BoltBigRed", "Bolt Red");
        GameObject boltEnemy = Prefab ("BoltEnemy", "BoltEnemy");
        // The sign is opposite to the 20 that Shot gives the player's bolts.
        boltEnemy.AddComponent<Mover> ().speed = -20;

        GameObject asteroidSmall = Asteroid ("AsteroidSmall");
        asteroidSmall.AddComponent<DestroyAsteroid> ().explosion = explosionAsteroid;
        GameObject asteroidMedium = Asteroid ("AsteroidMedium");
        asteroidMedium.AddComponent<DestroyAsteroidMedium> ().explosion = explosionAsteroid;
        GameObject asteroidBig = Asteroid ("AsteroidBig");
        DestroyAsteroidBig big = asteroidBig.AddComponent<DestroyAsteroidBig> ();
        big.explosion = explosionAsteroid;
        // The small asteroid prefab lies outside the big asteroid's hierarchy. A clone of the big
        // one therefore still refers to the prefab itself, not to a copy.
        big.asteroidSmall = asteroidSmall;

        GameObject bomb = Prefab ("Bomb", "Enemy");
        bomb.AddComponent<BombScript> ().playerExplosion = explosionPlayer;
        bomb.AddComponent<Mover> ().speed = -5;

        GameObject enemyShip = Prefab ("EnemyShip", "Enemy");
        Hazard (enemyShip, explosionEnemy, explosionPlayer, bomb);
        EvasiveManeuver maneuver = enemyShip.AddComponent<EvasiveManeuver> ();
        // Each call builds a new Boundary with the same limits.
        maneuver.boundary = PlayArea ();
        maneuver.smoothing = 7.5f;
        maneuver.tilt = 10;
        maneuver.maneuverTime = new Vector2 (1, 2);
        maneuver.maneuverWait = new Vector2 (1, 2);
        Done_WeaponController weapon = enemyShip.AddComponent<Done_WeaponController> ();
        weapon.shot = boltEnemy;
        // ShotSpawn is a child of the prefab, so Instantiate copies it. The copied weapon's
        // shotSpawn then points at the clone's own child, one unit behind it on z.
        weapon.shotSpawn = Make ("ShotSpawn", "Untagged", enemyShip, 0, -1).transform;
        weapon.fireRate = 1.5f;
        weapon.delay = 0.5f;
        // The stub AudioSource only counts calls to Play.
        enemyShip.AddComponent<AudioSource> ();

        GameObject enemyShipTwo = Prefab ("EnemyShipTwo", "Enemy");
        Hazard (enemyShipTwo, explosionEnemy, explosionPlayer, bomb);
        enemyShipTwo.AddComponent<MoverEnemy> ();
        WeaponControllerTwo weaponTwo = enemyShipTwo.AddComponent<WeaponControllerTwo> ();
        weaponTwo.shot = boltEnemy;
        weaponTwo.shotSpawn = Make ("ShotSpawnLeft", "Untagged", enemyShipTwo, -0.5f, -1).transform;
        weaponTwo.shotSpawn2 = Make ("ShotSpawnRight", "Untagged", enemyShipTwo, 0.5f, -1).transform;
        weaponTwo.fireRate = 1.5f;
        weaponTwo.delay = 0.5f;

        GameObject pwrSize = Power ("PwrSize");
        GameObject pwrDamage = Power ("PwrDamage");
        GameObject pwrMultiShot = Power ("PwrMultiShot");
        GameObject pwrFireRate = Power ("PwrFireRate");
        GameObject pwrShield = Power ("PwrShield");
        GameObject pwrLife = Power ("PwrLife");

        GameObject gameControllerObj = Make ("GameController", "GameController");
        GameController gameController = gameControllerObj.AddComponent<GameController> ();
        gameController.spawnValues = new Vector3 (6, 0, 16);
        gameController.startWait = 1;
        gameController.waveWait = 4;
        // Both enemy ship prefabs sit in the same array as the three asteroid prefabs.
        gameController.asteroids = new[] { asteroidSmall, asteroidMedium, asteroidBig, enemyShip, enemyShipTwo };
        gameController.powers = new[] { pwrSize, pwrDamage, pwrMultiShot, pwrFireRate, pwrShield, pwrLife };
        gameController.damagePwr = pwrDamage;
        gameController.projectilesPwr = pwrMultiShot;
        gameController.fireRatePwr = pwrFireRate;
        gameController.shieldPwr = pwrShield;
        gameController.livesPwr = pwrLife;
        // The spawn point is at (0, 0, -4), the same place the player starts.
        gameController.spawnPoint = Make ("SpawnPoint", "Untagged", null, 0, -4).transform;
        // These labels have no parent and stay active, so Screen shows each of them whenever its
        // text is not empty.
        gameController.scoreText = Label (null, "Score");
        gameController.livesText = Label (null, "Lives");
        gameController.gameOverText = Label (null, "GameOver");
        gameController.restartText = Label (null, "Restart");
        gameController.cashText = Label (null, "Cash");

        GameObject deathMenu = Make ("DeathMenu");
        DeathMenuController death = deathMenu.AddComponent<DeathMenuController> ();
        ButtonNewGame buttonNewGame = deathMenu.AddComponent<ButtonNewGame> ();
        // All three buttons stay inactive with DeathMenu until something activates it; only then
        // can the host list or click them.
        Click (deathMenu, "Restart", death.Restart);
        Click (deathMenu, "Menu", () => death.BackToMenu ("Menu"));
        // Click returns the Button it made, so the script gets the very button it handles.
        buttonNewGame.newGameBtn = Click (deathMenu, "NewGame", () => buttonNewGame.NewGame ("Game"));
        deathMenu.SetActive (false);
        gameController.deathBtns = deathMenu;

        // The same Image goes to both PlayerController and PickupPlayer.
        Image shieldIcon = Make ("ShieldIcon").AddComponent<Image> ();
        // z = -4 is the lower edge of PlayArea.
        GameObject player = Make ("Player", "Player", null, 0, -4);
        player.AddComponent<Rigidbody> ();
        player.AddComponent<Collider> ();
        PlayerController pc = player.AddComponent<PlayerController> ();
        pc.speed = 10;
        pc.tilt = 4;
        pc.boundary = PlayArea ();
        pc.shot = bolt;
        pc.shotBig = boltBig;
        pc.shotRed = boltRed;
        pc.shotBigRed = boltBigRed;
        // As a child, the shield follows the player. Its world position is the player's position
        // plus the player's rotation applied to its local offset.
        pc.shield = Make ("Shield", "Untagged", player);
        pc.shield.AddComponent<ShieldRotation> ();
        // For example, with the player at (0, 0, -4) and no rotation, this spawn is at (0, 0,
        // -2.75) in the world. The four side spawns sit at x ±0.5 and ±0.8, one unit ahead of the
        // player.
        pc.shotSpawn = Make ("ShotSpawn", "Untagged", player, 0, 1.25f).transform;
        pc.shotSpawnLeft1 = Make ("ShotSpawnLeft1", "Untagged", player, -0.5f, 1).transform;
        pc.shotSpawnRight1 = Make ("ShotSpawnRight1", "Untagged", player, 0.5f, 1).transform;
        pc.shotSpawnLeft2 = Make ("ShotSpawnLeft2", "Untagged", player, -0.8f, 1).transform;
        pc.shotSpawnRight2 = Make ("ShotSpawnRight2", "Untagged", player, 0.8f, 1).transform;
        pc.playerExplosion = explosionPlayer;
        pc.shieldImage = shieldIcon;
        player.AddComponent<PickupPlayer> ().shieldImage = shieldIcon;
        gameController.player = player;
        gameController.pc = pc;

        // The boundary has a Collider but no Rigidbody, and it stays at the origin.
        GameObject boundary = Make ("Boundary", "Boundary");
        boundary.AddComponent<Collider> ();
        boundary.AddComponent<DestroyByBoundary> ();
        Done_BGScroller scroller = Make ("Background").AddComponent<Done_BGScroller> ();
        scroller.scrollSpeed = -0.25f;
        scroller.tileSizeZ = 30;
    }

    /// <summary>
    /// An object at (x, 0, z), under parent where one is given.
    /// </summary>
    static GameObject Make (string name, string tag = "Untagged", GameObject parent = null, float x = 0, float z = 0)
    {
        // The GameObject constructor adds the object to the host's list, so prefabs made here are
        // registered too.
        GameObject o = new GameObject (name) { tag = tag };
        if (parent != null)
        {
            // The parent is set while the object is still at the origin. The next line then makes
            // (x, 0, z) relative to the parent. In the other order, the parent setter would
            // convert the offset as a world position.
            o.transform.parent = parent.transform;
        }
        // y is always 0.
        o.transform.localPosition = new Vector3 (x, 0, z);
        return o;
    }

    static Text Label (GameObject parent, string name)
    {
        return Make (name, "Untagged", parent).AddComponent<Text> ();
    }

    static Button Click (GameObject parent, string name, Action onClick)
    {
        // onClick is assigned directly, and the host calls it when a "click" names this object.
        Button button = Make (name, "Untagged", parent).AddComponent<Button> ();
        button.onClick = onClick;
        return button;
    }

    static GameObject Prefab (string name, string tag)
    {
        GameObject o = Make (name, tag);
        // The object is marked before its components are added, so AddComponent sends them no
        // Awake. Outside a scene build, this holds too.
        Host.MarkPrefab (o);
        // With a Rigidbody, clones move by their velocity each frame; with a Collider, they can
        // take contacts the host delivers.
        o.AddComponent<Rigidbody> ();
        o.AddComponent<Collider> ();
        return o;
    }

    static GameObject Shot (string name, string tag)
    {
        GameObject shot = Prefab (name, tag);
        shot.AddComponent<Mover> ().speed = 20;
        shot.AddComponent<BoltBoltCollision> ();
        return shot;
    }

    static GameObject Asteroid (string name)
    {
        GameObject asteroid = Prefab (name, "Enemy");
        asteroid.AddComponent<MoverAsteroid> ();
        asteroid.AddComponent<RandomRotator> ().tumble = 5;
        return asteroid;
    }

    static void Hazard (GameObject ship, GameObject explosion, GameObject playerExplosion, GameObject bomb)
    {
        DestroyByContact contact = ship.AddComponent<DestroyByContact> ();
        contact.explosion = explosion;
        contact.playerExplosion = playerExplosion;
        contact.bomb = bomb;
    }

    static GameObject Power (string name)
    {
        // The tag equals the name, so PwrShield is tagged "PwrShield".
        GameObject power = Prefab (name, name);
        power.AddComponent<Mover> ().speed = -3;
        power.AddComponent<RotatePwr> ();
        return power;
    }

    static GameObject Explosion (string name)
    {
        // Unlike Prefab, this gives no Rigidbody or Collider, so a contact with an explosion is
        // refused.
        GameObject explosion = Make (name);
        Host.MarkPrefab (explosion);
        explosion.AddComponent<DestroyByTime> ().lifetime = 2;
        return explosion;
    }

    static Boundary PlayArea ()
    {
        // The x limits match the ±6 of spawnValues. zMin equals the player's starting z.
        return new Boundary { xMin = -6, xMax = 6, zMin = -4, zMax = 8 };
    }
}
