/*
 * Runs the character selection screen. Start lays out every selectable character in a row, and
 * Update turns a mouse or one-finger drag into sideways steps for MoveCharacters, which enlarges
 * whichever character is near x = 0. The play button starts the game with that character if it is
 * unlocked; otherwise it passes the codename to the Purchaser on this object. Awake must fill
 * Characters before Start instantiates them.
 */
using UnityEngine.SceneManagement;
using System;
using System.Linq;

using UnityEngine;
using UnityEngine.UI;

public class CharacterSelector : GoogleAnalyticsEnabledMonoBehaviour
{
    //Configured from prefab
    public Text selectedCharacterName;
    public Button playSelectedCharacterButton;
    public Material disabledCharacterMaterial;

    Text playSelectedCharacterButtonText;
    Vector3 characterOffset;
    SelectableCharacter[] Characters;
    Purchaser purchaser;

    Vector2 lastPos = Vector2.zero;
    /// <summary>
    /// Holds the last horizontal drag step in pixels, capped at ±15. It is kept after release so
    /// the row coasts.
    /// </summary>
    float lastVelocity = 0.0f;
    float velocityDampening = 0.1f;
	
    void Awake()
    {
        characterOffset = new Vector3(2.0f, 0f, 0f);
        var foundCharacters = GameCharacters.GetSelectableCharacters();
        Characters = new SelectableCharacter[foundCharacters.Length];
        for (var i = 0; i < foundCharacters.Length; i++) {
            Characters[i] = foundCharacters[i].Value;
        }
    }

    public void CharacterBought(String codename) {
        for (var i = 0; i < Characters.Length; i++) {
            if (String.Equals(Characters[i].Codename, codename)) {
                Characters[i].RestoreOriginalMaterials();
                playSelectedCharacterButtonText.text = "Play";
                break;
            }
        }
    }

    /// <summary>
    /// Holds the codename of the enlarged character, which the play button acts on. It stays empty
    /// until MoveCharacters first enlarges one.
    /// </summary>
    String blownUpCodename = String.Empty;
    void Start()
    {
        purchaser = GetComponent<Purchaser>();

        // A locked saved choice falls back to the default, so the screen opens on a playable
        // character.
        if (!SettingsManager.IsCharacterEnabled(SettingsManager.SelectedCharacter)) {
            SettingsManager.SelectedCharacter = SettingsManager.DefaultCharacterCodename;
        }

        var offsetPosition = Vector3.zero;
        for (var i = 0; i < Characters.Length; i++) {
            Characters[i].Instantiate(offsetPosition, disabledCharacterMaterial);
            offsetPosition += characterOffset;
        }

        playSelectedCharacterButtonText = this.playSelectedCharacterButton.GetComponentInChildren<Text>();

        playSelectedCharacterButton.gameObject.SetActive(false);
        playSelectedCharacterButton.gameObject.SetActive(true);
        // blownUpCodename is read when the button is clicked, so the button acts on whichever
        // character is enlarged at that moment.
        this.playSelectedCharacterButton.onClick.AddListener(delegate {
            if (SettingsManager.IsCharacterEnabled(blownUpCodename)) {
                SettingsManager.SelectedCharacter = blownUpCodename;
                GALogEvent("Game", "CharacterSelect", blownUpCodename, 0L);
                SceneManager.LoadScene(Scenes.GameScene);
            }
            else { 
                purchaser.BuyCharacter(blownUpCodename);
            }
        });

        // Scrolls to the saved character: k * 2 * 50 pixels times -0.02 gives xOffset = -2k. For k
        // = 3, character 3 at x = 6 lands on 0.
        for (var k = 0; k < Characters.Length; k++) {
            if (Characters[k].Codename == SettingsManager.SelectedCharacter) {
                MoveCharacters(characterOffset.x * k * 50f);
                break;
            }
        }

        GALogScreen("CharacterSelect");
    }

    float xOffset = 0.0f;

    void Update()
    {
        if (Input.GetKey(KeyCode.Escape)) {
			SceneManager.LoadScene(Scenes.GameScene);
			return;
        }

        // Canceled stands for no pointer input this frame and makes the row coast below.
        var touchPhase = TouchPhase.Canceled;

        Vector2 mousePosition = Input.mousePosition;
        if (Input.touchCount == 1) {
            mousePosition = Input.touches[0].position;
        }

        if (Input.GetMouseButtonDown(0)) {
            lastPos = mousePosition;
        }

        var touched = Input.GetMouseButton(0);
        if (Input.touchCount == 1) {
            touched = true;
        }

        // Turns mouse state into a touch phase: release is Ended, press is Began, held and moved
        // is Moved, and held still is Stationary.
        if (Input.GetMouseButtonUp(0)) {
            touchPhase = TouchPhase.Ended;
        } else if (touched) {
            if (Input.GetMouseButtonDown(0)) {
                touchPhase = TouchPhase.Began;
            } else if (Input.GetMouseButton(0) && mousePosition != lastPos) {
                touchPhase = TouchPhase.Moved;
            } else if (Input.GetMouseButton(0) && mousePosition == lastPos) {
                touchPhase = TouchPhase.Stationary;
            } else {
                Debug.Log("WTF");
            }
	    } 

        if (Input.touchCount == 1) {
            touchPhase = Input.touches[0].phase;
        }
		


        switch (touchPhase)
        {
            case TouchPhase.Began:
                break;
            case TouchPhase.Canceled:
                // Coasting keeps 90% of the velocity each frame and stops it below 0.2. A 15-pixel
                // step drops under 0.2 after 41 frames and is then zeroed.
                if (Mathf.Abs(lastVelocity) < 0.2f)
                {
                    lastVelocity = 0.0f;
                }

                if (lastVelocity != 0.0f)
                {
                    lastVelocity = lastVelocity * (1.0f - velocityDampening);
                    MoveCharacters(lastVelocity);
                }
                break;
            case TouchPhase.Moved:
                // The delta is previous minus current, so dragging left is positive. A mostly
                // vertical drag leaves the row still.
                var touchDelta = lastPos - mousePosition;

                Vector2 direction;
                if (Mathf.Abs(touchDelta.x) > Mathf.Abs(touchDelta.y))
                {
                    direction = Vector2.right * Mathf.Sign(touchDelta.x);
                }
                else
                {
                    direction = Vector2.up * Mathf.Sign(touchDelta.y);
                }

                if (direction.x != 0.0f)
                {
                    // A 40-pixel drag to the left is capped at 15, which MoveCharacters turns into
                    // 0.3 units to the left.
                    lastVelocity = touchDelta.x > 0.0f ? Mathf.Min(touchDelta.x, 15.0f) : Mathf.Max(touchDelta.x, -15.0f);
                    MoveCharacters(lastVelocity);
                }
                break;
            case TouchPhase.Ended:
                if (Mathf.Abs(lastVelocity) < 0.2f)
                {
                    lastVelocity = 0.0f;
                }

                if (lastVelocity != 0f)
                {
                    lastVelocity = lastVelocity * (1.0f - velocityDampening);
                    MoveCharacters(lastVelocity);
                }
                break;
        }

	    if (touchPhase != TouchPhase.Canceled) {
            lastPos = Input.mousePosition;

            if (Input.touchCount == 1) {
                lastPos = Input.touches[0].position;
            }
	    }
    }

    /// <summary>
    /// Turns a pixel step into world units at -0.02 per pixel and clamps the row at both ends. It
    /// then repositions the row and updates which character is centred.
    /// </summary>
    public void MoveCharacters(float moveAmount)
    {
        xOffset += moveAmount * -0.02f;
        float leftBorder = Characters[0].OriginalPosition.x + xOffset;

        // The first character may not move right of x = 0. Hitting that edge resets the offset and
        // stops coasting.
        if (leftBorder > 0f)
        {
            xOffset = 0.0f;
            lastVelocity = 0.0f;
            return;
        }

        // At the right end, five characters give a limit of -5 * 2 + 1 = -9, which leaves the last
        // character (at x = 8) at -1.
        if (leftBorder < Characters.Length * characterOffset.x * -1f + 1f)
        {
            xOffset = Characters.Length * characterOffset.x * -1f + 1f;
            lastVelocity = 0.0f;
            return;
        }

        for (var i = 0; i < Characters.Length; i++)
        {
            var previousBlownUpValue = Characters[i].BlownUp;
            // Centred means strictly between -1 and 1. With two-unit spacing, at most one
            // character qualifies.
            if (Characters[i].OriginalPosition.x + xOffset > -1f && Characters[i].OriginalPosition.x + xOffset < 1f)
            {
                Characters[i].BlownUp = true;

                // The name, codename, button label and grow animation change only on arrival, once
                // for each character reaching the centre.
                if (previousBlownUpValue != Characters[i].BlownUp)
                {
                    selectedCharacterName.text = Characters[i].Name;
                    blownUpCodename = Characters[i].Codename;

                    if (SettingsManager.IsCharacterEnabled(blownUpCodename)) { 
                        playSelectedCharacterButtonText.text = "Play";
                    } else {
                        playSelectedCharacterButtonText.text = "$0.99";
                    }

                    Characters[i].BlowUp();
                }
            }
            else
            {
                Characters[i].Instance.transform.position = Characters[i].OriginalPosition + new Vector3(xOffset, 0.0f, 0.0f);
                Characters[i].BlownUp = false;
                if (previousBlownUpValue != Characters[i].BlownUp)
                {
                    Characters[i].BlowDown(xOffset);
                }
            }
        }
    }
}
