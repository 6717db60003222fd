/// <summary>
/// Holds the Resources-relative paths of every playable character prefab and every world tile
/// prefab, with the tiles grouped by world. These are plain static strings, not constants.
/// Character and biome constructors copy them when they run, so reassigning a field affects only
/// objects built afterwards. Biomes pass the tile paths to Resources.Load.
/// </summary>
public static class CharacterPrefabs
{
    /// <summary>
    /// Each path is relative to a Resources folder and has no file extension, which is the form
    /// Resources.Load takes; BaseCharacter.CharacterPrefab returns one of these.
    /// </summary>
    public static string Bahia = "PlayableCharacters/Bahia";
    public static string BasketballPlayer = "PlayableCharacters/BasketballPlayer";
    public static string Bonnie = "PlayableCharacters/Bonnie";
    public static string BlackCat = "PlayableCharacters/BlackCat";
    public static string Croc = "PlayableCharacters/Croc";
    public static string Dino = "PlayableCharacters/Dino";
    public static string Drosera = "PlayableCharacters/Drosera";
    public static string Dracula = "PlayableCharacters/Dracula";
    public static string Eskimo = "PlayableCharacters/Eskimo";
    public static string FrankJr = "PlayableCharacters/FrankJr";
    public static string IceSkater = "PlayableCharacters/IceSkater";
    public static string Gunslinger = "PlayableCharacters/Gunslinger";
    public static string Ghost = "PlayableCharacters/Ghost";
    public static string Janes = "PlayableCharacters/Janes";
    public static string KarateGirl = "PlayableCharacters/KarateGirl";
    public static string MicrowaveRobot = "PlayableCharacters/MicrowaveRobot";
    public static string Mummy = "PlayableCharacters/Mummy";
    public static string Penguin = "PlayableCharacters/Penguin";
    public static string MoonPrincess = "PlayableCharacters/MoonPrincess";
    public static string Llama = "PlayableCharacters/Llama";
    public static string Pirate = "PlayableCharacters/Pirate";
    public static string Pumpkin = "PlayableCharacters/Pumpkin";
    /// <summary>
    /// The stored path spells it "Whitecollar" with a lowercase c. The asset must match the string,
    /// not the field name.
    /// </summary>
    public static string WhiteCollar = "PlayableCharacters/Whitecollar";
    public static string SchoolBoy = "PlayableCharacters/SchoolBoy";
    public static string Dexter = "PlayableCharacters/Dexter";
    public static string Diver = "PlayableCharacters/Diver";
    public static string Woodcutter = "PlayableCharacters/Woodcutter";
}

/// <summary>
/// A set's plain tile uses the path "Tiles/&lt;set&gt;" and its variants use "Tiles/&lt;set&gt; -
/// &lt;variant&gt;". The same strings serve as values in the biome random tables and as keys in
/// BaseBiome's prefab dictionaries, so they must be distinct within any one table.
/// </summary>
public static class TilePrefabs
{
    public static string Desert = "Tiles/Desert";
    public static string DesertCactus = "Tiles/Desert - Cactus";
    public static string DesertCoin = "Tiles/Desert - Coin";
    public static string DesertGate = "Tiles/Desert - Gate";
    public static string DesertFire = "Tiles/Desert - Fire";
    public static string DesertMummy = "Tiles/Desert - Mummy";
    public static string DesertShooter = "Tiles/Desert - Shooter";
    public static string DesertVulture = "Tiles/Desert - Vulture";
    public static string DesertBulletCatcher = "Tiles/Desert - BulletCatcher";

    /// <summary>
    /// The Grass set is the one MedievalBiome uses.
    /// </summary>
    public static string Grass = "Tiles/Grass";
    public static string GrassCoin = "Tiles/Grass - Coin";
    public static string GrassDoor = "Tiles/Grass - Door";
    public static string GrassGate = "Tiles/Grass - Gate";
    public static string GrassSkeleton = "Tiles/Grass - Skeleton";
    public static string GrassSpikes = "Tiles/Grass - Spikes";
    public static string GrassToombstone = "Tiles/Grass - Toombstone";
    public static string GrassShooter = "Tiles/Grass - Shooter";
    public static string GrassBulletCatcher = "Tiles/Grass - BulletCatcher";

    /// <summary>
    /// HalloweenBiome draws its tiles from this set.
    /// </summary>
    public static string Halloween = "Tiles/Halloween";
    public static string HalloweenCoin = "Tiles/Halloween - Coin";
    public static string HalloweenGate = "Tiles/Halloween - Gate";
    public static string HalloweenTree = "Tiles/Halloween - Tree";
    public static string HalloweenToombstone = "Tiles/Halloween - Toombstone";
    public static string HalloweenSkull = "Tiles/Halloween - Skull";
    public static string HalloweenShooter = "Tiles/Halloween - Shooter";
    public static string HalloweenBulletCatcher = "Tiles/Halloween - BulletCatcher";

    /// <summary>
    /// WinterBiome draws its tiles from the Snow set.
    /// </summary>
    public static string Snow = "Tiles/Snow";
    public static string SnowCoin = "Tiles/Snow - Coin";
    public static string SnowGate = "Tiles/Snow - Gate";
    public static string SnowAirhole = "Tiles/Snow - Airhole";
    public static string SnowPine = "Tiles/Snow - Pine";
    public static string SnowPine2 = "Tiles/Snow - Pine2";
    public static string SnowShooter = "Tiles/Snow - Shooter";
    public static string SnowBulletCatcher = "Tiles/Snow - BulletCatcher";
}
