using UnityEngine.UI;
using UnityEngine;

/// <summary>
/// Game UI
/// </summary>
public class GameUI : GoogleAnalyticsEnabledMonoBehaviour
{
    /// <summary>
    /// Points
    /// </summary>
    private int points;

    /// <summary>
    /// Pulsate jump result text
    /// </summary>
    private bool pulsateJumpResultText;

    /// <summary>
    /// Pulsate jump result text color
    /// </summary>
    private bool pulsateColor;

    /// <summary>
    /// Points text
    /// </summary>
    public Text pointsText;

    /// <summary>
    /// Top score text
    /// </summary>
    public Text topScoreText;

    /// <summary>
    /// Coins text
    /// </summary>
    public Text coinsText;

    /// <summary>
    /// Jump result text
    /// </summary>
    public Text JumpResultText;

    /// <summary>
    /// Game name
    /// </summary>
    public GameObject GameName;

    /// <summary>
    /// Pulsate color 1
    /// </summary>
    Color col1 = new Color(0.937500f, 0.734375f, 0.234375f);

    /// <summary>
    /// Pulsate color 2
    /// </summary>
    Color col2 = new Color(0.9765625f, 0.19921875f, 0.04687500f);

    /// <summary>
    /// Start this instance
    /// </summary>
    void Start()
    {
        this.SetPointsDisplay();
        this.SetCoinsDisplay();
        this.topScoreText.text = string.Empty;
    }

    /// <summary>
    /// Adds the point.
    /// </summary>
    /// <param name="pointsToAdd">Points to add.</param>
    public void AddPoint(int pointsToAdd)
    {
        this.points += pointsToAdd;

        if (this.points > SettingsManager.TopScore)
        {
            SettingsManager.TopScore = this.points;
        }

        this.SetPointsDisplay();
    }

    /// <summary>
    /// Adds the coin.
    /// </summary>
    /// <param name="coinsToAdd">Coins to add.</param>
    public void AddCoin(int coinsToAdd)
    {
        SettingsManager.CoinCount += coinsToAdd;
        this.SetCoinsDisplay();
    }

    /// <summary>
    /// Shows the end of the game overlay.
    /// </summary>
    public void ShowGameOver()
    {
        this.topScoreText.text = "TOP " + SettingsManager.TopScore;
        this.JumpResultText.enabled = false;
        this.GALogEvent("Game", "GameOver", SettingsManager.SelectedCharacter, this.points);
    }

    /// <summary>
    /// Sets the points display.
    /// </summary>
    private void SetPointsDisplay()
    {
        this.pointsText.text = this.points.ToString();
    }

    /// <summary>
    /// Sets the coins display.
    /// </summary>
    private void SetCoinsDisplay()
    {
        this.coinsText.text = SettingsManager.CoinCount.ToString();
    }

    /// <summary>
    /// Hides the game name.
    /// </summary>
    public void HideGameName()
    {
        this.GameName.SetActive(false);
    }

    /// <summary>
    /// Shows the jump award text.
    /// </summary>
    /// <param name="jumpStreak">Jump streak.</param>
    public void ShowJumpAwardText(int jumpStreak)
    {
        if (jumpStreak < 4)
        {
            this.JumpResultText.text = "Keep it up";
            this.pulsateJumpResultText = false;
            this.pulsateColor = false;
            this.AddPoint(1);
        }
        else if (jumpStreak < 10)
        {
            this.JumpResultText.text = "Yeah! (x2)";
            this.pulsateJumpResultText = true;
            this.pulsateColor = false;
            this.AddPoint(2);
        }
        else
        {
            this.JumpResultText.text = "Awesome! (x3)";
            this.pulsateJumpResultText = true;
            this.pulsateColor = true;
            this.AddPoint(3);
        }
    }

    /// <summary>
    /// Shows the jump too slow text.
    /// </summary>
    public void ShowJumpTooSlowText()
    {
        this.JumpResultText.text = "Too slow ;(";
        this.pulsateJumpResultText = false;
        this.pulsateColor = false;
    }

    /// <summary>
    /// Update this instance.
    /// </summary>
    void Update()
    {
        float pulsateSpeed = 2.0f;
        if (this.pulsateJumpResultText)
        {
            this.JumpResultText.transform.localScale = Vector3.one * (1f + Mathf.PingPong(Time.time * pulsateSpeed, 0.4f));
        }
        else
        {
            this.JumpResultText.transform.localScale = Vector3.one;
        }

        if (this.pulsateColor)
        {
            this.JumpResultText.color = Color.Lerp(this.col1, this.col2, Mathf.PingPong(Time.time * pulsateSpeed * 5.0f, 1.0f));
        }
        else
        {
            this.JumpResultText.color = this.col1;
        }
    }
}
