/*
 * Runs the random character unlock screen. Start stops background music, starts two sounds and
 * wires three buttons. Unlock picks a random character, shows it spinning with a flash and bells,
 * enables it, deducts 100 coins and, for a rare or epic pick, fades the camera background. Play
 * selects the unlocked character and loads the game; back simply returns. Every exit restarts
 * music when a MusicPlayer was found.
 */
using System;
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.Assertions;
using UnityEngine.SceneManagement;

public class CharacterUnlockUI : GoogleAnalyticsEnabledMonoBehaviour
{
	public Button CharacterUnlockButton;
	public Button PlayGameButton;
	public Text CharacterNameText;
	public Text CharacterIsNewText;
	public Button BackButton;
	
	public Image whiteFlashImage;
	private WhiteFlashEffect whiteFlash;
	
	//Color values for the rarity of characters
	Color commonColor = new Color(0f, 187 / 255f, 0f, 1f);
	Color rareColor = new Color(0f, 112 / 255f, 221 / 255f, 1f);
	Color epicColor = new Color(163 / 255f, 53 / 255f, 238 / 255f, 1f);

    private GameObject machine;
    private MusicPlayer musicPlayer;
		
	private Camera mainCamera;
	private Color mainCameraOriginalBackground;
	
	public AudioClip dygEnd;
	public AudioSource dygAudio;
	public AudioSource bell1Audio;
	public AudioSource bell2Audio;
	public AudioSource stringAudio;
	
	/// <summary>
	/// Stays empty until the unlock button runs, and the play button changes the selected character
	/// only when this is set.
	/// </summary>
	private String unlockedCharacterCodeName = String.Empty;
	
	/// <summary>
	/// Plays bell1. After 1.2 seconds it replaces dygAudio's clip with dygEnd played once and
	/// switches from bell1 to bell2.
	/// </summary>
	private IEnumerator PlayBells() {
		bell1Audio.Play();
		
		yield return new WaitForSeconds(1.2f);
	
		dygAudio.clip = dygEnd;
		dygAudio.loop = false;
		dygAudio.Play();
		
		bell1Audio.Stop();
		bell2Audio.Play();
	}
	
	void Start()
	{	
		var foundMusicPlayer = GameObject.FindGameObjectWithTag("MusicPlayer");
		// The music player is optional; without one, the buttons and Escape skip restarting music.
		if (foundMusicPlayer != null) {
			musicPlayer = foundMusicPlayer.GetComponent<MusicPlayer>();
            musicPlayer.StopMusic();
		}
		
		stringAudio.Play();
		dygAudio.Play();
		
		machine = GameObject.Find("Machine");
		
		mainCamera = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>();
		
		mainCameraOriginalBackground = mainCamera.backgroundColor;
		
		whiteFlash = whiteFlashImage.GetComponentInChildren<WhiteFlashEffect>();
		
		this.PlayGameButton.onClick.AddListener(delegate { 
			if (musicPlayer != null) {
				musicPlayer.StartMusic();
			}
			
			if (this.unlockedCharacterCodeName != String.Empty) {
				SettingsManager.SelectedCharacter = this.unlockedCharacterCodeName;
			}
			
			SceneManager.LoadScene (Scenes.GameScene);
		});
		
		this.BackButton.onClick.AddListener(delegate { 
			if (musicPlayer != null) {
				musicPlayer.StartMusic();
			}
			
			GALogEvent("Game", "CharacterUnlock", "BackButton", 0);
			SceneManager.LoadScene (Scenes.GameScene);
		});
		
		this.CharacterUnlockButton.onClick.AddListener(delegate { 
			StartCoroutine(PlayBells());
			
			CharacterUnlockButton.gameObject.SetActive(false);
			
			// The flash image must be active before Flash, since the effect's coroutine runs on it
			// and deactivates it at the end.
			this.whiteFlashImage.gameObject.SetActive(true);
			whiteFlash.Flash();
			
			var foundCharacters = GameCharacters.GetSelectableCharacters();
			var unlockedCharacter = RDSObject<SelectableCharacter>.GetRandom(foundCharacters);
			// Taken before EnableCharacter below, so it reflects the state before this unlock.
			var isNew = !SettingsManager.IsCharacterEnabled(unlockedCharacter.Codename);
			
			machine.SetActive(false);
			
			var characterGameObject = unlockedCharacter.Instantiate(new Vector3(0f, 3f, 0f));
			// Scaled to 11.5 times its base size, so a base scale of 0.4 becomes 4.6.
			characterGameObject.transform.localScale = characterGameObject.transform.localScale * 11.5f;
			
			var alwaysRotate = characterGameObject.AddComponent<AlwaysRotate>();
			alwaysRotate.rotationVector = new Vector3(0.0f, 1.0f, 0.0f);
			alwaysRotate.speed = 0.7f;
			
			CharacterNameText.text = unlockedCharacter.Name;
			CharacterNameText.gameObject.SetActive(true);
			CharacterIsNewText.gameObject.SetActive(isNew);
			
			SettingsManager.EnableCharacter(unlockedCharacter.Codename);
			
			//Default cost for now
			SettingsManager.CoinCount -= 100;
			
			this.PlayGameButton.gameObject.SetActive(true);
			this.unlockedCharacterCodeName = unlockedCharacter.Codename;
			
			//Set the backroundcolor grabbing the rarity of the character
			var selectedColor = commonColor;
			// Finds the pick's entry by reference to read its probability. Without a match, the
			// colour stays common.
			for (var i = 0; i < foundCharacters.Length; i++) {
				if (unlockedCharacter == foundCharacters[i].Value) {
					selectedColor = SelectColor(foundCharacters[i].Probability);
				}
			}
			
			if (selectedColor != this.commonColor) {
				StartCoroutine(LerpCameraBackground(selectedColor));
			}
			
			GALogEvent("Game", "CharacterUnlock", this.unlockedCharacterCodeName, 0);
		});

		GALogScreen("CharacterUnlock");
	}
	
    /// <summary>
    /// Matches the probability exactly against the three rarity constants; any other value falls
    /// back to common.
    /// </summary>
    Color SelectColor(float rarity)
    {
		if (rarity == GameCharacters.CommonRarity) {
			return commonColor;
		} else if (rarity == GameCharacters.RareRarity) {
			return rareColor;
		} else if (rarity == GameCharacters.EpicRarity) {
			return epicColor;
		}
		
		return commonColor;
    }
	
	IEnumerator LerpCameraBackground(Color toColor)
	{
		//We first wait untill the firework has been running
		yield return new WaitForSeconds(1f);
		
		// Fades from the original background over 3 seconds, so at t = 1.5 the colour is an even
		// mix.
		var duration = 3f;
		var t = 0f;
		while (t <= duration) {
			mainCamera.backgroundColor = Color.Lerp(mainCameraOriginalBackground, toColor, t / duration);
			yield return 0;
			t += Time.deltaTime;
		}
		
		mainCamera.backgroundColor = toColor;
	}
	
	void Update ()
	{
        // Escape restarts music and returns to the game scene, like the back button but without
        // logging an event.
        if (Input.GetKey(KeyCode.Escape)) {
			if (musicPlayer != null) {
				musicPlayer.StartMusic();
			}
			SceneManager.LoadScene (Scenes.GameScene);
		}
	}
}
