/*
 * Maps character keys to character objects, each of which pairs a prefab path from
 * CharacterPrefabs with a newly built biome that sets the tiles and sky. GetCharacter is the entry
 * point: it switches on a lowercase key and constructs the matching subclass. That subclass's
 * constructor fills the protected fields, which the read-only properties then expose. Nothing is
 * cached, so every call creates a new character and a new biome.
 */
using UnityEngine;
using System;

/// <summary>
/// Nine characters play in the desert, eight in winter, five in Halloween and four in medieval.
/// Janes switches between Halloween and medieval depending on the date.
/// </summary>
public class BahiaCharacter : BaseCharacter
{

    public BahiaCharacter()
    {
        biome = new DesertBiome();
        characterPrefab = CharacterPrefabs.Bahia;
    }
}

/// <summary>
/// Subclass constructors run after this base constructor and set characterPrefab and biome. Any
/// field a subclass leaves unset keeps its default value, such as null for the biome.
/// </summary>
public abstract class BaseCharacter
{
    protected Color backgroundColor;
    protected Color lightColor;
    protected string characterPrefab;
    protected BaseBiome biome;

    public BaseCharacter()
    {
        backgroundColor = new Color(7 / 255f, 176 / 255f, 220 / 255f, 5 / 255f);
    }

    public Color BackgroundColor
    {
        get
        {
            return backgroundColor;
        }
    }

    public Color LightColor
    {
        get
        {
            return lightColor;
        }
    }

    public string CharacterPrefab
    {
        get
        {
            return characterPrefab;
        }
    }

    public BaseBiome Biome
    {
        get
        {
            return biome;
        }
    }

    /// <summary>
    /// The keys match the second string of each SelectableCharacter in GameCharacters. An unmatched
    /// key, including null or a different case such as "Bahia", goes to the default branch and
    /// returns a Janes character, so a misspelled key fails silently rather than throwing.
    /// </summary>
    public static BaseCharacter GetCharacter(string character)
    {
        switch (character)
        {
            case "bahia":
                return new BahiaCharacter();
            case "basketballplayer":
                return new BasketballPlayerCharacter();
            case "blackcat":
                return new BlackCatCharacter();
            case "bonnie":
                return new BonnieCharacter();
            case "croc":
                return new CrocCharacter();
            case "dexter":
                return new DexterCharacter();
            case "dino":
                return new DinoCharacter();
            case "diver":
                return new DiverCharacter();
            case "dracula":
                return new DraculaCharacter();
            case "drosera":
                return new DroseraCharacter();
            case "eskimo":
                return new EskimoCharacter();
            case "frankjr":
                return new FrankJrCharacter();
            case "ghost":
                return new GhostCharacter();
            case "gunslinger":
                return new GunslingerCharacter();
            case "iceskater":
                return new IceSkaterCharacter();
            case "janes":
                return new JanesCharacter();
            case "karategirl":
                return new KarateGirlCharacter();
            case "llama":
                return new LlamaCharacter();
            case "microwaverobot":
                return new MicrowaveRobotCharacter();
            case "moonprincess":
                return new MoonPrincessCharacter();
            case "mummy":
                return new MummyCharacter();
            case "penguin":
                return new PenguinCharacter();
            case "pirate":
                return new PirateCharacter();
            case "pumpkin":
                return new PumpkinCharacter();
            case "schoolboy":
                return new SchoolBoyCharacter();
            case "whitecollar":
                return new WhitecollarCharacter();
            case "woodcutter":
                return new WoodcutterCharacter();
            default:
                return new JanesCharacter();
        }
    }
}

public class BasketballPlayerCharacter : BaseCharacter
{

    public BasketballPlayerCharacter()
    {
        characterPrefab = CharacterPrefabs.BasketballPlayer;
        biome = new DesertBiome();
    }
}

public class BlackCatCharacter : BaseCharacter
{
    public BlackCatCharacter()
    {
        characterPrefab = CharacterPrefabs.BlackCat;
        biome = new HalloweenBiome();
    }
}

public class BonnieCharacter : BaseCharacter
{

    public BonnieCharacter()
    {
        characterPrefab = CharacterPrefabs.Bonnie;
        biome = new HalloweenBiome();
    }
}

/// <summary>
/// GameCharacters lists this character as Miss Dragon, but it is still selected with the "croc"
/// key.
/// </summary>
public class CrocCharacter : BaseCharacter
{
    public CrocCharacter()
    {
        biome = new MedievalBiome();
        characterPrefab = CharacterPrefabs.Croc;
    }
}

/// <summary>
/// GameCharacters lists this one as Young scientist under the "dexter" key.
/// </summary>
public class DexterCharacter : BaseCharacter
{
    public DexterCharacter()
    {
        biome = new HalloweenBiome();
        characterPrefab = CharacterPrefabs.Dexter;
    }
}

/// <summary>
/// GameCharacters lists this one as Fancy Dinosaur under the "dino" key.
/// </summary>
public class DinoCharacter : BaseCharacter
{

    public DinoCharacter()
    {
        biome = new WinterBiome();
        characterPrefab = CharacterPrefabs.Dino;
    }
}

public class DiverCharacter : BaseCharacter
{

    public DiverCharacter()
    {
        biome = new DesertBiome();
        characterPrefab = CharacterPrefabs.Diver;
    }
}

/// <summary>
/// GameCharacters lists this one as Vladimir under the "dracula" key.
/// </summary>
public class DraculaCharacter : BaseCharacter
{

    public DraculaCharacter()
    {
        biome = new MedievalBiome();
        characterPrefab = CharacterPrefabs.Dracula;
    }
}

public class DroseraCharacter : BaseCharacter
{
    public DroseraCharacter()
    {
        biome = new DesertBiome();
        characterPrefab = CharacterPrefabs.Drosera;
    }
}

public class EskimoCharacter : BaseCharacter
{

    public EskimoCharacter()
    {
        biome = new WinterBiome();
        characterPrefab = CharacterPrefabs.Eskimo;
    }
}

public class FrankJrCharacter : BaseCharacter
{
    public FrankJrCharacter()
    {
        biome = new MedievalBiome();
        characterPrefab = CharacterPrefabs.FrankJr;
    }
}

public class GhostCharacter : BaseCharacter
{
    public GhostCharacter()
    {
        biome = new HalloweenBiome();
        characterPrefab = CharacterPrefabs.Ghost;
    }
}

public class GunslingerCharacter : BaseCharacter
{

    public GunslingerCharacter()
    {
        biome = new DesertBiome();
        characterPrefab = CharacterPrefabs.Gunslinger;
    }
}

public class IceSkaterCharacter : BaseCharacter
{
    public IceSkaterCharacter()
    {
        characterPrefab = CharacterPrefabs.IceSkater;
        biome = new WinterBiome();
    }
}

/// <summary>
/// Besides its own "janes" key, GetCharacter also returns this character for any key it does not
/// recognize.
/// </summary>
public class JanesCharacter : BaseCharacter
{

    public JanesCharacter()
    {
        characterPrefab = CharacterPrefabs.Janes;
        // Because && binds tighter than ||, this condition means October 25 to 31 or November 1 to
        // 5, inclusive, in device local time. For example, October 25 and November 5 give
        // Halloween, while October 24 and November 6 give medieval. The date is checked only once,
        // in the constructor, so a character keeps its biome after midnight passes.
        if ((DateTime.Now.Month == 10 && DateTime.Now.Day >= 25) || DateTime.Now.Month == 11 && DateTime.Now.Day <= 5)
        {
            biome = new HalloweenBiome();
        }
        else
        {
            biome = new MedievalBiome();
        }
    }
}

/// <summary>
/// GameCharacters lists this one as Karateka under the "karategirl" key.
/// </summary>
public class KarateGirlCharacter : BaseCharacter
{

    public KarateGirlCharacter()
    {
        biome = new DesertBiome();
        characterPrefab = CharacterPrefabs.KarateGirl;
    }
}

public class LlamaCharacter : BaseCharacter
{
    public LlamaCharacter()
    {
        biome = new MedievalBiome();
        characterPrefab = CharacterPrefabs.Llama;
    }
}

/// <summary>
/// GameCharacters lists this one as Advanced Microwave under the "microwaverobot" key.
/// </summary>
public class MicrowaveRobotCharacter : BaseCharacter
{
    public MicrowaveRobotCharacter()
    {
        biome = new WinterBiome();
        characterPrefab = CharacterPrefabs.MicrowaveRobot;
    }
}

public class MoonPrincessCharacter : BaseCharacter
{

    public MoonPrincessCharacter()
    {
        biome = new DesertBiome();
        characterPrefab = CharacterPrefabs.MoonPrincess;
    }
}

public class MummyCharacter : BaseCharacter
{

    public MummyCharacter()
    {
        biome = new DesertBiome();
        characterPrefab = CharacterPrefabs.Mummy;
    }
}

public class PenguinCharacter : BaseCharacter
{

    public PenguinCharacter()
    {
        characterPrefab = CharacterPrefabs.Penguin;
        biome = new WinterBiome();
    }
}

/// <summary>
/// GameCharacters lists this one as Hugo the Hateless under the "pirate" key, and it plays in the
/// winter world.
/// </summary>
public class PirateCharacter : BaseCharacter
{

    public PirateCharacter()
    {
        biome = new WinterBiome();
        characterPrefab = CharacterPrefabs.Pirate;
    }
}

public class PumpkinCharacter : BaseCharacter
{

    public PumpkinCharacter()
    {
        biome = new HalloweenBiome();
        characterPrefab = CharacterPrefabs.Pumpkin;
    }
}

public class SchoolBoyCharacter : BaseCharacter
{

    public SchoolBoyCharacter()
    {
        biome = new WinterBiome();
        characterPrefab = CharacterPrefabs.SchoolBoy;
    }
}

public class WhitecollarCharacter : BaseCharacter
{

    public WhitecollarCharacter()
    {
        biome = new DesertBiome();
        characterPrefab = CharacterPrefabs.WhiteCollar;
    }
}

public class WoodcutterCharacter : BaseCharacter
{

    public WoodcutterCharacter()
    {
        biome = new WinterBiome();
        characterPrefab = CharacterPrefabs.Woodcutter;
    }
}
