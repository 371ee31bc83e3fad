/*
 * Checks the rules under the features with the same helpers. It covers how the star bar, coins and
 * level stars follow from the style and the patience left, and how many customers each level
 * needs. It also covers how a declined, expired or used-up rescue fails the level, when arrivals
 * stop, one customer's shave, and that finishing at one chair keeps the zoom on another.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The rules, branches and error paths that the features rest on.</summary>
public class RuleTests : Play
{
    /// <summary>
    /// The patience left is set once the timer has stopped, as if the customer had waited that
    /// long; the review then scores it.
    /// </summary>
    [Theory]
    [InlineData(0, 0.3f, 1f, "20", 3)]
    [InlineData(0, 0.2f, 0.8f, "16", 2)]
    [InlineData(0, 0.19f, 0.75f, "15", 1)]
    [InlineData(1, 0.5f, 0.4f, "8", 2)]
    public void StarBarAndCoinsByStyleAndTimeLeft(int style, float left, float stars, string coins, int levelStars)
    {
        // Owning style 1 (key 2Hair) lets the theory choose it.
        PlayerPrefs.SetInt("2Hair", 1);
        Seat(1);
        ServeToLastComb(1, style);
        Get<Image>("Bar1").fillAmount = left;
        Do("1");
        // Coins are 20 times the star bar: 0.8 pays 16, 0.75 pays 15 and 0.4 pays 8.
        Assert.Equal(stars, Get<Image>("StarBar1").fillAmount, 4);
        Assert.Equal(coins, TextOf("CoinsToGet1"));
        Assert.Equal(levelStars, UINController.instance.noOfStarsEarned);
    }

    [Fact]
    public void CustomersNeededPerLevel()
    {
        int[] needed = { 1, 2, 4, 5, 7, 8, 9, 10, 11, 13, 12, 14 };
        for (int level = 1; level <= 12; level++)
        {
            LoadLevel(level);
            Assert.Equal(needed[level - 1].ToString(), TextOf("Total"));
        }
    }

    [Fact]
    public void DecliningTheOfferFailsTheLevel()
    {
        Seat(1);
        WaitForOffer();
        // Declining fails the level at once, plays its sound and restarts time.
        string said = Output(() => Do("No 0.1"));
        Assert.False(Shown("RewardedVideoPanel"));
        Assert.True(Shown("LevelFailed"));
        Assert.Contains("sound: level failed", said);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void CountdownEndingDeclinesTheOffer()
    {
        Seat(1);
        WaitForOffer();
        // The offer lasts more than 9.5 s and less than 10.2 s before it declines itself.
        Do("9.5");
        Assert.True(Shown("RewardedVideoPanel"));
        Do("0.7");
        Assert.False(Shown("RewardedVideoPanel"));
        Assert.True(Shown("LevelFailed"));
    }

    [Fact]
    public void BarRunningOutAfterAVideoFailsTheLevel()
    {
        Seat(1);
        WaitForOffer();
        // At the 0.07575 per 10 s seen in RewardedVideo, half a bar lasts about 66 s, so 68 s
        // empties it. No second offer comes, and the level fails.
        Do("RewardedRescue 68");
        Assert.False(Shown("RewardedVideoPanel"));
        Assert.False(Shown("Customer1"));
        Assert.False(Shown("LevelComplete"));
        Assert.True(Shown("LevelFailed"));
    }

    [Fact]
    public void NoFreeCharacterStopsTheArrivals()
    {
        LoadLevel(3);
        // 17 s after Play two customers exist, and 16 s more add none while both characters are
        // busy.
        Do("Play 17");
        CustomerHandler customers = Find("Customers").GetComponent<CustomerHandler>();
        Assert.Equal(2, customers.GeneratedCustomers);
        Do("16");
        Assert.Equal(2, customers.GeneratedCustomers);
    }

    [Fact]
    public void YoungManIsShavedLast()
    {
        // CustomerCounter 3 makes the seated customer the one to be shaved. Shown finds whichever
        // chair he reached.
        PlayerPrefs.SetInt("CustomerCounter", 3);
        Seat(3);
        int n = Shown("Customer1") ? 1 : 2;
        ServeToLastComb(n, 0);
        // After the last comb only Shave is enabled, and the review waits until it is done.
        Assert.Equal(new[] { "Shave" + n }, Enabled(n));
        Do($"Shave{n} 2.2");
        Assert.False(Shown("Review" + n));
        Do("1");
        Assert.True(Shown("Review" + n));
        // This customer asked for another style: 0.4 stars pay 8 for the cut and 8 for the shave.
        Assert.Equal(0.4f, Get<Image>("StarBar" + n).fillAmount, 4);
        Assert.Equal("16", TextOf("CoinsToGet" + n));

        // The next customer at this chair, look 5, starts again from the apron and isn't shaved.
        Do($"Collect{n} 9");
        ServeToLastComb(n, 0);
        Do("1");
        Assert.True(Shown("Review" + n));
    }

    [Fact]
    public void FinishingAnotherChairKeepsTheZoom()
    {
        Seat(1);
        ServeToLastComb(1, 0);
        // Collecting at chair 1 while zoomed on chair 2 keeps state 2 and chair 2's tools. In
        // ReviewAndPay, collecting on the zoomed chair returns to state 0.
        Do("1 ZoomOut Zoom2 Collect1 2");
        Assert.Equal(2, Get<Animator>("Canvas").GetInteger("CurrentState"));
        Assert.True(Shown("Tools2"));
    }
}
