/*
 * Tests the game end to end by typing commands through Program.Command and checking the printed
 * lines, the active objects and the values in _DataManager. Every test starts with Play, which
 * resets the console output, PlayerPrefs, time scale and volume and restarts at the menu, so no
 * test depends on another. Levels are reached through the menu's level buttons. GameObject.Find
 * sees only active objects, so Assert.Null also means hidden.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;
using Xunit;

// The engine's state is static.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    /// <summary>Starts the game anew, types the lines and returns what it printed.</summary>
    static StringWriter output;

    static string Play(params string[] lines)
    {
        // A new writer each time, so output holds only this game; the static field also collects
        // lines printed by later Program.Command calls, which tests reading output.ToString() rely
        // on.
        output = new StringWriter();
        Console.SetOut(output);
        PlayerPrefs.DeleteAll();
        Time.timeScale = 1;
        AudioListener.volume = 1;
        // Queues scene 0 and runs one frame, which destroys whatever the last test left and builds
        // the menu.
        Program.Start();
        foreach (string line in lines)
        {
            Program.Command(line);
        }
        return output.ToString();
    }

    /// <summary>Plays the level at the index, chosen in the menu.</summary>
    static string PlayLevel(int index, params string[] lines)
    {
        // Five seconds cover the loading, which the test below shows finishing between 4.4 and 4.6
        // seconds.
        return Play(new[] { "click Menu OnLoadLevelButtonClick " + index, "wait 5" }.Concat(lines).ToArray());
    }

    static Transform At(string name)
    {
        // Throws NullReferenceException when no active object has the name.
        return GameObject.Find(name).transform;
    }

    static string Text(string name)
    {
        return GameObject.Find(name).GetComponent<Text>().text;
    }

    [Fact]
    public void MenuOpens()
    {
        string output = Play();
        Assert.Contains("Achievement: <ACHIEVEMENT_ID_FIRST_START>", output);
        Assert.NotNull(GameObject.Find("Bikes"));
        Assert.NotNull(GameObject.Find("0"));
        Assert.NotNull(GameObject.Find("Particles0"));
        Assert.NotNull(GameObject.Find("Selected"));
        Assert.Null(GameObject.Find("Buy"));
        Assert.Equal("0", Text("Cash"));
        Selection_Script bikes = Object.FindObjectOfType<Selection_Script>();
        Assert.Equal("0", bikes.priceText.text);
        Assert.Equal("Watch To Unlock: 0", bikes.VideoText.text);
    }

    [Fact]
    public void LevelsPanelBackAndLoading()
    {
        Play("click Menu OnNextButtonClick");
        Assert.NotNull(GameObject.Find("Levels"));
        Assert.Null(GameObject.Find("Bikes"));

        // Each Play restarts the game, so this run begins again at the menu.
        string output = Play("click Menu OnNextButtonClick", "click Menu OnBackButtonClick");
        Assert.Contains("Ad: interstitial", output);
        Assert.Null(GameObject.Find("Levels"));
        Assert.NotNull(GameObject.Find("Bikes"));

        output = Play("click Menu OnLoadLevelButtonClick 2", "wait 3");
        Assert.Contains("Ad: video", output);
        // The 3 s wait runs 192 frames of 1/64 s, after which the bar is half full; precision 2
        // compares after rounding to two decimals.
        Assert.Equal(0.5f, GameObject.Find("LoadingBar").GetComponent<Image>().fillAmount, 2);
        Assert.Equal("50.3", Text("LoadingText"));
        // At 4.4 s the menu is still loaded; by 4.6 s index 2 has opened Level3.
        Program.Command("wait 1.4");
        Assert.NotNull(GameObject.Find("Menu"));
        Program.Command("wait 0.2");
        Assert.Null(GameObject.Find("Menu"));
        Assert.NotNull(GameObject.Find("Level3"));
    }

    [Fact]
    public void LevelStartsWithTheSelectedBikeAtTheSpawn()
    {
        PlayLevel(4, "wait 3");
        Assert.Equal(GameObject.Find("Spawn").transform.position, GameObject.Find("Bike0").transform.position);
        Assert.Equal(4, _DataManager.instance.CurrentActiveLevel);
        // Level5's Timer starts at 30 + 10 × 4 = 70 seconds and is expected to have counted down
        // to 67, printed as minutes and seconds.
        Assert.Equal(67, GameObject.Find("Level5").GetComponent<_Levels>().Timer);
        Assert.Equal("1 : 07", Text("Timer"));
        Assert.Null(GameObject.Find("Level1"));
    }

    [Fact]
    public void CheckPointBecomesTheRespawnPoint()
    {
        PlayLevel(0, "enter CheckPoint1");
        Assert.Null(GameObject.Find("CheckPoint1"));
        // CheckPoint1 sits at x = 100, so the respawn point moves there from the spawn at (10, 1,
        // 0).
        Assert.Equal(new Vector3(100, 0, 0), _GameManager.instance.currentCheckPoint.position);
    }

    [Fact]
    public void FinishPaysTheBonusesAndFreezesTime()
    {
        string output = PlayLevel(0, "wait 2", "enter Finish");
        Assert.Null(GameObject.Find("HUD"));
        Assert.Equal("Time Bonus: 280", Text("TimeBonus"));
        Assert.Equal("Level Clear Bonus: 500", Text("ClearBonus"));
        // The total is the sum 280 + 500, and the coins rise by the same 780 from the 0 that Play
        // resets them to.
        Assert.Equal("Total Bonus: 780", Text("TotalBonus"));
        Assert.Equal(780, _DataManager.instance.TotalCoins);
        Assert.Contains("Score: 1560", output);
        Assert.Equal(1, _DataManager.instance.CurrentActiveLevel);
        Assert.Equal(1, _DataManager.instance.TotalUnlockedLevels);
        // The panel reaches full size within 0.5 s while time still runs; by 0.8 s the time scale
        // is 0.
        Program.Command("wait 0.5");
        Assert.Equal(1, At("LevelComplete").localScale.x);
        Assert.Equal(1, Time.timeScale);
        Program.Command("wait 0.3");
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void AchievementsAfterLevelsSixAndTenThenTheWrap()
    {
        PlayLevel(5, "enter Finish", "click GUI OnHomeButtonClick", "click Menu OnLoadLevelButtonClick 9", "wait 5", "enter Finish");
        Assert.Contains("Achievement: <ACHIEVEMENT_ID_LEVEL_5>", output.ToString());
        Assert.Contains("Achievement: <ACHIEVEMENT_ID_LEVEL_10_A>\nAchievement: <ACHIEVEMENT_ID_LEVEL_10_B>\nAchievement: <ACHIEVEMENT_ID_LEVEL_10_C>", output.ToString());
        // Finishing index 9, the last of ten, wraps the active level to 0, while
        // TotalUnlockedLevels is expected to be 6, not 10.
        Assert.Equal(0, _DataManager.instance.CurrentActiveLevel);
        Assert.Equal(6, _DataManager.instance.TotalUnlockedLevels);
        // Replay reopens Level10, the level just played, though CurrentActiveLevel is now 0.
        Program.Command("click GUI OnReplayButtonClick");
        Assert.NotNull(GameObject.Find("Level10"));
    }

    [Fact]
    public void CrashAndSaveMeAtTheSpawnThenAtTheCheckPoint()
    {
        PlayLevel(0);
        // First with no checkpoint reached, then after the first one.
        foreach (string checkPoint in new[] { "", "enter CheckPoint1" })
        {
            // The blank first command does nothing, so the first pass tests the spawn point.
            Program.Command(checkPoint);
            Vector3 respawn = _GameManager.instance.currentCheckPoint.position;
            // The bike is moved, tilted and sped up so the checks below show that saving resets
            // all three.
            At("Bike0").position = new Vector3(150, -5, 0);
            At("Bike0").rotation.z = 1;
            GameObject.Find("Bike0").GetComponent<RCC_CarControllerV3>().speed = 40;
            Program.Command("enter Water");
            // DeathPoint hides the bike, so it is not found until SaveMe brings it back.
            Assert.Null(GameObject.Find("Bike0"));
            Assert.NotNull(GameObject.Find("SaveMePanel"));
            Program.Command("click SaveMe OnSaveMeButtonClick");
            Assert.Null(GameObject.Find("SaveMePanel"));
            Assert.Equal(respawn, At("Bike0").position);
            Assert.Equal(Quaternion.identity, At("Bike0").rotation);
            Assert.Equal(0, GameObject.Find("Bike0").GetComponent<RCC_CarControllerV3>().speed);
        }
        Assert.Contains("Sound: explosion", output.ToString());
    }

    [Fact]
    public void TimeOutHidesSaveMeAndGrowsTheFailPanel()
    {
        // Level1 has 30 seconds, so after 30.7 s the time is up and the fail panel is still
        // growing.
        string output = PlayLevel(0, "enter Water", "wait 30.7");
        Assert.Null(GameObject.Find("SaveMePanel"));
        Assert.InRange(At("LevelFail").localScale.x, 0.1f, 0.9f);
        Assert.EndsWith("Timer Over\nAd: video\n", output);
        Program.Command("wait 1");
        Assert.Equal(1, At("LevelFail").localScale.x);
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void PauseStopsTheTimerAndResumes()
    {
        // Level1's timer stays at 28 through the 3 s paused and reaches 26 after 2 s more once
        // resumed.
        string output = PlayLevel(0, "wait 2", "click GUI OnGamePause", "wait 3");
        Assert.Contains("Ad: interstitial", output);
        Assert.NotNull(GameObject.Find("Pause"));
        Assert.Equal("0 : 28", Text("Timer"));
        Program.Command("click GUI OnGamePause");
        Program.Command("wait 2");
        Assert.Null(GameObject.Find("Pause"));
        Assert.Equal("0 : 26", Text("Timer"));
    }

    [Fact]
    public void AfterALevelHomeNextReplayAndRestart()
    {
        PlayLevel(0, "enter Finish", "click GUI OnNextButtonClick");
        Assert.NotNull(GameObject.Find("Level2"));
        Program.Command("enter Finish");
        Program.Command("click GUI OnReplayButtonClick");
        Assert.NotNull(GameObject.Find("Level2"));
        Program.Command("click GUI OnRestartButtonClick");
        Assert.NotNull(GameObject.Find("Level2"));
        Program.Command("click GUI OnHomeButtonClick");
        Assert.NotNull(GameObject.Find("Menu"));
        // The level choice, two finishes, Restart and Home show a video; Next and Replay an interstitial.
        Assert.Equal(6, output.ToString().Split("Ad: video").Length);
        Assert.Equal(3, output.ToString().Split("Ad: interstitial").Length);
    }

    [Fact]
    public void SoundMutesAndUnmutes()
    {
        Play("click Sound OnSoundButtonClick", "click Menu OnNextButtonClick");
        Assert.Equal("SoundOff", GameObject.Find("SoundButton").GetComponent<Image>().sprite.name);
        Program.Command("click Sound OnSoundButtonClick");
        Assert.Equal("SoundOn", GameObject.Find("SoundButton").GetComponent<Image>().sprite.name);
        Program.Command("click Sound PlayBG_Music");
        // The whole output is compared: besides the first-start achievement, only one click and
        // the music may appear.
        Assert.Equal("Achievement: <ACHIEVEMENT_ID_FIRST_START>\nSound: click\nSound: music\n", output.ToString());
    }

    [Fact]
    public void FadeInClearsAndFadeOutDarkens()
    {
        Play("click Fader FadeIn", "wait 0.1");
        CanvasGroup cover = GameObject.Find("Fader").GetComponent<CanvasGroup>();
        // The cover starts at alpha 1 and is clear after 0.1 s; fading out takes about one second,
        // reaching half at 0.5 s.
        Assert.Equal(0, cover.alpha);
        Program.Command("click Fader FadeOut");
        Program.Command("wait 0.5");
        Assert.InRange(cover.alpha, 0.4f, 0.6f);
        Program.Command("wait 0.5");
        Assert.Equal(1, cover.alpha);
    }

    [Fact]
    public void AnEventWithNoListenerLogsAnError()
    {
        // Closing SaveMe runs its OnDisable, which unsubscribes from LevelFail, and the GUI is
        // closed before the finish; opening Bike0 brings back the bike that the water hid, so
        // enter finds an active Player.
        string output = PlayLevel(0, "close SaveMe", "enter Water", "close GUI", "open Bike0", "enter Finish");
        Assert.Contains("Error: Level Fail Event Can't Be Null", output);
        Assert.Contains("Error: Level Complete Event Can't Be Null", output);
    }

    [Fact]
    public void BrowseWrapsBothWays()
    {
        // Previous from the first bike wraps to the fourth, index 3, priced 2000 in Scenes; Next
        // then wraps back to index 0.
        string output = Play("click Bikes Previous");
        Selection_Script bikes = Object.FindObjectOfType<Selection_Script>();
        Assert.NotNull(GameObject.Find("3"));
        Assert.NotNull(GameObject.Find("Particles3"));
        Assert.Null(GameObject.Find("Particles0"));
        Assert.NotNull(GameObject.Find("Buy"));
        Assert.Equal("2000", bikes.priceText.text);
        Assert.Equal("Watch To Unlock: 6", bikes.VideoText.text);
        Assert.EndsWith("Sound: click\n", output);
        Program.Command("click Bikes Next");
        Assert.NotNull(GameObject.Find("0"));
        Assert.Null(GameObject.Find("3"));
        Assert.NotNull(GameObject.Find("Selected"));
    }

    [Fact]
    public void BuyWithCoinsAndTooFewCoins()
    {
        PlayLevel(0, "enter Finish", "click GUI OnHomeButtonClick", "click Bikes Next", "click Bikes OnBuyButtonClick");
        // Level1's 780 coins less 500 for bike 1 leave 300, too few for bike 2 at 1000, so the
        // second buy changes nothing.
        Assert.Equal("300", Text("Cash"));
        Assert.NotNull(GameObject.Find("Select"));
        Assert.Null(GameObject.Find("Buy"));
        Program.Command("click Bikes Next");
        Program.Command("click Bikes OnBuyButtonClick");
        Assert.Equal(300, _DataManager.instance.TotalCoins);
        Assert.NotNull(GameObject.Find("Buy"));
    }

    [Fact]
    public void SelectedBikeIsSavedPreviewedAndSpawned()
    {
        Play("click Bikes Next", "click Bikes BuyUsingRewardedVideo", "click Bikes BuyUsingRewardedVideo", "click Bikes OnSelectButtonClick");
        Assert.Equal(1, _DataManager.instance.CurrentSelectedBike);
        Assert.NotNull(GameObject.Find("Selected"));
        Program.Command("open Garage");
        // Opening the garage copies the selected bike, so the clone is Bike1(Clone), placed at
        // GaragePos.
        Assert.Equal(At("GaragePos").position, At("Bike1(Clone)").position);
        Program.Command("click Menu OnLoadLevelButtonClick 0");
        Program.Command("wait 5");
        // The level shows the saved bike, Bike1, at the spawn and leaves Bike0 hidden.
        Assert.Equal(At("Spawn").position, At("Bike1").position);
        Assert.Null(GameObject.Find("Bike0"));
    }

    [Fact]
    public void GarageShowsAndRemovesTheCopy()
    {
        Play("open Garage");
        Assert.NotNull(GameObject.Find("Bike0(Clone)"));
        Assert.NotNull(GameObject.Find("GarageCamera"));
        // The garage's play button is the same object as the picker's Next, so it is hidden while
        // the garage is open.
        Assert.Null(GameObject.Find("Next"));
        Program.Command("close Garage");
        foreach (string name in new[] { "Bike0(Clone)", "GarageCamera", "Colors1", "Colors2" })
        {
            Assert.Null(GameObject.Find(name));
        }
    }

    [Fact]
    public void VideosUnlockABikeOnce()
    {
        Play("click Bikes Previous", "click Bikes BuyUsingRewardedVideo");
        // Bike3 starts at six videos: one lowers the count to 5, five more unlock it, and a
        // seventh only reports that it is owned.
        Assert.Equal("Watch To Unlock: 5", Object.FindObjectOfType<Selection_Script>().VideoText.text);
        for (int i = 0; i < 5; i++)
        {
            Program.Command("click Bikes BuyUsingRewardedVideo");
        }
        Assert.NotNull(GameObject.Find("Select"));
        Program.Command("click Bikes BuyUsingRewardedVideo");
        Assert.EndsWith("Owned\nAlready Owned Buy Player\n", output.ToString());
    }

    [Fact]
    public void SelectOnABikerPickerSavesTheBiker()
    {
        Play("click Bikes Next");
        // The menu scene has only a bike picker, so the test switches it to Biker by hand.
        Object.FindObjectOfType<Selection_Script>().currentCharacter = CharacterType.Biker;
        Program.Command("click Bikes OnSelectButtonClick");
        Assert.Equal(1, _DataManager.instance.CurrentSelectedBiker);
        Assert.Equal(0, _DataManager.instance.CurrentSelectedBike);
    }
}
