// Starts the game as the start does, with saved data set first, and plays it with the start's
// commands. The engine's world is static, so the tests run one at a time.
using System;
using System.Linq;
using Host;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Play
{
    public static void Start(string character = "bahia", int coins = 0, bool debug = false, int seed = 1)
    {
        PlayerPrefs.DeleteAll();
        UnityEngine.Random.InitState(seed);
        SettingsManager.TutorialShown = true;
        SettingsManager.NextGift = DateTime.Now.AddHours(1);
        SettingsManager.SelectedCharacter = character;
        SettingsManager.CoinCount = coins;
        Commands.Start(debug);
    }

    public static void Do(params string[] lines)
    {
        foreach (var line in lines)
        {
            Commands.Run(line);
        }
    }

    public static T Find<T>(string name)
    {
        return GameObject.Find(name).GetComponent<T>();
    }

    public static bool Shown(string name)
    {
        return GameObject.Find(name) != null;
    }

    public static string Text(string name)
    {
        return Find<UnityEngine.UI.Text>(name).text;
    }

    public static Transform Part(this GameObject whole, string name)
    {
        return whole.GetComponentsInChildren<Transform>().FirstOrDefault(t => t.name == name);
    }

    public static PlayerController Player => GameObject.FindWithTag("Player").GetComponent<PlayerController>();

    public static CubeHolder Board => Find<CubeHolder>("BoardCreator");

    public static bool IsEnemy(GameObject tile)
    {
        return tile.name.Contains(" - ") && !tile.name.Contains("Coin");
    }

    // A quick hop to the next tile, or a double jump over it when it is an enemy tile.
    public static void Hop()
    {
        if (IsEnemy(Board.StepQueue.Peek()))
        {
            Do("tap", "tap", "wait 0.5");
        }
        else
        {
            Do("tap", "wait 0.5");
        }
    }

    public static void HopUntil(Func<GameObject, bool> next)
    {
        for (var i = 0; i < 40 && !next(Board.StepQueue.Peek()); i++)
        {
            Hop();
        }
        Assert.True(next(Board.StepQueue.Peek()));
    }

    public static void Die()
    {
        Do("tap", "wait 3.2");
    }
}
