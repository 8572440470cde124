/*
 * The tests run the console example end to end: each one feeds command lines through Console
 * input, runs Program.Main until that input ends, and then checks the printed screens and the
 * saved PlayerPrefs values. PlayerPrefs persists in its file between Run calls within a test, so a
 * first Run acts as a first launch, and later Runs see what it saved plus anything the test set in
 * between. Reaching a public method by "call" lets a test drive popups and rewards that have no
 * button in the scene.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

// One class, so that the tests, which share the stand-in's static state, run one at a time.
public class GameTests
{
    public GameTests()
    {
        // xUnit builds a new instance for each test, so every test starts from empty prefs, that
        // is, from a first launch.
        PlayerPrefs.DeleteAll();
    }

    // Starts the example with these commands and gives all that it printed.
    static string Run(params string[] commands)
    {
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        // The commands are joined by newlines, and Main returns once the reader is exhausted.
        Console.SetIn(new StringReader(string.Join("\n", commands)));
        Program.Main();
        // Carriage returns are removed so that the expected strings, written with \n alone, match
        // on any platform.
        return output.ToString().Replace("\r", "");
    }

    static string LastScreen(string output)
    {
        // Main prints at least one screen, after the load, so the "--" marker is always found.
        return output.Substring(output.LastIndexOf("--\n"));
    }

    [Fact]
    public void FirstLaunchSeedsAndASecondLoadKeepsWhatWasSaved()
    {
        string screen = Run();
        Assert.Contains("Menu/MenuLevel: 1\nMenu/MenuLives: 5\n", screen);
        Assert.Equal(100, PlayerPrefs.GetInt("InGameCoins"));
        // Changing LifeCount between launches checks that the second launch reads it back without
        // seeding again, while the coin count stays at 100.
        PlayerPrefs.SetInt("LifeCount", 3);
        Assert.Contains("Menu/MenuLives: 3\n", Run());
        Assert.Equal(100, PlayerPrefs.GetInt("InGameCoins"));
    }

    [Fact]
    public void PlayOpensTheLevelScreen()
    {
        string screen = LastScreen(Run("click PlayButton"));
        Assert.Contains("LevelScreen/Coins: 100 Coins\nLevelScreen/Lives: 5\nLevelScreen/NextLife: FULL LIFE, Enjoy !\n", screen);
        Assert.DoesNotContain("Menu/", screen);
    }

    [Fact]
    public void MoreGamesShowsTheInterstitial()
    {
        Assert.Contains("ad: Chartboost interstitial at Default\nsound: click\n", Run("click MoreGamesButton"));
    }

    [Fact]
    public void RateFacebookAndMailOpenTheirAddresses()
    {
        string output = Run("click RateButton", "click FacebookButton", "click MailButton");
        Assert.Contains("open: market://details?id=com.example.IQtrivia\n", output);
        Assert.Contains("open: https://www.facebook.com/ExampleGameStudio\n", output);
        Assert.Contains("open: mailto:support@studio.example?subject=Support%20for%20", output);
        // The expected device part is escaped with the same call on the same SystemInfo values, so
        // the assertion holds on any machine.
        Assert.Contains("%20%26%20False%20Facts%20" + Uri.EscapeDataString(SystemInfo.operatingSystem + " " + SystemInfo.deviceModel) + "\n", output);
    }

    [Fact]
    public void ReloadWipesWhatWasSaved()
    {
        // A plain launch is run first so that its saved values exist; the two keys set next then
        // have to be wiped by the Reload button along with them.
        Run();
        PlayerPrefs.SetInt("LifeCount", 2);
        PlayerPrefs.SetInt("Level3Unlocked", 1);
        Assert.Contains("Menu/MenuLives: 5\n", LastScreen(Run("click ReloadButton")));
        Assert.False(PlayerPrefs.HasKey("Level3Unlocked"));
    }

    [Fact]
    public void LockedLevelsAreGreyAndUnlockedOnesShowTheirStars()
    {
        PlayerPrefs.SetInt("Level3Unlocked", 1);
        PlayerPrefs.SetInt("Level3StarCount", 2);
        string screen = LastScreen(Run("click PlayButton"));
        // The expected order is creation order: Level2 and Level4 are locked and grey, and Level3
        // shows only two of its three stars, Star3 being hidden.
        Assert.Contains("LevelScreen/Level2 disabled RGBA(0.5, 0.5, 0.5, 1)\nLevelScreen/Level3\nLevelScreen/Level3/Star1\nLevelScreen/Level3/Star2\nLevelScreen/Level4 disabled", screen);
        Assert.DoesNotContain("Level1/Star", screen);
    }

    [Fact]
    public void ALevelClickOpensThePopUpOrWithNoLifeTheShop()
    {
        PlayerPrefs.SetInt("Level7Unlocked", 1);
        string screen = LastScreen(Run("click PlayButton", "click Level7"));
        // The doubled backslashes are the \n that ShowScreen writes in place of each newline in a
        // Text.
        Assert.Contains("LevelInformer/InformerLevel: Level 7\nLevelInformer/InformerTarget: Target\\nClear 9 Questions\nLevelInformer/InformerLives: Betting 1 Life to Play\nLevelInformer/InformerInfo: 10 Answers : 3 Stars \\n9 Answers: 2 Stars\\n8 Answers : 1 Star\nLevelInformer/InformerPlay\nLevelInformer/InformerClose\n", screen);
        Assert.Equal(1, PlayerPrefs.GetInt("MaxFailedAnswer"));

        PlayerPrefs.SetInt("LifeCount", 0);
        // The second Run sees the prefs left by the first, with only LifeCount set to zero.
        screen = LastScreen(Run("click PlayButton", "click Level1"));
        Assert.Contains("Shop\n", screen);
        Assert.DoesNotContain("LevelInformer", screen);
    }

    [Fact]
    public void CloseHidesThePopUp()
    {
        Assert.DoesNotContain("LevelInformer", LastScreen(Run("click PlayButton", "click Level1", "click InformerClose")));
    }

    [Fact]
    public void PlayTakesALifeAndShowsTheLevelsFirstQuestion()
    {
        PlayerPrefs.SetInt("Level4Unlocked", 1);
        string screen = LastScreen(Run("click PlayButton", "click Level4", "click InformerPlay"));
        Assert.Contains("PlayScene/Question: " + File.ReadAllLines("Resources/Questions.txt")[30] + "\n", screen);
        Assert.DoesNotContain("LevelScreen", screen);
        Assert.Equal(4, PlayerPrefs.GetInt("LifeCount"));
    }

    [Fact]
    public void LivesRefillOnTheTimer()
    {
        Run();
        PlayerPrefs.SetInt("LifeCount", 4);
        string output = Run("click PlayButton", "wait 2", "wait 300");
        // The countdown line is looked for anywhere in the output, here the screen after the
        // two-second wait; the full refill is checked on the last screen, after 300 more seconds.
        Assert.Contains("LevelScreen/Lives: 4\nLevelScreen/NextLife: NEXT LIFE IN - 04:59\n", output);
        Assert.Contains("LevelScreen/Lives: 5\nLevelScreen/NextLife: FULL LIFE, Enjoy !\n", LastScreen(output));

        // Above five, as after lives granted while full, the timer gives none.
        PlayerPrefs.SetInt("LifeCount", 7);
        // Seven lives, less the one taken by InformerPlay, give six, and 301 seconds of waiting
        // leave six.
        Run("click PlayButton", "click Level1", "click InformerPlay", "wait 301");
        Assert.Equal(6, PlayerPrefs.GetInt("LifeCount"));
    }

    [Fact]
    public void BackReturnsToTheMenuWithAnInterstitial()
    {
        string output = Run("click PlayButton", "click BackButton");
        // The click sound is printed before the interstitial line.
        Assert.Contains("sound: click\nad: UM_AdManager interstitial\n", output);
        Assert.Contains("Menu/MenuLives: 5\n", LastScreen(output));
        Assert.DoesNotContain("LevelScreen", LastScreen(output));
    }

    [Fact]
    public void PopUpInformerFillsItsPopUps()
    {
        // The quoted arguments reach each method as single words, and "True" is converted to the
        // bool that SetActive takes.
        string output = Run("call LevelInformer SetActive True", "call GameManager LevelFailed \"Level 2\" Failed \"0 Lives\" \"Try again\"",
            "call GameManager OutOfCoins \"No coins\"", "call GameManager OutOfMoves \"No moves\"", "call Shop SetActive True", "call GameManager PurchaseMessage \"Coins added\"");
        Assert.Contains("LevelInformer/InformerLevel: Level 2\nLevelInformer/InformerTarget: Failed\nLevelInformer/InformerLives: 0 Lives\nLevelInformer/InformerInfo: Try again\nLevelInformer/InformerBack\nLevelInformer/InformerClose\n", output);
        Assert.Contains("SmallPopUp: No coins\n", output);
        Assert.Contains("SmallPopUp: No moves\n", output);
        // The coins sound comes right before a screen marker, so it is the last line printed by
        // the PurchaseMessage command.
        Assert.Contains("sound: coins added\n--\n", output);
        Assert.Contains("PurchasePopUp\nPurchasePopUp/PurchaseText: Coins added\n", LastScreen(output));
        Assert.DoesNotContain("Shop", LastScreen(output));
    }

    [Fact]
    public void TheCoinRewardAddsItsCoinsAndCountsThemUp()
    {
        Run();
        // Activating CoinReward adds its 50 coins to the 100 seeded by the first Run at once,
        // while the counter on that screen is still empty.
        string output = Run("call CoinReward SetActive True");
        Assert.Equal(150, PlayerPrefs.GetInt("InGameCoins"));
        Assert.Contains("CoinReward/CoinCount: \n", output);
        output = Run("call CoinReward SetActive True", "wait 2");
        Assert.Contains("CoinReward/CoinCount: 50\n", LastScreen(output));
        // Within this second Run, the AdsManager ad line must appear exactly once.
        Assert.Single(output.Split('\n'), l => l == "ad: AdsManager ads");
    }
}
