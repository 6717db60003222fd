using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class GiftUI : GoogleAnalyticsEnabledMonoBehaviour
{
    /// <summary>
    /// The get coin reward button
    /// </summary>
    public Button GetCoinRewardButton;

    /// <summary>
    /// The play game button
    /// </summary>
    public Button PlayGameButton;

    /// <summary>
    /// The gift ammount display
    /// </summary>
    public Text GiftAmmountDisplay;

    /// <summary>
    /// The back button
    /// </summary>
    public Button BackButton;

    /// <summary>
    /// The coins source
    /// </summary>
    public AudioSource coinsAudio;

    /// <summary>
    /// The current coin gift
    /// </summary>
    private int currentCoinGift;

    /// <summary>
    /// If true - means that a rewarded ad as been watched and only a smaller chest should be shown
    /// </summary>
    private bool rewardedAddGift;

    /// <summary>
    /// Start this instance
    /// </summary>
    private void Start()
    {
        this.rewardedAddGift = SettingsManager.RewardedAdGift;
        SettingsManager.RewardedAdGift = false;

        this.BackButton.onClick.AddListener(() =>
        {
            GALogEvent("Game", "Gift", "GiftBackButton", 0);
            UnityEngine.SceneManagement.SceneManager.LoadScene(Scenes.GameScene);
        });

        this.PlayGameButton.onClick.AddListener(() =>
        {
            UnityEngine.SceneManagement.SceneManager.LoadScene(Scenes.GameScene);
        });

        this.GetCoinRewardButton.onClick.AddListener(() =>
        {
            this.CoinRevardButtonClicked();
        });
        this.GALogScreen("Gift");
    }

    private IEnumerator PlayCoinsSound()
    {
        yield return new WaitForSeconds(2);
        this.coinsAudio.Play();
    }

    /// <summary>
    /// Coins the revard button clicked.
    /// </summary>
    private void CoinRevardButtonClicked()
    {
        this.BackButton.gameObject.SetActive(false);

        GameObject gift = GameObject.FindGameObjectWithTag("Gift");

        gift.GetComponent<GiftBouncer>().BlowUp();
        StartCoroutine(this.PlayCoinsSound());

        this.GetCoinRewardButton.gameObject.SetActive(false);

        if (!this.rewardedAddGift)
        {
            Debug.Log("Normal Gift");
            this.currentCoinGift = CoinGiftRandomizer.GetCoinGift();
        }
        else
        {
            Debug.Log("Rewarded Ad Gift");
            this.currentCoinGift = CoinGiftRandomizer.GetRewardedAdGift();
        }
        this.GiftAmmountDisplay.text = this.currentCoinGift.ToString();

        SettingsManager.CoinCount += this.currentCoinGift;

        if (!rewardedAddGift)
        {
            SettingsManager.GiftCount++;
            SettingsManager.ScheduleNextGift();
        }
        else
        {
            SettingsManager.LastRewardedGiftShown = System.DateTime.Now;
        }

        StartCoroutine(this.ShowGift());
        this.GALogEvent("Game", "Gift", "GiftReceived", this.currentCoinGift);
    }

    /// <summary>
    /// Shows the gift.
    /// </summary>
    /// <returns>The gift.</returns>
    private IEnumerator ShowGift()
    {
        yield return new WaitForSeconds(2.2f);
        this.GiftAmmountDisplay.gameObject.SetActive(true);
        this.PlayGameButton.gameObject.SetActive(true);
        yield return 0;
    }

    /// <summary>
    /// Update this instance
    /// </summary>
    private void Update()
    {
        if (Input.GetKey(KeyCode.Escape))
        {
            UnityEngine.SceneManagement.SceneManager.LoadScene(Scenes.GameScene);
        }
    }
}
