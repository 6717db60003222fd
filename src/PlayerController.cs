/*
 * Drives the player. Presses dequeue tiles from the board's StepQueue and start parabolic jumps
 * (MakeJump). A second press mid-jump turns it into a flipping double jump over one tile. On
 * landing the player bumps the tile, squishes, and opens a 0.2 s window (canAddPoint plus DoBump).
 * A press inside that window grows the perfect-jump streak. Letting DoBump finish resets it. Die
 * stops every coroutine and schedules the game-over menu.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class PlayerController : MonoBehaviour {

    GameObject boardCreator;
    CubeHolder path;

    public GameObject Rotator;
    public Rigidbody rigidBody;
    public GameObject deathAnimationPrefab;
    public GameObject model;

    public AudioSource audioSource;

    public bool IsAlive = true;

    private bool jump1;
    private bool jump2Start;
    private bool jump2;
    /// <summary>
    /// Each jump lasts this long.
    /// </summary>
    private float jumpTime = 0.45f;

    public AudioClip jumpSound;
    public AudioClip landingSound;
    public AudioClip deathSound;

    private Coroutine bumpCoroutine;
    private float bumpDuration = 0.2f;
    /// <summary>
    /// Height the player sits above a tile's position.
    /// </summary>
    private Vector3 offsetVector = new Vector3(0f, 3.1f, 0f);
    
    private bool canAddPoint;
    private Menu menuController;
    private GameUI gameUI;
    
    // Jump combos (perfect jumps)
    private int currentJumpStreak = 0;

    private void Awake() {
        // Resets the time scale on each scene load. Menu, GameUI and BoardCreator must exist under
        // those exact names.
        Time.timeScale = 1f;
        menuController = GameObject.Find("Menu").GetComponent<Menu>();
        gameUI = GameObject.Find("GameUI").GetComponent<GameUI>();
        boardCreator = GameObject.Find("BoardCreator");
        path = boardCreator.GetComponent<CubeHolder>();
    }
    
    /// <summary>
    /// Moves along a straight line from start to end and adds an arch of 1 − p² times height, where
    /// p runs from −1 to 1. For example, t = 0.25 gives p = −0.5, so the arch is 0.75 of height; t
    /// = 0.5 is the peak.
    /// </summary>
    Vector3 SampleParabola(Vector3 start, Vector3 end, float height, float t) {
        float parabolicT = t * 2 - 1;

        Vector3 travelDirection = end - start;
        Vector3 result = start + t * travelDirection;

        result.y += (-parabolicT * parabolicT + 1) * height;

        return result;
    }
    
    /// <summary>
    /// Updates the streak and the UI: an on-time jump adds one, a late one resets to zero.
    /// </summary>
    void ShowJumpResult(bool jumpOnTime) {
        if (jumpOnTime) {
            currentJumpStreak++;
            gameUI.ShowJumpAwardText(currentJumpStreak);
        } else {
            currentJumpStreak = 0;
            gameUI.ShowJumpTooSlowText();
        }
    }

    /// <summary>
    /// The landing dip and the perfect-jump window. Update stops this coroutine when a jump is
    /// pressed in time. If it runs to the end, the window closes and the streak resets as too slow.
    /// </summary>
    private IEnumerator DoBump() {
        Vector3 originalPosition = transform.position;
        Vector3 lowestPosition = transform.position + new Vector3(0, -1f, 0);

        for (float t = 0f; t <= bumpDuration; t += Time.deltaTime) {
            // A jump already under way ends the dip early.
            if (jump1 || jump2) {
                break;
            }

            if (t <= bumpDuration / 2) {
                transform.position = Vector3.Lerp(originalPosition, lowestPosition, t / bumpDuration);
            } else {
                transform.position = Vector3.Lerp(lowestPosition, originalPosition, t / bumpDuration);
            }
            yield return 0;
        }

        SetCanAddPoint(false);
        transform.position = originalPosition;

        ShowJumpResult(false);
    }

    /// <summary>
    /// The target's y is flattened to the player's height every frame, so the turn is horizontal
    /// only. It blends from the fixed start rotation and finishes with an exact LookAt.
    /// </summary>
    public IEnumerator RotateToNextStep(Vector3 target, float duration) {
        Quaternion startRotation = transform.rotation;
        for (float t = 0f; t <= duration; t += Time.deltaTime) {
            target = new Vector3(target.x, transform.position.y, target.z);
            Vector3 direction = (target - transform.position).normalized;
            Quaternion lookRotation = Quaternion.LookRotation(direction);

            transform.rotation = Quaternion.Lerp(startRotation, lookRotation, t / duration);
            yield return 0;
        }
        target = new Vector3(target.x, transform.position.y, target.z);
        transform.LookAt(target);
    }

    /// <summary>
    /// All clips share one AudioSource, so a new sound cuts off the previous one. The random offset
    /// gives pitches from base − 0.03 to base + 0.07, e.g. 1.07 to 1.17 for 1.1.
    /// </summary>
    void PlaySFX(AudioClip clip, float basePitch, bool randomizePitch) {
        audioSource.clip = clip;
        if (randomizePitch) {
            audioSource.pitch = basePitch + UnityEngine.Random.Range(-0.03f, 0.07f);
        } else {
            audioSource.pitch = basePitch;
        }
        audioSource.Play();
    }

    /// <summary>
    /// Flies from the start point to the tile plus the offset, with PlayerOnTile cleared while
    /// airborne. If a second press sets jump2Start, this jump is dropped where it is: the tile is
    /// reported as jumped over, the next tile is dequeued, and a fresh full jump starts from the
    /// current position. This coroutine then exits without landing.
    /// </summary>
    public IEnumerator MakeJump(Vector3 from, GameObject toGameObject, float duration) {
        // Only the chained second jump starts with jump2Start already set, so it gets the higher
        // pitch.
        if (jump2Start) {
            PlaySFX(jumpSound, 1.1f, randomizePitch: true);
        } else {
            PlaySFX(jumpSound, 1f, randomizePitch: false);
        }
        path.PlayerOnTile = null;

        for (float t = 0f; t < duration; t += Time.deltaTime) {
            if (t > duration) {
                t = duration;
            }
            if (jump2) {
                // 360/duration degrees per second gives one full flip over the double jump.
                Rotator.transform.Rotate(Vector3.right * Time.deltaTime * 360f / duration);
            }

            transform.position = SampleParabola(from, toGameObject.transform.position + offsetVector, 3, t / duration);

            if (jump2Start && !jump2) {
                path.PlayerJumpedOver(toGameObject);
                jump2 = true;

                var nextTarget = path.StepQueue.Dequeue();
                transform.LookAt(new Vector3(nextTarget.transform.position.x,
                                             transform.position.y,
                                             nextTarget.transform.position.z));
                StartCoroutine(MakeJump(transform.position, nextTarget, jumpTime));

                t = duration + 100;
                yield break;
            }
            yield return 0;
        }
        
        // Landing: the flip is undone, the position snapped and the flags cleared, so Update
        // accepts the next first jump.
        path.PlayerOnTile = toGameObject;

        var currentTile = toGameObject.GetComponent<Bumpable>();
        Rotator.transform.localRotation = Quaternion.Euler(Vector3.zero);
        transform.position = toGameObject.transform.position + offsetVector;
        
        // Peek needs the step queue to hold at least one more tile.
        StartCoroutine(RotateToNextStep(path.StepQueue.Peek().transform.position, 0.05f));
        
        jump1 = false;
        jump2 = false;
        jump2Start = false;

        PlaySFX(landingSound, 1f, randomizePitch: true);

        currentTile.Bump();
        SetCanAddPoint(true);
        bumpCoroutine = StartCoroutine(DoBump());
        StartCoroutine(Squish());
    }

    /// <summary>
    /// Accepts a left click, a single-finger touch start, or the Jump button. Any press lets board
    /// tiles begin falling; a dead player reports no press.
    /// </summary>
    private bool IsJumpPressed() {
        if (!IsAlive) {
            return false;
        }
        bool clicked = Input.GetMouseButtonDown(0)
            || (Input.touchCount == 1 && Input.touches[0].phase == TouchPhase.Began)
            || Input.GetButtonDown("Jump");
        if (clicked) {
            path.CanFallDown = true;
        }
        return clicked;
    }

    /// <summary>
    /// The IsAlive guard makes this run once. StopAllCoroutines halts jumping and bumping, and the
    /// game-over delay is started after it so it survives.
    /// </summary>
    public void Die(GameObject killer) {
        if (IsAlive) {
            path.CanFallDown = false;
            StopAllCoroutines();
            gameUI.ShowGameOver();

            PlaySFX(deathSound, 1f, randomizePitch: false);

            StartCoroutine(DelayGameOverScreen());
            GameObject.FindGameObjectWithTag("MainCamera").GetComponent<CameraShaker>().ShakeFor(0.3f);
            
            // Create animation for death
            if (deathAnimationPrefab) {
                // The body is hidden and made a gravity-driven, non-colliding rigidbody while the
                // splatter prefab plays in its place, given the killer's position.
                rigidBody.detectCollisions = false;
                GameObject splatter = Instantiate(deathAnimationPrefab, transform.position, Quaternion.identity) as GameObject;
                splatter.GetComponent<StartDeathAnimation>().Init(killer.transform.position);

                MeshRenderer[] meshRenderers = GetComponentsInChildren<MeshRenderer>();
                foreach (var meshRenderer in meshRenderers) {
                    meshRenderer.enabled = false;
                }
                rigidBody.isKinematic = false;
                rigidBody.useGravity = true;
            }

            IsAlive = false;
        }
    }
    
    /// <summary>
    /// Squashes the model along a sine curve over bumpDuration. At the midpoint, sin = 1, so y
    /// shrinks by 20% and x and z grow by 10%. The scale is then restored.
    /// </summary>
    private IEnumerator Squish() {
        Vector3 startScale = model.transform.localScale;

        for (float t = 0f; t < bumpDuration; t += Time.deltaTime) {
            float change = Mathf.Sin(t/bumpDuration * Mathf.PI);
            float verticalChange = change * 0.2f;
            float horizontalChange = change * 0.1f;
            Vector3 newScale = new Vector3(
                startScale.x + startScale.x * horizontalChange,
                startScale.y - startScale.y * verticalChange,
                startScale.z + startScale.z * horizontalChange
            );
            model.transform.localScale = newScale;
            yield return 0;
        }
        model.transform.localScale = startScale;

        yield return 0;
    }
    
    private IEnumerator DelayGameOverScreen() {
        yield return new WaitForSeconds(1.5f);
        menuController.ShowGameOverMenu();
    }
    
    private void Update() {
        bool isJumpPressed = IsJumpPressed();

        if (isJumpPressed) {
            // Before the tutorial has been acknowledged, presses open it and never jump.
            if (!SettingsManager.TutorialShown) {
                menuController.ShowTutorial();
                return;
            } else {
                gameUI.HideGameName();
            }
        }

        // Stopping the bump keeps the too-slow result from firing, and canAddPoint still being
        // true marks the jump as on time.
        if (!jump1 && isJumpPressed) {
            if (bumpCoroutine != null) {
                StopCoroutine(bumpCoroutine);
            }
            if (canAddPoint) {
                ShowJumpResult(true);
            }
            GameObject nextTile = path.StepQueue.Dequeue();
            jump1 = true;
            StartCoroutine(MakeJump(transform.position, nextTile, jumpTime));
        } else if (jump1 && !jump2Start && isJumpPressed) {
            jump2Start = true;
        } 
    }

    private void SetCanAddPoint(bool value) {
        canAddPoint = value;
    }
}
