/// <summary>
/// Names of the game's scenes, kept as strings for loading scenes by name.
/// </summary>
public static class Scenes
{
    public static string GameScene = "GameScene";
    public static string CharacterSelector = "CharacterSelectorScene";
    public static string GiftScene = "GiftScene";
    public static string CharacterUnlockScene = "CharacterUnlockScene";
}
