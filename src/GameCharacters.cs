/// <summary>
/// Builds the weighted roster of selectable characters, one RDSObject per character, each weighted
/// with one of three rarity levels. Every call creates a new array and new SelectableCharacter
/// objects and reads the rarity fields at that moment, so changing a rarity value affects only
/// arrays built afterwards.
/// </summary>
public static class GameCharacters
{
    /// <summary>
    /// The weights are relative, not percentages. With 20 common, 6 rare and 1 epic entry the total
    /// is 20×3 + 6×2 + 1 = 73, so a draw through RDSObject.GetRandom would give each common about
    /// 4.1%, each rare about 2.7% and the epic about 1.4%.
    /// </summary>
    public static float CommonRarity = 3;
    public static float RareRarity = 2;
    public static float EpicRarity = 1;
    /// <summary>
    /// The second string of each entry matches a key in BaseCharacter.GetCharacter, where an
    /// unmatched string returns Janes, so keep the two lists in step when adding a character.
    /// </summary>
    public static RDSObject<SelectableCharacter>[] GetSelectableCharacters()
    {
        // All 27 keys handled by GetCharacter appear here exactly once. The third string is a path
        // under Characters/, separate from the PlayableCharacters/ paths in CharacterPrefabs. The
        // order of entries does not change the odds of a weighted draw.
        return new RDSObject<SelectableCharacter>[]
        {
            new RDSObject<SelectableCharacter>(RareRarity, new SelectableCharacter("Bahia", "bahia", "Characters/Bahia/Bahia", 0.05f)),
            new RDSObject<SelectableCharacter>(CommonRarity, new SelectableCharacter("Basketball Player", "basketballplayer", "Characters/BasketballPlayer/BasketballPlayer", 0.04f)),
            new RDSObject<SelectableCharacter>(CommonRarity, new SelectableCharacter("Black Cat", "blackcat", "Characters/BlackCat/BlackCat", 0.05f)),
            new RDSObject<SelectableCharacter>(CommonRarity, new SelectableCharacter("Bonnie", "bonnie", "Characters/Bonnie/Bonnie", 0.07f)),
            new RDSObject<SelectableCharacter>(CommonRarity, new SelectableCharacter("Miss Dragon", "croc", "Characters/Croc/Croc", 0.04f)),
            new RDSObject<SelectableCharacter>(CommonRarity, new SelectableCharacter("Eskimo", "eskimo", "Characters/Eskimo/Eskimo", 0.07f)),
            new RDSObject<SelectableCharacter>(CommonRarity, new SelectableCharacter("Fancy Dinosaur", "dino", "Characters/Dino/Dino", 0.035f)),
            new RDSObject<SelectableCharacter>(CommonRarity, new SelectableCharacter("Vladimir", "dracula", "Characters/Dracula/Dracula", 0.12f)),
            new RDSObject<SelectableCharacter>(CommonRarity, new SelectableCharacter("Drosera", "drosera", "Characters/Drosera/Drosera", 0.06f)),
            new RDSObject<SelectableCharacter>(RareRarity, new SelectableCharacter("Frank Jr", "frankjr", "Characters/FrankJr/FrankJr", 0.037f)),
            new RDSObject<SelectableCharacter>(RareRarity, new SelectableCharacter("Ghost", "ghost", "Characters/Ghost/Ghost", 0.065f)),
            new RDSObject<SelectableCharacter>(EpicRarity, new SelectableCharacter("Janes", "janes", "Characters/Janes/Janes", 0.04f)),
            new RDSObject<SelectableCharacter>(CommonRarity, new SelectableCharacter("Ice Skater", "iceskater", "Characters/IceSkater/IceSkater", 0.05f)),
            new RDSObject<SelectableCharacter>(CommonRarity, new SelectableCharacter("White Collar", "whitecollar", "Characters/WhiteCollar/WhiteCollar", 0.07f)),
            new RDSObject<SelectableCharacter>(CommonRarity, new SelectableCharacter("Karateka", "karategirl", "Characters/KarateGirl/KarateGirl", 0.04f)),
            new RDSObject<SelectableCharacter>(CommonRarity, new SelectableCharacter("Penguin", "penguin", "Characters/Penguin/Penguin", 0.07f)),
            new RDSObject<SelectableCharacter>(CommonRarity, new SelectableCharacter("Llama", "llama", "Characters/Llama/Llama", 0.05f)),
            new RDSObject<SelectableCharacter>(CommonRarity, new SelectableCharacter("Advanced Microwave", "microwaverobot", "Characters/MicrowaveRobot/MicrowaveRobot", 0.05f)),
            new RDSObject<SelectableCharacter>(CommonRarity, new SelectableCharacter("Moon Princess", "moonprincess", "Characters/MoonPrincess/MoonPrincess", 0.04f)),
            new RDSObject<SelectableCharacter>(CommonRarity, new SelectableCharacter("Mummy", "mummy", "Characters/Mummy/Mummy", 0.11f)),
            new RDSObject<SelectableCharacter>(RareRarity, new SelectableCharacter("Pumpkin", "pumpkin", "Characters/Pumpkin/Pumpkin", 0.08f)),
            new RDSObject<SelectableCharacter>(CommonRarity, new SelectableCharacter("Woodcutter", "woodcutter", "Characters/Woodcutter/Woodcutter", 0.07f)),
            new RDSObject<SelectableCharacter>(CommonRarity, new SelectableCharacter("Schoolboy", "schoolboy", "Characters/SchoolBoy/SchoolBoy", 0.065f)),
            new RDSObject<SelectableCharacter>(RareRarity, new SelectableCharacter("Gunslinger", "gunslinger", "Characters/Gunslinger/Gunslinger", 0.04f)),
            new RDSObject<SelectableCharacter>(CommonRarity, new SelectableCharacter("Hugo the Hateless", "pirate", "Characters/Pirate/Pirate", 0.05f)),
            new RDSObject<SelectableCharacter>(RareRarity, new SelectableCharacter("Diver", "diver", "Characters/Diver/Diver", 0.04f)),
            new RDSObject<SelectableCharacter>(CommonRarity, new SelectableCharacter("Young scientist", "dexter", "Characters/Dexter/Dexter", 0.07f)),
        };
    }
}
