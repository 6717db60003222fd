// The jobs of a run in the game scene, played through the start, and the rules of the biome
// tables and of the path that CubeHolder lays.
using System;
using System.IO;
using System.Linq;
using Host;
using Stubs;
using UnityEngine;
using Xunit;

/// <summary>
/// The tests share static state through Play, Engine, SettingsManager and PlayerPrefs; each sets up
/// its run with Play.Start or Commands.Start before asserting.
/// </summary>
public class GameSceneTests
{
    [Fact]
    public void ARunStartsInTheSavedCharactersWorld()
    {
        // The blackcat character puts the run in the Halloween world, for sky and tiles alike.
        Play.Start("blackcat");
        Assert.Equal(new HalloweenBiome().SkyColor, Camera.main.backgroundColor);
        Assert.True(Play.Player.IsAlive);
        // The player stands 3.1 above its tile; the later tests add this offset to a tile's
        // position to say where the player landed.
        Assert.Equal(new Vector3(3f, 3.1f, 9f), Play.Player.transform.position);
        var board = GameObject.Find("Board").transform.Cast<Transform>().ToList();
        // The first five tiles are the plain Halloween tile; later ones need only start with the
        // biome's name.
        Assert.All(board.Take(5), tile => Assert.Equal("Halloween(Clone)", tile.name));
        Assert.All(board, tile => Assert.StartsWith("Halloween", tile.name));
        Assert.Equal(10, Engine.SceneObjects.Count(go => go.name == "Cloud(Clone)"));
    }

    [Fact]
    public void TheFirstTapShowsTheTutorialInsteadOfJumping()
    {
        Play.Start();
        // Cleared after Start, so the tap below is handled as if the tutorial had never been seen.
        SettingsManager.TutorialShown = false;
        Play.Do("tap", "wait 0.5");
        Assert.True(Play.Shown("TutorialPanel"));
        // The player has not moved, so the tap opened the panel instead of jumping.
        Assert.Equal(new Vector3(3f, 3.1f, 9f), Play.Player.transform.position);
        Play.Do("click TutorialOK");
        Assert.False(Play.Shown("TutorialPanel"));
        Assert.Equal(1, PlayerPrefs.GetInt("TutorialShown"));
        Play.Die();
        Play.Do("click Settings", "click Tutorial");
        Assert.True(Play.Shown("TutorialPanel"));
    }

    [Fact]
    public void QuickTapsScoreMoreTheLongerTheStreak()
    {
        Play.Start();
        // The total grows with the streak: 1 point after 2 hops, 5 after 5 with x2, 18 after 11
        // with x3.
        Play.Hop();
        Play.Hop();
        Assert.Equal("Keep it up", Play.Text("JumpResult"));
        Assert.Equal("1", Play.Text("Points"));
        Play.Hop();
        Play.Hop();
        Play.Hop();
        Assert.Equal("Yeah! (x2)", Play.Text("JumpResult"));
        Assert.Equal("5", Play.Text("Points"));
        for (var i = 0; i < 6; i++)
        {
            Play.Hop();
        }
        Assert.Equal("Awesome! (x3)", Play.Text("JumpResult"));
        Assert.Equal("18", Play.Text("Points"));
        // A 0.3 second pause breaks the streak, so the next two hops add only 1 point, 18 to 19,
        // as the first two of the run did.
        Play.Do("wait 0.3");
        Assert.Equal("Too slow ;(", Play.Text("JumpResult"));
        Play.Hop();
        Play.Hop();
        Assert.Equal("Keep it up", Play.Text("JumpResult"));
        Assert.Equal("19", Play.Text("Points"));
        Assert.Equal(19, PlayerPrefs.GetInt("TopScore"));
    }

    [Fact]
    public void ADoubleJumpLandsTwoTilesOnAndTheSkippedTileFalls()
    {
        Play.Start();
        // Read before tapping: the first tile is jumped over, the second is where the double jump
        // lands.
        var skipped = Play.Board.StepQueue.ElementAt(0);
        var landing = Play.Board.StepQueue.ElementAt(1);
        Play.Do("tap", "tap", "wait 0.6");
        Assert.True(Play.Player.IsAlive);
        Assert.Equal(landing.transform.position + new Vector3(0f, 3.1f, 0f), Play.Player.transform.position);
        // A second later the skipped tile has dropped below -1 though the player never stood on
        // it.
        Play.Do("wait 1");
        Assert.True(skipped.transform.position.y < -1f);
    }

    [Fact]
    public void TheTileUnderThePlayerFallsAndTakesThePlayerWithIt()
    {
        Play.Start();
        Play.Die();
        // The player ends dead below y 0, and the game-over panel shows a best score of 0.
        Assert.False(Play.Player.IsAlive);
        Assert.True(Play.Player.transform.position.y < 0f);
        Assert.Equal("TOP 0", Play.Text("TopScore"));
        Assert.True(Play.Shown("GameOverPanel"));
    }

    [Fact]
    public void LandingOnAnEnemyTileKillsAndJumpingOverItDoesNot()
    {
        Play.Start();
        // With an enemy tile found, one Play.Hop lands alive on the queue's second tile, jumping
        // the enemy tile.
        Play.HopUntil(Play.IsEnemy);
        var over = Play.Board.StepQueue.ElementAt(1);
        Play.Hop();
        Assert.True(Play.Player.IsAlive);
        Assert.Equal(over.transform.position + new Vector3(0f, 3.1f, 0f), Play.Player.transform.position);

        // Gate tiles are left out; any other enemy tile, landed on with one tap, kills and leaves
        // a DeathSplatter, and the Cube is hidden within 3.1 seconds.
        Play.HopUntil(tile => Play.IsEnemy(tile) && !tile.name.Contains("Gate"));
        Play.Do("tap", "wait 0.6");
        Assert.False(Play.Player.IsAlive);
        Assert.True(Play.Shown("DeathSplatter(Clone)"));
        Play.Do("wait 3.1");
        Assert.False(Play.Shown("Cube"));
    }

    [Fact]
    public void LandingOnACoinTileCollectsTheCoin()
    {
        Play.Start();
        Play.HopUntil(tile => tile.name.Contains("Coin"));
        var coins = SettingsManager.CoinCount;
        Play.Hop();
        Assert.Equal((coins + 1).ToString(), Play.Text("Coins"));
        Assert.Equal(coins + 1, PlayerPrefs.GetInt("CoinCount"));
    }

    [Fact]
    public void TheGameOverMenuRestartsAndFollowsCoinsAndGifts()
    {
        // 99 coins is one short of the 100 that shows UnlockCharacter later on; the gift countdown
        // starts under an hour.
        Play.Start(coins: 99);
        Play.Die();
        Assert.False(Play.Shown("UnlockCharacter"));
        Assert.StartsWith("Next gift in 00:59:", Play.Text("GetGiftText"));
        // While the countdown runs, GetGift keeps the game scene.
        Play.Do("click GetGift");
        Assert.Equal("GameScene", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);

        SettingsManager.CoinCount = 100;
        Play.Do("click Restart");
        Assert.True(Play.Player.IsAlive);
        Assert.Equal("0", Play.Text("Points"));
        // A next-gift time of now makes the gift ready, and GetGift then opens the gift scene.
        SettingsManager.NextGift = DateTime.Now;
        Play.Die();
        Assert.True(Play.Shown("UnlockCharacter"));
        Assert.Equal("Get gift NOW", Play.Text("GetGiftText"));
        Play.Do("click GetGift");
        Assert.Equal("GiftScene", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void SettingsAndCredits()
    {
        // Only this debug run has the ClearSettings button; the plain run at the end has none.
        Play.Start(coins: 30, debug: true);
        Play.Die();
        Play.Do("click Settings", "click Sound", "wait 0.1");
        Assert.Equal("OFF", Play.Text("SoundText"));
        Assert.Equal(0f, AudioListener.volume);
        Assert.Equal("disabled", PlayerPrefs.GetString("SoundDisabled"));
        Play.Do("click Sound", "wait 0.1");
        Assert.Equal(1f, AudioListener.volume);
        Play.Do("click ClearSettings");
        Assert.Equal(0, PlayerPrefs.GetInt("CoinCount"));
        // Escape closes settings; at the game-over panel it asks to quit, which the stub records
        // in Engine.QuitRequested.
        Play.Do("key Escape 0.1");
        Assert.False(Play.Shown("SettingsPanel"));
        Play.Do("click Credits");
        Assert.Equal("v1.1.2", Play.Text("Version"));
        Play.Do("click CreditsBack");
        Assert.True(Play.Shown("GameOverPanel"));
        Assert.False(Engine.QuitRequested);
        Play.Do("key Escape");
        Assert.True(Engine.QuitRequested);

        Play.Start();
        Play.Die();
        Play.Do("click Settings");
        Assert.False(Play.Shown("ClearSettings"));
    }

    [Fact]
    public void AReleaseBuildLogsToAnalyticsAndADebugBuildDoesNot()
    {
        // Analytics only prints, so the console is captured, then restored in finally so a failure
        // does not leave later output redirected.
        var output = new StringWriter();
        var console = Console.Out;
        Console.SetOut(output);
        try
        {
            Play.Start();
            Play.Die();
        }
        finally
        {
            Console.SetOut(console);
        }
        Assert.Contains("Analytics event: Game / GameOver / bahia", output.ToString());
        Assert.Equal(CurrentBundleVersion.version, GameObject.FindWithTag("GoogleAnalytics").GetComponent<GoogleAnalyticsV4>().bundleVersion);

        Play.Start(debug: true);
        Play.Die();
        // A debug run has no object tagged GoogleAnalytics, so nothing is sent.
        Assert.Null(GameObject.FindWithTag("GoogleAnalytics"));
    }

    [Fact]
    public void TheSceneMovesAroundThePlayer()
    {
        Play.Start("croc");
        var player = Play.Player.transform.position;
        var cloud = GameObject.Find("Cloud(Clone)").transform;
        var cloudStart = cloud.position;
        var camera = Camera.main.transform;
        var gameName = GameObject.Find("GameName").transform;
        // Tiles placed by hand: a skull 4 ahead on z, a vulture, tree, gate and spikes 40 to 70
        // ahead, and shooters 20 and 200 to the side.
        Instantiate(TilePrefabs.HalloweenSkull, player + new Vector3(0f, -3.1f, 4f));
        var vulture = Instantiate(TilePrefabs.DesertVulture, player + new Vector3(0f, -3.1f, 40f)).Part("Vulture");
        var tree = Instantiate(TilePrefabs.HalloweenTree, player + new Vector3(0f, -3.1f, 50f)).Part("Tree");
        var gate = Instantiate(TilePrefabs.GrassGate, player + new Vector3(0f, -3.1f, 60f)).Part("LeftWing");
        var spikes = Instantiate(TilePrefabs.GrassSpikes, player + new Vector3(0f, -3.1f, 70f)).Part("Spikes");
        var shooter = Instantiate(TilePrefabs.GrassShooter, player + new Vector3(20f, -3.1f, 0f));
        var far = Instantiate(TilePrefabs.GrassShooter, player + new Vector3(200f, -3.1f, 0f));
        // This cloud is moved 30 behind the player; after the wait it is ahead again.
        var behind = Engine.SceneObjects.Last(go => go.name == "Cloud(Clone)").transform;
        behind.position = player - new Vector3(0f, 0f, 30f);
        Play.Do("wait 1.1");
        Assert.NotEqual(cloudStart, cloud.position);
        Assert.True(behind.position.z > player.z);
        Assert.True(Vector3.Distance(camera.position, player + new Vector3(-10f, 14f, -10f)) < 0.5f);
        Assert.Equal(8f, Camera.main.orthographicSize);
        // The last frame names only its number; Blit with a material would have appended "
        // through" and the material's name.
        Assert.Equal("frame " + Engine.FrameCount, Engine.LastFrame.content);
        Assert.True(Camera.main.GetComponent<UnityStandardAssets.ImageEffects.VignetteAndChromaticAberration>().chromaticAberration > 0f);
        Assert.NotEqual(Vector3.one, gameName.localScale);
        Assert.NotEqual(new Vector3(0f, 3f, 0f), vulture.localPosition);
        Assert.NotEqual(Quaternion.identity.w, tree.localRotation.w);
        Assert.NotEqual(Quaternion.identity.w, gate.localRotation.w);
        Assert.NotEqual(new Vector3(0f, 7.5f, 0f), spikes.localPosition);
        Assert.Contains(Engine.Labels, label => label.Contains("fps"));
        // The shooter 200 to the side is gone, its reference converting to false, while the one at
        // 20 has fired a bullet now over 5 away.
        Assert.False(far);
        var bullet = shooter.Part("Bullet(Clone)");
        Assert.NotNull(bullet);
        Assert.True(Vector3.Distance(bullet.position, shooter.transform.position) > 5f);
        // Holding UpArrow for a second moves the camera more than 1 along x past its -10 offset.
        Play.Do("key UpArrow 1");
        Assert.True(camera.position.x > player.x - 10f + 1f);
        Play.Do("wait 4");
        Assert.True(GameObject.Find("Fire").GetComponent<ParticleSystem>().isPlaying);

        // In the unlock scene, Pixel moves within half a second and reaches height 17 or more
        // after four more seconds.
        UnityEngine.SceneManagement.SceneManager.LoadScene(Scenes.CharacterUnlockScene);
        Play.Do("wait 0.1");
        var pixel = GameObject.Find("Pixel").transform;
        var top = pixel.position.y;
        Play.Do("wait 0.5");
        Assert.NotEqual(top, pixel.position.y);
        Play.Do("wait 4");
        Assert.True(pixel.position.y >= 17f);
    }

    [Fact]
    public void ObstaclesKillOnlyWhenTheyReachThePlayer()
    {
        Play.Start();
        // The point 3.1 below the player, where its tile stands.
        var under = Play.Player.transform.position - new Vector3(0f, 3.1f, 0f);
        var spikes = Instantiate(TilePrefabs.GrassSpikes, under + new Vector3(0f, 0f, 40f));
        Play.Do("wait 1.5");
        // Under the player the spikes have not killed after 0.5 seconds but have after another
        // second.
        spikes.transform.position = under;
        Play.Do("wait 0.5");
        Assert.True(Play.Player.IsAlive);
        Play.Do("wait 1");
        Assert.False(Play.Player.IsAlive);

        Play.Start();
        // An air hole under the player kills within 0.05 seconds and leaves a splash.
        Instantiate(TilePrefabs.SnowAirhole, under);
        Play.Do("wait 0.05");
        Assert.False(Play.Player.IsAlive);
        Assert.True(Play.Shown("Splash(Clone)"));

        Play.Start();
        // A catcher and shooter 20 to the side plus a shooter 10 behind: within 1.2 seconds the
        // player is dead, the catcher's particles play and some bullet is switched off.
        var catcher = Instantiate(TilePrefabs.DesertBulletCatcher, under + new Vector3(20f, 0f, 10f));
        Instantiate(TilePrefabs.DesertShooter, under + new Vector3(20f, 0f, 0f));
        Instantiate(TilePrefabs.DesertShooter, under - new Vector3(0f, 0f, 10f));
        Play.Do("wait 1.2");
        Assert.False(Play.Player.IsAlive);
        var caught = catcher.Part("Catcher").GetComponent<ParticleSystem>();
        Assert.True(caught.isPlaying);
        Assert.Contains(Engine.SceneObjects, go => go.name == "Bullet(Clone)" && !go.GetComponent<Bullet>().enabled);
    }

    static GameObject Instantiate(string path, Vector3 at)
    {
        // Loads a prefab by resource path and places a copy with no rotation; the cast throws if
        // the path holds something other than a GameObject.
        return (GameObject)UnityEngine.Object.Instantiate(Resources.Load(path), at, Quaternion.identity);
    }

    [Fact]
    public void EachBiomeLoadsAPrefabForEveryTileItDraws()
    {
        Commands.Start(false);
        foreach (BaseBiome biome in new BaseBiome[] { new DesertBiome(), new HalloweenBiome(), new MedievalBiome(), new WinterBiome() })
        {
            var tables = new[] { biome.LoadFriendlyTilePrefabs(), biome.LoadEnemyTilePrefabs(), biome.LoadShooterTilePrefabs(), biome.LoadBulletCatcherTilePrefabs() };
            foreach (var table in tables)
            {
                // Every key is Tiles/ followed by the loaded prefab's name, so each path the biome
                // draws loads a prefab.
                Assert.All(table, pair => Assert.Equal(pair.Key, "Tiles/" + pair.Value.name));
            }
            Assert.Contains(biome.NeutralTile, tables[0].Keys);
            Assert.Equal(biome.NeutralTile, "Tiles/" + biome.LoadNeutralTile().name);
            // Only the Halloween sky differs from BaseBiome's.
            Assert.Equal(biome is HalloweenBiome, biome.SkyColor != new BaseBiome().SkyColor);
            Assert.Contains(biome.GetRandomEnemyTile(), tables[1].Keys);
        }
    }

    [Fact]
    public void ThePathStartsNeutralTurnsAndNeverHasTwoEnemyTilesInARow()
    {
        Play.Start("eskimo");
        for (var i = 0; i < 200; i++)
        {
            Play.Board.MakeTile();
        }
        var tiles = GameObject.Find("Board").transform.Cast<Transform>().ToList();
        // The eskimo run is in the snow world; its first five tiles are the plain Snow tile.
        Assert.All(tiles.Take(5), tile => Assert.Equal("Snow(Clone)", tile.name));
        var steps = tiles.Zip(tiles.Skip(1), (a, b) => b.position - a.position).ToList();
        // Each step between neighbours is 4 along x or z, and some pair of neighbouring steps
        // differs, so the path turns.
        Assert.All(steps, step => Assert.True(step == new Vector3(4f, 0f, 0f) || step == new Vector3(0f, 0f, 4f)));
        Assert.Contains(steps.Zip(steps.Skip(1)), pair => pair.First != pair.Second);
        // No two neighbouring tiles are both enemies, checked over the 200 extra tiles as well.
        Assert.DoesNotContain(tiles.Zip(tiles.Skip(1)), pair => Play.IsEnemy(pair.First.gameObject) && Play.IsEnemy(pair.Second.gameObject));
    }
}
