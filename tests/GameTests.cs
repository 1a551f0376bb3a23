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
    static string Play(params string[] lines)
    {
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        PlayerPrefs.DeleteAll();
        Time.timeScale = 1;
        AudioListener.volume = 1;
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
        return Play(new[] { "click Menu OnLoadLevelButtonClick " + index, "wait 5" }.Concat(lines).ToArray());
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

        string output = Play("click Menu OnNextButtonClick", "click Menu OnBackButtonClick");
        Assert.Contains("Ad: interstitial", output);
        Assert.Null(GameObject.Find("Levels"));
        Assert.NotNull(GameObject.Find("Bikes"));

        output = Play("click Menu OnLoadLevelButtonClick 2", "wait 3");
        Assert.Contains("Ad: video", output);
        Assert.Equal(0.5f, GameObject.Find("LoadingBar").GetComponent<Image>().fillAmount, 2);
        Assert.Equal("50.3", Text("LoadingText"));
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
        Assert.Equal(67, GameObject.Find("Level5").GetComponent<_Levels>().Timer);
        Assert.Equal("1 : 07", Text("Timer"));
        Assert.Null(GameObject.Find("Level1"));
    }
}
