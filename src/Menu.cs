/*
 * Runs the in-game menus. Start looks up the game UI and the persistent MusicPlayer, then wires
 * every button. After that the panels only change through the show and back methods.
 * ShowGameOverMenu picks which offer to show from the SettingsManager values: unlock a character,
 * or watch a rewarded ad for coins. The ad button starts an Advertisement.Show call, and
 * HandleShowResult receives its outcome. Update refreshes the next-gift countdown label and
 * handles the Escape key.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Events;
using UnityEngine.Advertisements;

public class Menu : GoogleAnalyticsEnabledMonoBehaviour {
    public GameObject gameOverMenu;
    public GameObject settingsMenu;
    public GameObject creditsMenu;
    public GameObject tutorialScreen;

    public Button restartButton;
    public Button selectCharacterButton;
    public Button getGiftButton;
    public Button unlockCharacterButton;
    public Button clearSettingsButton;
    public Button coinsForAdButton;
    public Button soundSettingsButton;
    public Button tutorialSettingsButton;
    private Text soundSettingsButtonText;
    public Button settingsButton;
    public Button creditsButton;
    public Text gameVersionText;
    public Button creditsBackButton;
    public Button settingsBackButton;
    public Button tutorialOKButton;
    private MusicPlayer musicPlayer;
    public Text getGiftButtonText;

	/// <summary>
	/// Starts at 1 rather than 0, so the very first Update already passes the 0.2 threshold and
	/// fills in the gift label at once instead of after a delay.
	/// </summary>
	private float giftTimer = 1f;

    /// <summary>
    /// Looked up by name in Start and hidden while settings or credits are open, so Start must run
    /// before either sub menu is opened.
    /// </summary>
    private GameObject gameMenu;

    /// <summary>
    /// Leaves tutorialScreen and the game UI object untouched.
    /// </summary>
    public void HideAllMenu() {
        gameOverMenu.SetActive(false);
        settingsMenu.SetActive(false);
        creditsMenu.SetActive(false);
    }

    /// <summary>
    /// Result callback for the rewarded ad. The ad button is hidden so the offer cannot be taken
    /// twice, and the music stopped on click resumes. Finished and Failed both open the gift scene
    /// with RewardedAdGift still true from the click. Skipped clears the flag and stays in this
    /// scene.
    /// </summary>
    private void HandleShowResult(ShowResult result) {
        coinsForAdButton.gameObject.SetActive(false);
        musicPlayer.StartMusic();
        switch (result) {
            case ShowResult.Finished:
                Debug.Log("Video completed. User rewarded.");
                GALogEvent("Advertisement", "CoinForAd", "Finished", 1L);
                SceneManager.LoadScene(Scenes.GiftScene);
                break;
            case ShowResult.Skipped:
                Debug.LogWarning("Video was skipped.");
                GALogEvent("Advertisement", "CoinForAd", "Skipped", 0L);
                SettingsManager.RewardedAdGift = false;
                break;
            case ShowResult.Failed:
                Debug.LogError("Video failed to show.");
                GALogEvent("Advertisement", "CoinForAd", "FailedToShow", 0L);
                SceneManager.LoadScene(Scenes.GiftScene);
                break;
        }
    }

    public void ShowGameOverMenu() {
        HideAllMenu();
        gameOverMenu.SetActive(true);
        // With 100 or more coins the unlock offer replaces the ad offer entirely.
        if (SettingsManager.CoinCount >= 100) {
            unlockCharacterButton.gameObject.SetActive(true);
            coinsForAdButton.gameObject.SetActive(false);
        } else {
            unlockCharacterButton.gameObject.SetActive(false);
            // When nothing is stored, LastRewardedGiftShown returns 1 Jan 2000, so this span is
            // huge and the five-minute check passes.
            var timeSinceLastAd = new TimeSpan(DateTime.Now.Ticks - SettingsManager.LastRewardedGiftShown.Ticks);
            // All four conditions must hold: ads supported, the "rewardedVideo" placement ready,
            // more than 5 minutes since the last rewarded gift, and at least two gifts already
            // received.
            if (Advertisement.isSupported && Advertisement.IsReady("rewardedVideo") && timeSinceLastAd.TotalMinutes > 5 && SettingsManager.GiftCount >= 2) {
                coinsForAdButton.gameObject.SetActive(true);
            } else {
                coinsForAdButton.gameObject.SetActive(false);
            }
        }
        GALogScreen("MainMenu");
    }

    public void ShowTutorial() {
        tutorialScreen.SetActive(true);
    }

    /// <summary>
    /// Also hides the game UI, which SubMenuBack restores.
    /// </summary>
    private void ShowSettingsMenu() {
        gameMenu.SetActive(false);
        gameOverMenu.SetActive(false);
        settingsMenu.SetActive(true);
        creditsMenu.SetActive(false);
        GALogScreen("Settings");
    }

    private void ShowCreditsMenu() {
        gameMenu.SetActive(false);
        gameOverMenu.SetActive(false);
        settingsMenu.SetActive(false);
        creditsMenu.SetActive(true);
        GALogScreen("Credits");
    }

    /// <summary>
    /// Always returns to the game-over panel plus game UI, whichever sub menu was open.
    /// </summary>
    private void SubMenuBack() {
        gameMenu.SetActive(true);
        gameOverMenu.SetActive(true);
        settingsMenu.SetActive(false);
        creditsMenu.SetActive(false);
        GALogScreen("MainMenu");
    }

    /// <summary>
    /// The setter persists the new value, then the label is refreshed from it.
    /// </summary>
    private void FlipSoundSettings() {
        SettingsManager.SoundDisabled = !SettingsManager.SoundDisabled;
        UpdateSoundSettingsText();
    }

    private void UpdateSoundSettingsText() {
        if (SettingsManager.SoundDisabled) {
            soundSettingsButtonText.text = "OFF";
        } else {
            soundSettingsButtonText.text = "ON";
        }
    }

    // Use this for initialization
    void Start() {
        gameMenu = GameObject.Find("GameUI");
        // Requires an object tagged MusicPlayer carrying that component; the ad flow uses this
        // reference to stop and restart music.
        musicPlayer = GameObject.FindGameObjectWithTag("MusicPlayer").GetComponent<MusicPlayer>();

        // The reset button only appears in debug builds.
        clearSettingsButton.gameObject.SetActive(Debug.isDebugBuild);

		// Initialize sound settings text
        soundSettingsButtonText = soundSettingsButton.GetComponentInChildren<Text>();
		UpdateSoundSettingsText();

        gameVersionText.text = "v" + CurrentBundleVersion.version;

		// Set menu buttons
        settingsButton.onClick.AddListener(ShowSettingsMenu);
        creditsButton.onClick.AddListener(ShowCreditsMenu);
        creditsBackButton.onClick.AddListener(SubMenuBack);
        settingsBackButton.onClick.AddListener(SubMenuBack);
        soundSettingsButton.onClick.AddListener(FlipSoundSettings);
        // Reloading the active scene by name rebuilds every scene object; only objects marked
        // DontDestroyOnLoad, such as the MusicPlayer, carry over.
        restartButton.onClick.AddListener(delegate() {
            SceneManager.LoadScene(SceneManager.GetActiveScene().name);
        });
        // Persisting TutorialShown makes PlayerController stop diverting jump presses to the
        // tutorial.
        tutorialOKButton.onClick.AddListener(delegate() {
            SettingsManager.TutorialShown = true;
            tutorialScreen.SetActive(false);
        });
        tutorialSettingsButton.onClick.AddListener(ShowTutorial);

        // The flag is set before the ad plays and the music stops while it runs; HandleShowResult
        // later reacts to the outcome.
        coinsForAdButton.onClick.AddListener(delegate () {
            GALogEvent("Advertisement", "CoinForAd", "Clicked", 1L);
            SettingsManager.RewardedAdGift = true;
            ShowOptions options = new ShowOptions {
                resultCallback = HandleShowResult
            };
            Advertisement.Show("rewardedVideo", options);
            musicPlayer.StopMusic();
        });

        clearSettingsButton.onClick.AddListener(delegate () {
            SettingsManager.RemoveSettings();
        });
        selectCharacterButton.onClick.AddListener(delegate () {
            SceneManager.LoadScene(Scenes.CharacterSelector);
        });
        // Clicks are ignored until NextGift has passed, matching the "Get gift NOW" label set in
        // Update.
        getGiftButton.onClick.AddListener(delegate () {
            if (SettingsManager.NextGift <= DateTime.Now) {
                SceneManager.LoadScene(Scenes.GiftScene);
            }
        });
        unlockCharacterButton.onClick.AddListener(delegate () {
            SceneManager.LoadScene(Scenes.CharacterUnlockScene);
        });

        GALogScreen("Game");
        GALogEvent("Game", "Start", SettingsManager.SelectedCharacter, 0L);
    }

    private void Update() {
        giftTimer += Time.deltaTime;

        // Next gift countdown
		if (giftTimer >= 0.2f) {
	        if (SettingsManager.NextGift <= DateTime.Now) {
	            getGiftButtonText.text = "Get gift NOW";
	        } else {
	            // Only the hours, minutes and seconds fields are shown. For example, 1 h 5 min 3 s
	            // remaining gives "Next gift in 01:05:03".
	            var nextGiftTimespan = new TimeSpan(SettingsManager.NextGift.Ticks - DateTime.Now.Ticks);
	            getGiftButtonText.text = "Next gift in " + nextGiftTimespan.Hours.ToString("D2")
	                + ":" + nextGiftTimespan.Minutes.ToString("D2")
	                + ":" + nextGiftTimespan.Seconds.ToString("D2");
	        }
			giftTimer = 0;
		}

        // On Android/PC, when user presses back, close app
        if (Input.GetKeyDown(KeyCode.Escape)) {
            // Escape first closes an open settings or credits panel; only on the main panels does
            // it quit.
            if (settingsMenu.activeSelf) {
                SubMenuBack();
            } else if (creditsMenu.activeSelf) {
                SubMenuBack();
            } else {
                Debug.Log("Quitting application");
                Application.Quit();
            }
        }
    }
}
