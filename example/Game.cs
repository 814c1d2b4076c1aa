/*
 * Drives the game from typed commands. Start hands GameScene.Build to Host.Scene under the name
 * Game, loads that scene and calls Host.Run with a sixtieth of a second. Do splits a line into a
 * command word and an optional number, then calls the same method the matching button or control
 * would. It runs the host one more sixtieth of a second and returns Screen's text. If a command
 * names something not present now, the resulting null, index or argument error becomes a short
 * message. Screen reports the open menu, the player's health, the coins and every non-empty Text.
 */
using System;
using System.Globalization;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// The host's part: starts the scene and turns typed commands into the player's touches, clicks
/// and keys, each calling what the scene's button would call.
/// </summary>
public static class Game
{
    public static void Start()
    {
        Host.Scene("Game", GameScene.Build);
        SceneManager.LoadScene("Game");
        Host.Run(1 / 60f);
    }

    public static string Do(string line)
    {
        // Empty entries are dropped, so extra spaces make no empty words; a blank line gives the
        // command "" and falls to the help text.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string command = words.Length > 0 ? words[0] : "";
        // The second word is read as an invariant-culture float, or 0 when it is missing or not a
        // number: "buy 2" gives 2 and "page x" gives 0; index commands truncate, so "buy 1.9"
        // picks index 1.
        float n = words.Length > 1 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float v) ? v : 0;
        AimingController aiming = GamePlayManager.instance.ragdollPlayer.GetComponent<AimingController>();
        try
        {
            switch (command)
            {
                case "play": BaseMenu.instance.StatePlay(); break;
                case "shop": BaseMenu.instance.StateShop(); break;
                case "main": BaseMenu.instance.StateMain(); break;
                case "page": Object.FindObjectOfType<ShopMenu>().ClickPage((int)n); break;
                // N indexes the array FindObjectsOfType returns; an N past its end raises
                // IndexOutOfRangeException, which the catch below turns into the message.
                case "buy": Object.FindObjectsOfType<ShopBusterCell>()[(int)n].ClickBuyEquip(); break;
                case "gift": Object.FindObjectOfType<DiamondsGiftButton>().ClickGift(); break;
                case "video": Object.FindObjectOfType<GameOverMenu>().ClickRewardedVideo(); break;
                case "restart": Object.FindObjectOfType<GameOverMenu>().ClickRestart(); break;
                case "rate": Object.FindObjectOfType<GameOverMenu>().ClickRateGame(); break;
                case "facebook": Object.FindObjectOfType<GameOverMenu>().ClickFacebook(); break;
                // The number is the angle in degrees from the help text; the second argument is
                // always 1.
                case "aim": aiming.Aiming(n, 1); break;
                case "shoot": aiming.Shoot(); break;
                case "buster": Object.FindObjectsOfType<ButtonBuster>()[(int)n].Click(); break;
                // The key name is parsed ignoring case; a missing name throws
                // IndexOutOfRangeException and an unknown one ArgumentException, and both are
                // caught.
                case "key": Host.Press(Enum.Parse<KeyCode>(words[1], true)); break;
                // Wait runs the host for the given seconds and returns at once, without the extra
                // sixtieth of a second the other commands get.
                case "wait": Host.Run(n); return Screen();
                default: return "commands: play, shop, page N, buy N, main, gift, video, aim DEG, shoot, buster N, restart, rate, facebook, key K, wait SECONDS";
            }
        }
        catch (Exception e) when (e is NullReferenceException || e is IndexOutOfRangeException || e is ArgumentException)
        {
            // Unity's FindObjectOfType gives null when no active object of that type exists, so a
            // menu that is hidden surfaces here as a NullReferenceException.
            return "that is not on the screen now";
        }
        // Runs the host one step before reading the screen, so the state the command produced is
        // what gets reported.
        Host.Run(1 / 60f);
        return Screen();
    }

    /// <summary>What the screen shows: the open menu, the player's health, the coins and each Text shown.</summary>
    public static string Screen()
    {
        BaseMenu menu = BaseMenu.instance;
        // Checked in this order; when none of main, shop and play is active, the screen reads game
        // over.
        string screen = menu.mainMenu.activeSelf ? "main" : menu.shopMenu.activeSelf ? "shop" : menu.playMenu.activeSelf ? "play" : "game over";
        Ragdoll player = GamePlayManager.instance.ragdollPlayer;
        var text = new StringBuilder($"screen: {screen}   health: {player.health}/{player.maxHealth}   coins: {CoinsManager.instance.countCoins}");
        // FindObjectsOfType lists only active labels, and the check below skips labels whose text
        // is empty.
        foreach (Text label in Object.FindObjectsOfType<Text>())
            if (label.text != "")
                text.Append($"\n  {label.name}: {label.text}");
        return text.ToString();
    }
}
