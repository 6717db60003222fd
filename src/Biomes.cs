/*
 * Defines each themed world as weighted tables of tile prefab paths: a neutral tile plus friendly,
 * enemy, shooter and bullet-catcher lists. Random picks go through RDSObject.GetRandom, so a
 * tile's chance is its weight divided by its list's total weight. The Load*TilePrefabs methods
 * resolve every listed path once through Resources.Load into a dictionary keyed by path, so a path
 * drawn later can be turned into its prefab by lookup. Subclasses only fill the tables and may
 * override the sky color.
 */
using UnityEngine;
using System.Collections.Generic;

public class BaseBiome
{
    public string NeutralTile;
    public RDSObject<string>[] FriendlyTiles;
    public RDSObject<string>[] EnemyTiles;
    public RDSObject<string>[] ShooterTiles;
    public RDSObject<string>[] BulletCatcherTiles;

    /// <summary>
    /// Each component is a byte value divided by 255 to fit Color's 0 to 1 range; the alpha comes
    /// to about 0.02.
    /// </summary>
    public virtual Color SkyColor => new Color(7 / 255f, 176 / 255f, 220 / 255f, 5 / 255f);

    /// <summary>
    /// Each GetRandom* method returns a path, not a prefab. It needs its array to be set by a
    /// subclass constructor, because BaseBiome leaves all four arrays null and a bare BaseBiome
    /// would throw here.
    /// </summary>
    public string GetRandomShooterTile()
    {
        return RDSObject<string>.GetRandom(ShooterTiles);
    }

    public string GetRandomBulletCatcherTile()
    {
        return RDSObject<string>.GetRandom(BulletCatcherTiles);
    }


    public string GetRandomFriendlyTile()
    {
        return RDSObject<string>.GetRandom(FriendlyTiles);
    }

    public string GetRandomEnemyTile()
    {
        return RDSObject<string>.GetRandom(EnemyTiles);
    }

    public GameObject LoadNeutralTile()
    {
        return LoadTile(NeutralTile);
    }

    /// <summary>
    /// Resources.Load returns null for a path with no asset, and the as cast also gives null for an
    /// asset that is not a GameObject, so callers can receive null.
    /// </summary>
    private GameObject LoadTile(string tilePath)
    {
        return Resources.Load(tilePath) as GameObject;
    }

    /// <summary>
    /// The keys are the same paths that GetRandomEnemyTile returns. Dictionary.Add throws if a path
    /// appears twice in the list, so each table may list a given path only once.
    /// </summary>
    public Dictionary<string, GameObject> LoadEnemyTilePrefabs()
    {
        var dic = new Dictionary<string, GameObject>();
        foreach (var tile in EnemyTiles)
        {
            dic.Add(tile.Value, LoadTile(tile.Value));
        }

        return dic;
    }

    public Dictionary<string, GameObject> LoadFriendlyTilePrefabs()
    {
        var dic = new Dictionary<string, GameObject>();
        foreach (var tile in FriendlyTiles)
        {
            dic.Add(tile.Value, LoadTile(tile.Value));
        }

        return dic;
    }

    public Dictionary<string, GameObject> LoadShooterTilePrefabs()
    {
        var dic = new Dictionary<string, GameObject>();
        foreach (var tile in ShooterTiles)
        {
            dic.Add(tile.Value, LoadTile(tile.Value));
        }

        return dic;
    }

    public Dictionary<string, GameObject> LoadBulletCatcherTilePrefabs()
    {
        var dic = new Dictionary<string, GameObject>();
        foreach (var tile in BulletCatcherTiles)
        {
            dic.Add(tile.Value, LoadTile(tile.Value));
        }

        return dic;
    }
}

public class DesertBiome : BaseBiome
{
    public DesertBiome()
    {
        NeutralTile = TilePrefabs.Desert;

        // The enemy weights total 110, so the gate is drawn 20/110, about 18% of the time, and
        // each of the other obstacles 30/110, about 27%.
        EnemyTiles = new RDSObject<string>[]
        {
            new RDSObject<string>(20, TilePrefabs.DesertGate),
            new RDSObject<string>(30, TilePrefabs.DesertCactus),
            new RDSObject<string>(30, TilePrefabs.DesertVulture),
            new RDSObject<string>(30, TilePrefabs.DesertFire),
        };

        // The plain desert tile is also the neutral tile. With weights 100 and 15, the coin tile
        // comes up 15/115, about 13% of draws.
        FriendlyTiles = new RDSObject<string>[]
        {
            new RDSObject<string>(100, TilePrefabs.Desert),
            new RDSObject<string>(15, TilePrefabs.DesertCoin)
        };

        // GetRandom returns a one-entry table directly without a random draw, so the weight of 100
        // has no effect.
        ShooterTiles = new RDSObject<string>[]
        {
            new RDSObject<string>(100, TilePrefabs.DesertShooter)
        };

        BulletCatcherTiles = new RDSObject<string>[]
        {
            new RDSObject<string>(100, TilePrefabs.DesertBulletCatcher)
        };
    }
}

public class HalloweenBiome : BaseBiome
{
    public HalloweenBiome()
    {
        NeutralTile = TilePrefabs.Halloween;

        // Uses the same weights as the desert: the gate is drawn 20/110 of the time and each other
        // obstacle 30/110.
        EnemyTiles = new RDSObject<string>[]
        {
            new RDSObject<string>(20, TilePrefabs.HalloweenGate),
            new RDSObject<string>(30, TilePrefabs.HalloweenTree),
            new RDSObject<string>(30, TilePrefabs.HalloweenToombstone),
            new RDSObject<string>(30, TilePrefabs.HalloweenSkull),
        };

        FriendlyTiles = new RDSObject<string>[]
        {
            new RDSObject<string>(100, TilePrefabs.Halloween),
            new RDSObject<string>(15, TilePrefabs.HalloweenCoin)
        };

        ShooterTiles = new RDSObject<string>[]
        {
            new RDSObject<string>(100, TilePrefabs.HalloweenShooter)
        };

        BulletCatcherTiles = new RDSObject<string>[]
        {
            new RDSObject<string>(100, TilePrefabs.HalloweenBulletCatcher)
        };
    }

    /// <summary>
    /// Only this biome overrides SkyColor; the desert, medieval and winter worlds keep the base
    /// color.
    /// </summary>
    public override Color SkyColor => new Color(37 / 255f, 92 / 255f, 87 / 255f, 5 / 255f);

}

/// <summary>
/// The medieval world is built from the Grass tile set, with the same weights as the other worlds.
/// </summary>
public class MedievalBiome : BaseBiome
{
    public MedievalBiome()
    {
        NeutralTile = TilePrefabs.Grass;

        EnemyTiles = new RDSObject<string>[]
        {
            new RDSObject<string>(20, TilePrefabs.GrassGate),
            new RDSObject<string>(30, TilePrefabs.GrassSkeleton),
            new RDSObject<string>(30, TilePrefabs.GrassSpikes),
            new RDSObject<string>(30, TilePrefabs.GrassToombstone),
        };

        FriendlyTiles = new RDSObject<string>[]
        {
            new RDSObject<string>(100, TilePrefabs.Grass),
            new RDSObject<string>(15, TilePrefabs.GrassCoin)
        };

        ShooterTiles = new RDSObject<string>[]
        {
            new RDSObject<string>(100, TilePrefabs.GrassShooter)
        };

        BulletCatcherTiles = new RDSObject<string>[]
        {
            new RDSObject<string>(100, TilePrefabs.GrassBulletCatcher)
        };
    }
}

public class WinterBiome : BaseBiome
{
    public WinterBiome()
    {
        NeutralTile = TilePrefabs.Snow;

        // Pine and Pine2 are separate enemy entries with equal weight, so together they make up
        // 60/110 of winter obstacle draws.
        EnemyTiles = new RDSObject<string>[]
        {
            new RDSObject<string>(20, TilePrefabs.SnowGate),
            new RDSObject<string>(30, TilePrefabs.SnowAirhole),
            new RDSObject<string>(30, TilePrefabs.SnowPine),
            new RDSObject<string>(30, TilePrefabs.SnowPine2),
        };

        FriendlyTiles = new RDSObject<string>[]
        {
            new RDSObject<string>(100, TilePrefabs.Snow),
            new RDSObject<string>(15, TilePrefabs.SnowCoin)
        };

        ShooterTiles = new RDSObject<string>[]
        {
            new RDSObject<string>(100, TilePrefabs.SnowShooter)
        };

        BulletCatcherTiles = new RDSObject<string>[]
        {
            new RDSObject<string>(100, TilePrefabs.SnowBulletCatcher)
        };
    }
}
