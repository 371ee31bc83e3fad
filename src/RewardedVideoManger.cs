/*
 * Handles the rewarded-video offer. ShowPanel opens the offer and freezes time. Show plays the ad
 * and remembers which button asked for it. The ad library's completion event calls CompleteReward,
 * which gives 30 coins for the RewardedCoins button. For any other button it half-refills the
 * current chair's bar and resumes play. OnNo declines the offer and fails the level.
 */
using UnityEngine;
using UnityEngine.Analytics.Experimental;
using UnityEngine.UI;

public class RewardedVideoManger : MonoBehaviour
{
    public static RewardedVideoManger instance;
    public GameObject RewardPanel;
    /// <summary>
    /// Set to true once a non-coin video is started or the offer is declined. Only Start sets it
    /// back to false.
    /// </summary>
    public bool RVshown;
    GameObject RewardedBtn;
    public Text CoinTextRewardPanel;
    public GameObject CoinsPlus30Particles;

    public ChairActivity CurrentChair;

    private void OnEnable()
    {
        // Gives the reward once the player has watched the whole video.
        ConsoliAds.onRewardedVideoAdCompletedEvent += CompleteReward;
    }

    private void OnDisable()
    {
        ConsoliAds.onRewardedVideoAdCompletedEvent -= CompleteReward;
    }

    void Start()
    {
        RVshown = false;
        instance = this;
        ConsoliAds.Instance.LoadRewarded(2);
    }

    void Update()
    {
        
    }

    public bool IsLoaded()
    {
        
        Debug.Log("Check Load");
        return true;
    }

    public void ShowPanel()
    {
       
            AnalyticsEvent.AdOffer(true);
            RewardPanel.SetActive(true);
            // Freezes the game while the offer is open, and clears the failed flag so the failure
            // is held back until the player decides.
            Time.timeScale = 0;
        GamePlayValues.isLevelFailed = false;
      
        
    }

    public  void Show(GameObject btn)
    {
      
        // CompleteReward reads this button's name, so Show must run before the completion event
        // arrives.
        RewardedBtn = btn;
        ConsoliAds.Instance.ShowRewardedVideo(2);
        AnalyticsEvent.AdStart(true);

        if (RewardedBtn.name == "RewardedCoins")
        {
            
        }
        else
        {
            RVshown = true;
        }
    }

    // Use this function to give rewards to the player. 
    public  void CompleteReward()
    {
        
        AnalyticsEvent.AdComplete(true);

        if (RewardedBtn.name== "RewardedCoins")
        {
        PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins") + 30);
        CoinTextRewardPanel.text = PlayerPrefs.GetInt("Coins") + "";
        CoinsPlus30Particles.SetActive(true);
        }
        else
        {
        
            // For the revive case, sets the chair's bar to half full, restores normal time and
            // calls the chair's progress update.
            CurrentChair.innerBar.GetComponent<Image>().fillAmount = 0.5f;
            Time.timeScale = 1;
            CurrentChair.RightCustomerProgressBar();

            GamePlayValues.isLevelFailed = false;


            Debug.Log("Complete Reward start");

            GameObject.Find("RewardedVideoPanel").SetActive(false);

            GamePlayValues.isLevelFailed = false;
            Debug.Log("Complete Reward Complete");
            // Unsubscribes so later completions do not revive again. OnEnable subscribes again the
            // next time the object is enabled.
            ConsoliAds.onRewardedVideoAdCompletedEvent -= CompleteReward;
        }

        
    }

    public  void OnNo()
    {
      
        AnalyticsEvent.AdSkip(true);
        RewardPanel.SetActive(false);
        RVshown = true;
        // Declining makes the failure final and restores time, since ShowPanel had stopped it.
        GamePlayValues.isLevelFailed = true;
        Time.timeScale = 1;
    }
    
    
}
