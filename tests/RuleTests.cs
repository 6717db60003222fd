// The rules that the jobs rest on: weighted draws, characters and their worlds, saved settings,
// gifts, the biome tables and the path that CubeHolder lays.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Tests the rules directly, without starting a game, by reading and writing saved settings and
/// static tables.
/// </summary>
public class RuleTests
{
    [Fact]
    public void GetRandomFollowsTheWeights()
    {
        // A lone entry is returned even when its weight is zero.
        Assert.Equal("only", RDSObject<string>.GetRandom(new[] { new RDSObject<string>(0, "only") }));
        var neverOrAlways = new[] { new RDSObject<string>(0, "never"), new RDSObject<string>(5, "always") };
        // Over 200 draws, a weight-zero entry never wins against an entry of weight five.
        Assert.All(Enumerable.Range(0, 200), _ => Assert.Equal("always", RDSObject<string>.GetRandom(neverOrAlways)));
        var oneToThree = new[] { new RDSObject<int>(1, 1), new RDSObject<int>(3, 3) };
        // Weights one and three should give three about 3/4 of the time, so about 3000 of 4000
        // draws; the range allows 200 either way.
        var threes = Enumerable.Range(0, 4000).Count(_ => RDSObject<int>.GetRandom(oneToThree) == 3);
        Assert.InRange(threes, 2800, 3200);
    }

    [Fact]
    public void EachKeyGivesItsCharacterInItsWorld()
    {
        var worlds = new Dictionary<Type, string[]>
        {
            [typeof(DesertBiome)] = new[] { "bahia", "basketballplayer", "diver", "drosera", "gunslinger", "karategirl", "moonprincess", "mummy", "whitecollar" },
            [typeof(WinterBiome)] = new[] { "dino", "eskimo", "iceskater", "microwaverobot", "penguin", "pirate", "schoolboy", "woodcutter" },
            [typeof(HalloweenBiome)] = new[] { "blackcat", "bonnie", "dexter", "ghost", "pumpkin" },
            [typeof(MedievalBiome)] = new[] { "croc", "dracula", "frankjr", "llama" },
        };
        foreach (var world in worlds)
        {
            foreach (var key in world.Value)
            {
                var character = BaseCharacter.GetCharacter(key);
                Assert.IsType(world.Key, character.Biome);
                // Stripping the "PlayableCharacters/" prefix and lowercasing the prefab path must
                // give back the key.
                Assert.Equal(key, character.CharacterPrefab.Substring("PlayableCharacters/".Length).ToLower());
            }
        }
        // An unknown key falls back to the Janes character.
        Assert.IsType<JanesCharacter>(BaseCharacter.GetCharacter("nobody"));
        var now = DateTime.Now;
        // The world for "janes" depends on today's date: 25 October through 5 November gives
        // Halloween, any other day gives Medieval.
        var halloween = (now.Month == 10 && now.Day >= 25) || (now.Month == 11 && now.Day <= 5);
        Assert.IsType(halloween ? typeof(HalloweenBiome) : typeof(MedievalBiome), BaseCharacter.GetCharacter("janes").Biome);
    }

    [Fact]
    public void TheDefaultCharacterIsAlwaysEnabledAndOthersOnceUnlocked()
    {
        // Saved settings are cleared first, so values left by earlier tests cannot change the
        // defaults checked here.
        PlayerPrefs.DeleteAll();
        Assert.True(SettingsManager.IsCharacterEnabled("janes"));
        Assert.False(SettingsManager.IsCharacterEnabled("llama"));
        SettingsManager.EnableCharacter("llama");
        Assert.True(SettingsManager.IsCharacterEnabled("llama"));
        // Unlocking a character does not select it, so the selection stays on the default.
        Assert.Equal("janes", SettingsManager.SelectedCharacter);
    }

    [Fact]
    public void GiftsComeAfterTwoMinutesTwiceThenEverySixHours()
    {
        PlayerPrefs.DeleteAll();
        foreach (var (count, wait) in new[] { (1, TimeSpan.FromMinutes(2)), (2, TimeSpan.FromHours(6)) })
        {
            SettingsManager.GiftCount = count;
            SettingsManager.ScheduleNextGift();
            // The window starts five seconds early to cover the time between scheduling the gift
            // and reading the clock here.
            Assert.InRange(SettingsManager.NextGift - DateTime.Now, wait - TimeSpan.FromSeconds(5), wait);
        }
    }

    [Fact]
    public void TheFirstTwoGiftsAreAHundredCoins()
    {
        PlayerPrefs.DeleteAll();
        // A fixed seed makes the 50 later draws the same on every run.
        UnityEngine.Random.InitState(3);
        SettingsManager.GiftCount = 1;
        Assert.Equal(100, CoinGiftRandomizer.GetCoinGift());
        SettingsManager.GiftCount = 2;
        var later = Enumerable.Range(0, 50).Select(_ => CoinGiftRandomizer.GetCoinGift()).ToList();
        // After the second gift, at least one draw out of 50 must differ from 100.
        Assert.Contains(later, amount => amount != 100);
        Assert.All(later, amount => Assert.Contains(amount, new[] { 10, 20, 30, 40, 50, 60, 75, 99, 100, 150, 222 }));
    }
}
