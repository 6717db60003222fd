/*
 * Holds persistent game settings in PlayerPrefs. NextGift, TutorialShown and SoundDisabled are
 * read once in the static constructor and cached, and their setters write both the cache and
 * PlayerPrefs. The other properties read and write PlayerPrefs directly, except RewardedAdGift,
 * which lives in memory only. Dates are stored as DateTime.ToString text and parsed back with
 * TryParse.
 */
using System;
using UnityEngine;

public static class SettingsManager {
    private static DateTime nextGift;
    public static string DefaultCharacterCodename = "janes";
    private static bool tutorialShown;
    private static bool soundDisabled;
    public static bool TutorialShown {
        get {
            return tutorialShown;
        }
        set {
            PlayerPrefs.SetInt("TutorialShown", value ? 1 : 0);
            tutorialShown = value;
        }
    }

    static SettingsManager() {
        string tempNextGift = PlayerPrefs.GetString("NextGift");
        if (tempNextGift.Length > 0) {
            // If parsing fails, TryParse leaves nextGift at DateTime.MinValue, so a gift counts as
            // available at once.
            DateTime.TryParse(tempNextGift, out nextGift);
        }
        tutorialShown = PlayerPrefs.GetInt("TutorialShown") > 0;
        soundDisabled = PlayerPrefs.GetString("SoundDisabled") == "disabled";
    }

    /// <summary>
    /// Only PlayerPrefs is cleared; the cached static fields keep their current values in this
    /// session.
    /// </summary>
    public static void RemoveSettings() {
        PlayerPrefs.DeleteAll();
    }

    /// <summary>
    /// The first two gifts come 2 minutes apart; after that the gap is 6 hours.
    /// </summary>
    public static void ScheduleNextGift() {
        if (GiftCount < 2) {
            NextGift = DateTime.Now.Add(new TimeSpan(0, 2, 0));
        } else {
            NextGift = DateTime.Now.Add(new TimeSpan(6, 0, 0));
        }
    }

    public static void EnableCharacter(string characterCodename) {
        PlayerPrefs.SetString("CharacterEnabled" + characterCodename, "enabled");
    }

    public static bool IsCharacterEnabled(string characterCodename) {
        // The default character is always enabled; any other character is enabled when any text is
        // stored for its key.
        if (characterCodename == DefaultCharacterCodename) {
            return true;
        }
        return PlayerPrefs.GetString("CharacterEnabled" + characterCodename).Length > 0;
    }

    public static bool SoundDisabled {
        get {
            return soundDisabled;
        }
        set {
            soundDisabled = value;
            PlayerPrefs.SetString("SoundDisabled", value ? "disabled" : string.Empty);
        }
    }

    public static string SelectedCharacter { 
        get {
            return PlayerPrefs.GetString("SelectedCharacter", DefaultCharacterCodename);
        }
        set {
            PlayerPrefs.SetString("SelectedCharacter", value);
        }
    }

    public static int TopScore { 
        get {
            return PlayerPrefs.GetInt("TopScore");
        }
        set {
            PlayerPrefs.SetInt("TopScore", value);
        }
    }

    public static int GiftCount { 
        get {
            return PlayerPrefs.GetInt("GiftCount");
        }
        set {
            PlayerPrefs.SetInt("GiftCount", value);
        }
    }

    public static DateTime NextGift { 
        get {
            return nextGift;
        }
        set {
            nextGift = value;
            PlayerPrefs.SetString("NextGift", value.ToString());
        }
    }

    public static int CoinCount { 
        get {
            return PlayerPrefs.GetInt("CoinCount");
        }
        set {
            PlayerPrefs.SetInt("CoinCount", value);
        }
    }

    /// <summary>
    /// Not persisted; resets when the app restarts.
    /// </summary>
    public static bool RewardedAdGift {
        get;
        set;
    }

    public static DateTime LastRewardedGiftShown {
        get {
            string tempLastRewarded = PlayerPrefs.GetString("LastRewardedAd");
            // Fallback when nothing is stored, so the time since the last ad is very large.
            DateTime lastRewarded = new DateTime(2000, 1, 1);
            if (tempLastRewarded.Length > 0) {
                DateTime.TryParse(tempLastRewarded, out lastRewarded);
            }
            return lastRewarded;

        }
        set {
            PlayerPrefs.SetString("LastRewardedAd", value.ToString());
        }
    }
}
