// Stand-in for the ConsoliAds ad SDK, which isn't rebuilt: no network and no ads. A rewarded
// video counts as watched to its end at once and raises onRewardedVideoAdCompletedEvent.
using System;

public class ConsoliAds
{
    public static ConsoliAds Instance { get; } = new ConsoliAds();
    public static event Action onRewardedVideoAdCompletedEvent;

    public void LoadRewarded(int sceneIndex)
    {
    }

    public void ShowRewardedVideo(int sceneIndex)
    {
        Console.WriteLine("ad: rewarded video watched");
        onRewardedVideoAdCompletedEvent?.Invoke();
    }
}
