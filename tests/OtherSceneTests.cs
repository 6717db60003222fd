// The jobs of the gift, unlock and selector scenes, reached from the game-over menu and played
// through the start.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using Xunit;

public class OtherSceneTests
{
    static string Scene => SceneManager.GetActiveScene().name;

    /// <summary>
    /// Reads the music player found by its tag in whichever scene is active.
    /// </summary>
    static bool MusicPlaying => GameObject.FindWithTag("MusicPlayer").GetComponent<AudioSource>().isPlaying;

    [Fact]
    public void WatchingAnAdOpensARewardedGift()
    {
        Play.Start(coins: 20);
        SettingsManager.GiftCount = 2;
        Play.Die();
        Play.Do("click CoinsForAd");
        // The skipped result is fed straight into the private handler by reflection, and gives no
        // rewarded gift.
        typeof(Menu).GetMethod("HandleShowResult", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Play.Find<Menu>("Menu"), new object[] { ShowResult.Skipped });
        Assert.False(SettingsManager.RewardedAdGift);

        Play.Start(coins: 20);
        SettingsManager.GiftCount = 2;
        Play.Die();
        Play.Do("click CoinsForAd");
        // The ad is shown at once: the gift is flagged and music stops; the stub ad finishes a
        // second later, which opens the gift scene and restarts the music.
        Assert.True(SettingsManager.RewardedAdGift);
        Assert.False(MusicPlaying);
        Play.Do("wait 1");
        Assert.Equal("GiftScene", Scene);
        Assert.True(MusicPlaying);
        Play.Do("click OpenGift", "wait 2.5");
        // A rewarded gift leaves GiftCount at 2, stamps the time it was shown and adds the amount
        // on screen to the 20 coins.
        Assert.Equal(2, SettingsManager.GiftCount);
        Assert.InRange(DateTime.Now - SettingsManager.LastRewardedGiftShown, TimeSpan.Zero, TimeSpan.FromMinutes(1));
        Assert.Equal(20 + int.Parse(Play.Text("GiftAmount")), SettingsManager.CoinCount);

        Play.Do("click Play");
        Play.Die();
        // After a rewarded gift the game-over menu no longer offers CoinsForAd.
        Assert.False(Play.Shown("CoinsForAd"));
    }

    [Fact]
    public void TheFirstGiftIsAHundredCoins()
    {
        Play.Start(coins: 5);
        SettingsManager.NextGift = DateTime.Now;
        Play.Die();
        Play.Do("click GetGift", "click OpenGift", "wait 2");
        // The amount appears between 2 and 2.5 seconds after opening.
        Assert.False(Play.Shown("GiftAmount"));
        Play.Do("wait 0.5");
        Assert.Equal("100", Play.Text("GiftAmount"));
        // The first gift gives 100: 5 coins become 105, the gift count becomes 1 and the next gift
        // waits between 100 seconds and two minutes.
        Assert.Equal(105, PlayerPrefs.GetInt("CoinCount"));
        Assert.Equal(1, PlayerPrefs.GetInt("GiftCount"));
        Assert.InRange(SettingsManager.NextGift - DateTime.Now, TimeSpan.FromSeconds(100), TimeSpan.FromMinutes(2));
        Assert.True(GameObject.Find("CoinsParticleSystem").GetComponent<ParticleSystem>().isPlaying);
        Assert.False(Play.Shown("Gift(Clone)"));
        Play.Do("click Play");
        Assert.Equal("GameScene", Scene);
    }

    [Fact]
    public void AHundredCoinsUnlockARandomCharacter()
    {
        Play.Start(coins: 150);
        Play.Die();
        Play.Do("click UnlockCharacter", "click Unlock");
        var picked = GameCharacters.GetSelectableCharacters().Single(c => c.Value.Name == Play.Text("CharacterName")).Value;
        // Unlocking costs 100 coins, 150 down to 50, and enables one selectable character shown by
        // name.
        Assert.Equal(50, PlayerPrefs.GetInt("CoinCount"));
        Assert.True(SettingsManager.IsCharacterEnabled(picked.Codename));
        // The New mark shows for every pick but janes.
        Assert.Equal(picked.Codename != "janes", Play.Shown("New"));
        Assert.True(Play.Shown(picked.Name + "(Clone)"));
        Assert.True(Play.Shown("WhiteFlash"));
        Play.Do("click Play");
        Assert.Equal("GameScene", Scene);
        Assert.Equal(picked.Codename, SettingsManager.SelectedCharacter);
        // The player object is named after the second slash-separated part of the character's
        // prefab path, plus (Clone).
        Assert.Equal(BaseCharacter.GetCharacter(picked.Codename).CharacterPrefab.Split('/')[1] + "(Clone)", Play.Player.name);
    }

    [Fact]
    public void TheSelectorScrollsAndPlaysAnUnlockedCharacter()
    {
        Play.Start("blackcat");
        foreach (var character in GameCharacters.GetSelectableCharacters())
        {
            SettingsManager.EnableCharacter(character.Value.Codename);
        }
        Play.Die();
        Play.Do("click SelectCharacter");
        // The selector opens on the saved character; a drag of -100 and a second's wait centre
        // another one.
        Assert.Equal("Black Cat", Play.Text("SelectedName"));
        Play.Do("drag -100", "wait 1");
        var centred = GameCharacters.GetSelectableCharacters().Single(c => c.Value.Name == Play.Text("SelectedName")).Value;
        Assert.NotEqual("blackcat", centred.Codename);
        Assert.Equal("Play", Play.Text("PlayText"));
        Play.Do("click Play");
        Assert.Equal("GameScene", Scene);
        Assert.Equal(centred.Codename, SettingsManager.SelectedCharacter);
        // The new run takes the chosen character's biome sky.
        Assert.Equal(BaseCharacter.GetCharacter(centred.Codename).Biome.SkyColor, Camera.main.backgroundColor);
    }

    [Fact]
    public void TheStoreDeclinesAndACompletedPurchaseUnlocks()
    {
        Play.Start("janes");
        Play.Die();
        Play.Do("click SelectCharacter", "drag 100", "wait 1");
        var locked = GameCharacters.GetSelectableCharacters().Single(c => c.Value.Name == Play.Text("SelectedName")).Value;
        var shown = GameObject.Find(locked.Name + "(Clone)").GetComponentsInChildren<Renderer>();
        // A locked character is drawn with the Disabled material on every renderer and offers a
        // $0.99 purchase.
        Assert.All(shown, r => Assert.Equal("Disabled", r.material.name));
        Assert.Equal("$0.99", Play.Text("PlayText"));
        // The stub store declines the purchase, so the scene stays and the character stays locked.
        Play.Do("click Play");
        Assert.Equal("CharacterSelectorScene", Scene);
        Assert.False(SettingsManager.IsCharacterEnabled(locked.Codename));

        var purchaser = Camera.main.GetComponent<Purchaser>();
        // The product id is the private prefix field plus the codename; completing that purchase
        // directly unlocks the character and restores its materials.
        var prefix = typeof(Purchaser).GetField("characterIAPPrefix", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(purchaser);
        purchaser.ProcessPurchase(new PurchaseEventArgs(new Product(new ProductDefinition(prefix + locked.Codename), true)));
        Assert.True(SettingsManager.IsCharacterEnabled(locked.Codename));
        Assert.Equal("Play", Play.Text("PlayText"));
        Assert.All(shown, r => Assert.NotEqual("Disabled", r.material.name));
        Play.Do("click Play");
        Assert.Equal(locked.Codename, SettingsManager.SelectedCharacter);
    }

    [Fact]
    public void OneMusicPlayerPlaysAcrossScenes()
    {
        Play.Start(coins: 100);
        Play.Die();
        Play.Do("click Restart");
        Play.Die();
        Play.Do("click UnlockCharacter");
        // No music plays in the unlock scene; back in the game scene there is exactly one
        // MusicPlayer, and it plays.
        Assert.False(MusicPlaying);
        Play.Do("click Back");
        Assert.Equal("GameScene", Scene);
        Assert.Single(Stubs.Engine.SceneObjects, go => go.tag == "MusicPlayer");
        Assert.True(MusicPlaying);
    }
}
