using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Gameplay interface: the coins, the tips and stars of the level, and the level's end. It shows
/// the complete or failed panel once, when the matching GamePlayValues flag turns true.
/// </summary>
public class UINController : MonoBehaviour
{
    public static UINController instance;

    public int BonusCoins;
    public int noOfStarsEarned = 3;

    public Text CoinsText;
    public GameObject LevelCompletePanel;
    public GameObject LevelFailedPanel;

    bool levelOver;

    void Start()
    {
        instance = this;
        // The flags outlive the scene, so a new level starts with both cleared.
        GamePlayValues.islevelCompleted = false;
        GamePlayValues.isLevelFailed = false;
        CoinsText.text = PlayerPrefs.GetInt("Coins") + "";
    }

    void Update()
    {
        if (levelOver)
            return;

        if (GamePlayValues.islevelCompleted)
        {
            levelOver = true;
            LevelComplete();
        }
        else if (GamePlayValues.isLevelFailed)
        {
            levelOver = true;
            LevelFailedPanel.SetActive(true);
            SoundController.instance.faild.Play();
        }
    }

    /// <summary>
    /// Keeps the best stars of the level, unlocks the next one up to the last level, 12, and adds
    /// the tips to the coins.
    /// </summary>
    void LevelComplete()
    {
        int level = PlayerPrefs.GetInt("levelNumber");
        LevelCompletePanel.SetActive(true);
        SoundController.instance.complete.Play();

        if (noOfStarsEarned > PlayerPrefs.GetInt("STARS" + level))
        {
            PlayerPrefs.SetInt("STARS" + level, noOfStarsEarned);
        }
        if (level < 12 && level + 1 > PlayerPrefs.GetInt("unlockedLevels"))
        {
            PlayerPrefs.SetInt("unlockedLevels", level + 1);
        }
        SetCoins(BonusCoins);
    }

    public void SetCoins(int coins)
    {
        PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins") + coins);
        CoinsText.text = PlayerPrefs.GetInt("Coins") + "";
    }
}
