/*
 * Drives the Menu scene through the host: starting a game, swapping menu and shop panels,
 * quitting, showing and buying upgrades, and keeping SaveControl's data in the save file and
 * across scenes. Each test starts in Play's fresh folder with the Menu loaded and checks the
 * screen text of the last command.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class MenuTests : Play
{
    [Fact]
    public void NewGameReloadsTheSaveAndOpensTheGame ()
    {
        // NewGame reads the save again, so the shared SaveControl.sc and the GameController both
        // hold its cash.
        string screen = NewGame ("\"cash\":7");

        Assert.StartsWith ("== Game ==", screen);
        Assert.Equal (7, SaveControl.sc.cash);
        Assert.Equal (7, Get<GameController> ("GameController").cash);
    }

    [Fact]
    public void ShopAndMenuPanelsSwap ()
    {
        string shop = Run ("click Upgrades");
        string menu = Run ("click Back");

        Assert.EndsWith ("buttons: BuyDamage BuyProjectiles BuyFireRate BuyShield BuyLives Back", shop);
        Assert.EndsWith ("buttons: NewGame Upgrades Quit", menu);
    }

    [Fact]
    public void QuitStopsTheHost ()
    {
        // Output is restored in finally so a throwing Main still gives Console back; the Upgrades
        // line after Quit must not run, so no BuyDamage appears.
        StringWriter output = new StringWriter ();
        TextWriter stdout = Console.Out;
        Console.SetIn (new StringReader ("click Quit\nclick Upgrades\n"));
        Console.SetOut (output);
        try
        {
            Program.Main ();
        }
        finally
        {
            Console.SetOut (stdout);
        }

        Assert.True (Application.quitRequested);
        Assert.DoesNotContain ("BuyDamage", output.ToString ());
    }

    [Fact]
    public void ShopShowsTheSave ()
    {
        Save ("\"cash\":40,\"shiledUnlocked\":true,\"shieldLevel\":2,\"livesUnlocked\":true,\"livesLevel\":4");

        string screen = Run ("click Upgrades");

        Assert.Contains ("Cash: 40", screen);
        // Each entry shows level and figures, then next cost and level; the shield cost is the
        // saved 5, and lives at cap 4 show MAX.
        Assert.Contains ("Shield: 2 | Duration: 10\n5 : 2", screen);
        Assert.Contains ("Lives: 4 | Drop Rate: 3x\nMAX : 4", screen);
        Assert.Contains ("Damage: 0 | Duration: 8 | Damage Boost: 1\n10 : 0", screen);
    }

    [Fact]
    public void BuyingTakesTheCostOnlyWithEnoughCash ()
    {
        Save ("\"cash\":15");
        Run ("click Upgrades");

        // With 15 cash the 50-cost lives buy is refused; damage takes 10 and raises its cost to
        // 11, which 5 cannot pay, so the repeat changes nothing.
        string poor = Run ("click BuyLives");
        string bought = Run ("click BuyDamage");
        string again = Run ("click BuyDamage");

        Assert.Contains ("Cash: 15", poor);
        Assert.Contains ("Lives: 0 | Drop Rate: 1x\n50 : 0", poor);
        Assert.Contains ("Cash: 5", bought);
        Assert.Contains ("Damage: 1 | Duration: 10 | Damage Boost: 1\n11 : 1", bought);
        Assert.Equal (bought, again);
    }

    [Theory]
    [InlineData ("BuyDamage", 10, 3)]
    [InlineData ("BuyProjectiles", 20, 4)]
    [InlineData ("BuyFireRate", 30, 4)]
    [InlineData ("BuyShield", 5, 5)]
    [InlineData ("BuyLives", 50, 4)]
    public void EachBuyCostsOneMoreUpToTheCap (string button, int cost, int cap)
    {
        Save ("\"cash\":1000");
        Run ("click Upgrades");

        // One click beyond the cap, which must be refused; Range(cost, cap) sums the cap costs,
        // e.g. BuyDamage 10 + 11 + 12 = 33, leaving 967.
        string screen = Run (Enumerable.Repeat ("click " + button, cap + 1).ToArray ());

        int spent = Enumerable.Range (cost, cap).Sum ();
        Assert.Contains ("Cash: " + (1000 - spent), screen);
        Assert.Contains ("MAX : " + cap, screen);
    }

    [Fact]
    public void PurchasesAreKeptInTheSaveFile ()
    {
        Save ("\"cash\":5");
        Run ("click Upgrades", "click BuyShield", "click Back");
        Assert.Contains ("\"shieldLevel\":1", File.ReadAllText (saveFile));

        // Scenes.Load reloads the world, so the 0 cash, shield level 1 and next cost 6 must come
        // from the file.
        Scenes.Load ();
        string screen = Run ("click Upgrades");

        Assert.Contains ("Cash: 0", screen);
        Assert.Contains ("Shield: 1 | Duration: 7\n6 : 1", screen);
    }

    [Fact]
    public void SaveControlRoundTripsEveryFieldAndOutlivesScenes ()
    {
        SaveControl sc = SaveControl.sc;
        // Each public int or bool field gets a distinct value, i + 1 or true, then is zeroed
        // before Load, so a field Save or Load skips fails the check.
        FieldInfo[] fields = typeof (SaveControl).GetFields ().Where (f => f.FieldType == typeof (int) || f.FieldType == typeof (bool)).ToArray ();
        Func<FieldInfo, int, object> value = (f, i) => f.FieldType == typeof (bool) ? i > 0 : i;
        for (int i = 0; i < fields.Length; i++)
        {
            fields[i].SetValue (sc, value (fields[i], i + 1));
        }
        sc.Save ();
        foreach (FieldInfo f in fields)
        {
            f.SetValue (sc, value (f, 0));
        }
        sc.Load ();

        Assert.All (fields.Select ((f, i) => (f, i)), p => Assert.Equal (value (p.f, p.i + 1), p.f.GetValue (sc)));

        Run ("click NewGame");
        SceneManager.LoadScene ("Menu");
        // LoadScene acts at the end of a frame, so frames are run before the checks; cash 1 is the
        // value given to the first field GetFields returned.
        Host.Frame ();
        Host.Frame ();

        Assert.Same (sc, SaveControl.sc);
        Assert.Equal (1, Count ("SaveControl"));
        Assert.Equal (1, sc.cash);
    }

    [Fact]
    public void WithNoSaveFileLoadChangesNothing ()
    {
        // With no save file, Load must leave this 3; the shop still lists a 30 cost at level 0.
        SaveControl.sc.cash = 3;

        string screen = Run ("click Upgrades");

        Assert.Contains ("Cash: 3", screen);
        Assert.Contains ("30 : 0", screen);
    }
}
