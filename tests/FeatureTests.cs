/*
 * Drives whole scenes through the helpers of Play, one test for each feature: level selection,
 * choosing a level, the briefing, arrivals, the tool order of a haircut, buying a style, the
 * patience bar and its rescue offer, review and payment, the level result, zoom, sound, the
 * tutorial, delayed events and an animation end. Each test starts on a reset engine, so coins,
 * unlocked levels and other saved values are unset unless the test writes them to PlayerPrefs
 * first. Tests tap buttons by name and advance game time in seconds. They then check saved values,
 * visibility, sprites, colours and the console lines that start with "sound:" or "scene:".
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>One test for each feature of the game.</summary>
public class FeatureTests : Play
{
    [Fact]
    public void LevelSelectionOpens()
    {
        // With nothing saved, the first load saves one unlocked level and plays the unlock sound,
        // and level 2 stays locked.
        Assert.Contains("sound: level unlock", Output(() => EngineLoop.Load("LevelSelection")));
        Assert.Equal(1, PlayerPrefs.GetInt("unlockedLevels"));
        Assert.True(Find("Levels/Level2/Lock").activeSelf);

        // With three levels unlocked and two stars saved for level 2, level 3 opens and level 4
        // stays locked.
        PlayerPrefs.SetInt("unlockedLevels", 3);
        PlayerPrefs.SetInt("STARS2", 2);
        Assert.Contains("sound: level unlock", Output(() => EngineLoop.Load("LevelSelection")));
        Assert.False(Find("Levels/Level3/Lock").activeSelf);
        Assert.True(Find("Levels/Level4/Lock").activeSelf);
        Assert.True(Find("Levels/Level2/Stars/Star1/On").activeSelf);
        Assert.False(Find("Levels/Level2/Stars/Star2/On").activeSelf);
        // 0.2 s after the load, the newly opened level 3 has shrunk below full scale, while level
        // 2, opened earlier, has not.
        EngineLoop.Advance(0.2f);
        Assert.True(Find("Level3").transform.localScale.x < 1);
        Assert.False(Find("Level2").transform.localScale.x < 1);

        // Loading again with the same saved progress plays no unlock sound.
        Assert.DoesNotContain("level unlock", Output(() => EngineLoop.Load("LevelSelection")));
        // LightA and LightB take turns: one second later, LightA is off and LightB is on.
        Assert.True(Get<Image>("LightA").enabled);
        EngineLoop.Advance(1);
        Assert.False(Get<Image>("LightA").enabled);
        Assert.True(Get<Image>("LightB").enabled);

        // Sound saved as 0 mutes both the music and the unlock sound on load.
        PlayerPrefs.SetInt("Sound", 0);
        EngineLoop.Load("LevelSelection");
        Assert.True(Get<AudioSource>("Background").mute);
        Assert.True(Get<AudioSource>("UnlockSound").mute);
    }

    [Fact]
    public void ChoosingALevel()
    {
        // On a fresh start level 2 is locked, so tapping it shows LockPanel and saves no level
        // number; tapping level 1 saves 1.
        EngineLoop.Load("LevelSelection");
        Do("Level2");
        Assert.True(Shown("LockPanel"));
        Assert.False(PlayerPrefs.HasKey("levelNumber"));
        Do("Level1");
        Assert.Equal(1, PlayerPrefs.GetInt("levelNumber"));

        // Next starts loading, and the dots show within 1.4 s. After 7 s more, GamePlay must have
        // loaded exactly once, not again on a later frame.
        string said = Output(() =>
        {
            Do("Next 1.4");
            Assert.True(Shown("Loading/Dot1"));
            Do("3 4");
        });
        Assert.Single(Regex.Matches(said, "scene: GamePlay"));
        Assert.True(Shown("Play"));

        // Back leaves for the main menu, whose MenuSound reports IsMainMenu. The level list is
        // gone there, so Find throws.
        EngineLoop.Load("LevelSelection");
        Do("Back");
        Assert.True(Find("MenuSound").GetComponent<SoundController>().IsMainMenu);
        Assert.Throws<System.ArgumentException>(() => Find("Levels"));
    }

    [Fact]
    public void LevelStart()
    {
        // Loading a level clears a failure flag left over from before.
        GamePlayValues.isLevelFailed = true;
        // Level 10 needs 13 customers, and that number shows both in the total and in the
        // briefing.
        LoadLevel(10);
        Assert.Equal("13", TextOf("Total"));
        Assert.Equal("13", TextOf("BriefingCustomers"));
        Assert.Equal("10", TextOf("BriefingLevel"));
        Assert.False(GamePlayValues.isLevelFailed);
        // Above level 1, no tutorial appears after Play.
        Assert.Contains("sound: music", Output(() => Do("Play")));
        Assert.False(Shown("Tutorial"));
    }

    [Fact]
    public void CustomersArrive()
    {
        // 1.4 s after Play, exactly one of the two walkers is active (Single throws otherwise),
        // drawn with a walk0_ sprite at a positive x.
        LoadLevel(2);
        Do("Play 1.4");
        GameObject walker = new[] { Find("Walker1"), Find("Walker2") }.Single(w => w.activeSelf);
        Assert.StartsWith("walk0_", walker.GetComponent<Image>().sprite.name);
        Assert.True(walker.transform.localPosition.x > 0);

        // The walker's number is the chair it reaches, and 3 - n is the other walker: 1 gives 2,
        // and 2 gives 1.
        int n = walker.name == "Walker1" ? 1 : 2;
        // 6.6 s later the walker is gone and the customer sits with a timer. Once zoomed in, only
        // the apron can be tapped.
        Do("6.6");
        Assert.False(walker.activeSelf);
        Assert.Equal("sit0_0", Get<Image>("Customer" + n).sprite.name);
        Assert.True(Shown("Timer" + n));
        Do("Zoom" + n);
        Assert.Equal(new[] { "Apron" + n }, Enabled(n));
        // A second later the request bubble shows the wanted look, the other walker sets off, and
        // two customers have been counted.
        Do("1");
        Assert.True(Shown("Request" + n));
        Assert.StartsWith("done0_", Get<Image>("Request" + n).sprite.name);
        Assert.True(Find("Walker" + (3 - n)).activeSelf);
        Assert.Equal(2, PlayerPrefs.GetInt("CustomerCounter"));
    }

    [Fact]
    public void Serving()
    {
        // For look 0 and style 0 the tools go: apron, spray, comb, scissors, a style choice, then
        // spray, dryer, comb, dye, spray, dryer and a last comb. Each wait lets that tool finish
        // before the next one is enabled.
        Seat(1);
        Do("Zoom1 Apron1 1.2");
        Assert.Equal(new[] { "Spray1" }, Enabled(1));
        Assert.True(Shown("Smile1a"));
        Do("Spray1 3.6");
        Assert.Equal(new[] { "Comb1" }, Enabled(1));
        Assert.Equal("sit0_1", Get<Image>("Customer1").sprite.name);
        Do("Comb1 1.2");
        Assert.Equal(new[] { "Scissor1" }, Enabled(1));
        Do("Scissor1");
        // The style menu stops game time (timeScale 0) until a style is picked.
        Assert.True(Shown("Styles1"));
        Assert.Equal(0, Time.timeScale);
        Do("Style1_0 3.2");
        Assert.Equal(new[] { "Spray1" }, Enabled(1));
        Assert.Equal("done0_3", Get<Image>("Customer1").sprite.name);
        Do("Spray1 3.6");
        Assert.Equal(new[] { "Dryer1" }, Enabled(1));
        // The tint follows the steps: (0.6, 0.7, 1) after this spray, (1, 0.9, 0.8) after the
        // dryer, and white again after the comb.
        Assert.Equal(new Color(0.6f, 0.7f, 1), Get<Image>("Customer1").color);
        Do("Dryer1 2.2");
        Assert.Equal(new[] { "Comb1" }, Enabled(1));
        Assert.Equal(new Color(1, 0.9f, 0.8f), Get<Image>("Customer1").color);
        Do("Comb1 1.2");
        Assert.Equal(new[] { "Dye1" }, Enabled(1));
        Assert.Equal(Color.white, Get<Image>("Customer1").color);
        Do("Dye1 2.2");
        Assert.Equal(new[] { "Spray1" }, Enabled(1));
        Do("Spray1 3.6 Dryer1 2.2");
        Assert.Equal(new[] { "Comb1" }, Enabled(1));
        // After the last comb and 2.2 s, no tool is left, the done0_0 sprite shows and the review
        // opens.
        Do("Comb1 2.2");
        Assert.Empty(Enabled(1));
        Assert.Equal("done0_0", Get<Image>("Customer1").sprite.name);
        Assert.True(Shown("Review1"));
    }

    [Fact]
    public void BuyingAStyle()
    {
        // Style 1 costs 100 coins. Buying it with 250 saves key 2Hair, leaves 150 and unlocks the
        // style at both chairs, but style 2 stays locked.
        Seat(1);
        Do("Zoom1 Apron1 1.2 Spray1 3.6 Comb1 1.2 Scissor1 0.1");
        PlayerPrefs.SetInt("Coins", 250);
        Do("Style1_1");
        Assert.True(Shown("StyleLocked1"));
        Assert.Equal("250", TextOf("TotalCoins1"));
        Do("Buy1");
        Assert.Equal(1, PlayerPrefs.GetInt("2Hair"));
        Assert.Equal(150, PlayerPrefs.GetInt("Coins"));
        Assert.False(Find("Style1_1/Lock").activeSelf);
        Assert.False(Find("Style2_1/Lock").activeSelf);
        Assert.True(Find("Style2_2/Lock").activeSelf);

        // Tapping Buy again for a style already owned charges nothing, and the panel is gone 1.6 s
        // later.
        Do("Buy1 1.6");
        Assert.Equal(150, PlayerPrefs.GetInt("Coins"));
        Assert.False(Shown("StyleLocked1"));

        // With 50 coins the purchase of style 2 fails: no key is saved and no coins are spent, and
        // the coin label is left rotated about x.
        PlayerPrefs.SetInt("Coins", 50);
        Do("Style1_2 Buy1 0.1");
        Assert.False(PlayerPrefs.HasKey("3Hair"));
        Assert.Equal(50, PlayerPrefs.GetInt("Coins"));
        Assert.NotEqual(0, Find("TotalCoins1").transform.localEulerAngles.x);
        // CloseBuy hides the panel, and style 2 stays locked.
        Do("CloseBuy1");
        Assert.False(Shown("StyleLocked1"));
        Assert.True(Find("Style1_2/Lock").activeSelf);
    }

    [Fact]
    public void PatienceBar()
    {
        Seat(1);
        // Ten seconds cost 0.075 of the bar, which is 0.0075 a second, checked to three decimals.
        float full = Get<Image>("Bar1").fillAmount;
        Do("10");
        Assert.Equal(full - 0.075f, Get<Image>("Bar1").fillAmount, 3);

        // WaitForOffer waits up to 200 s. By then the hurry-up sound has played once, the face
        // shows sad0, the bar is empty and game time is stopped.
        string said = Output(WaitForOffer);
        Assert.Single(Regex.Matches(said, "sound: hurry up"));
        Assert.Equal("sad0", Get<Image>("Smile1a").sprite.name);
        Assert.Equal(0, Get<Image>("Bar1").fillAmount);
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void ReviewAndPay()
    {
        Seat(1);
        // ServeToLastComb stops 1.1 s into the last comb, so left is the patience just before the
        // customer is done.
        ServeToLastComb(1, 0);
        float left = Get<Image>("Bar1").fillAmount;
        Do("1");
        Assert.True(Shown("Review1"));
        // A full star bar pays 20 coins. The tip is the patience left times the chair's TipFactor,
        // rounded down by FloorToInt.
        Assert.Equal(1, Get<Image>("StarBar1").fillAmount);
        Assert.Equal("20", TextOf("CoinsToGet1"));
        Assert.Equal(Mathf.FloorToInt(left * Get<ChairActivity>("Chair1").TipFactor), UINController.instance.BonusCoins);
        Assert.Equal("review0", Get<Image>("ReviewBg1").sprite.name);

        // Collecting brings the saved total to 120 without the tip; LevelResult shows the tip
        // added only at the level's end.
        Do("Collect1");
        Assert.Equal(120, PlayerPrefs.GetInt("Coins"));
        Assert.Equal("120", TextOf("Coins"));
        // 1.6 s later the served count is 1, the chair is empty, Walker1 is free again and the
        // canvas is back at state 0, the zoomed-out view.
        Do("1.6");
        Assert.Equal("1", TextOf("Served"));
        Assert.False(Shown("Customer1"));
        Assert.True(Find("Walker1").GetComponent<ChracterManage>().isAvailable);
        Assert.Equal(0, Get<Animator>("Canvas").GetInteger("CurrentState"));
    }

    [Fact]
    public void LevelResult()
    {
        // Level 1 needs one customer, so collecting it ends the level 2 s later: 3 stars, level 2
        // unlocked, and coins of 120 + tips.
        Seat(1);
        ServeToLastComb(1, 0);
        Do("1");
        int tips = UINController.instance.BonusCoins;
        string said = Output(() => Do("Collect1 2"));
        Assert.True(Shown("LevelComplete"));
        Assert.Contains("sound: level complete", said);
        Assert.Equal(3, PlayerPrefs.GetInt("STARS1"));
        Assert.Equal(2, PlayerPrefs.GetInt("unlockedLevels"));
        Assert.Equal(120 + tips, PlayerPrefs.GetInt("Coins"));
        Assert.False(Shown("LevelFailed"));
    }

    [Fact]
    public void RewardedVideo()
    {
        // The coin video pays 130 onto a total that starts unsaved, and the offer stays open.
        Seat(1);
        WaitForOffer();
        Do("RewardedCoins");
        Assert.Equal(130, PlayerPrefs.GetInt("Coins"));
        Assert.Equal("130", TextOf("RewardCoins"));
        Assert.True(Shown("RewardedVideoPanel"));

        // The rescue video closes the offer, restarts time and sets the bar to half. Ten seconds
        // then bring it to 0.42425, a drop of 0.07575.
        Do("RewardedRescue");
        Assert.False(Shown("RewardedVideoPanel"));
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(0.5f, Get<Image>("Bar1").fillAmount, 2);
        Do("10");
        Assert.Equal(0.42425f, Get<Image>("Bar1").fillAmount, 3);
        Assert.False(Shown("LevelFailed"));
    }

    [Fact]
    public void CameraZoom()
    {
        // Zooming on chair 2 sets the canvas state to 2 and shows only that chair's tools. Other
        // zoom buttons refuse taps until ZoomOut returns to state 0.
        Seat(2);
        Do("Zoom2");
        Assert.Equal(2, Get<Animator>("Canvas").GetInteger("CurrentState"));
        Assert.True(Shown("Tools2"));
        Assert.False(Shown("Tools1"));
        Assert.True(Shown("ZoomOut"));
        Assert.False(Program.Click("Zoom1"));
        Assert.Equal(2, Get<Animator>("Canvas").GetInteger("CurrentState"));

        Do("ZoomOut");
        Assert.Equal(0, Get<Animator>("Canvas").GetInteger("CurrentState"));
        Assert.False(Shown("ZoomOut"));
        Assert.True(Get<Button>("Zoom1").interactable);
    }

    [Fact]
    public void Sound()
    {
        // With Sound at 0, every listed source starts muted and Play prints no sound line.
        PlayerPrefs.SetInt("Sound", 0);
        LoadLevel(2);
        foreach (string source in new[] { "Background", "ButtonSource", "FailedSource", "CompleteSource", "DryerAnim1", "DryerAnim2" })
            Assert.True(Get<AudioSource>(source).mute, source);
        Assert.DoesNotContain("sound:", Output(() => Do("Play")));

        // With Sound at 1, Play prints a tap sound. Pause mutes music and effects but not
        // CompleteSource, and Resume unmutes them.
        PlayerPrefs.SetInt("Sound", 1);
        EngineLoop.Load("GamePlay");
        Assert.Contains("sound: tap", Output(() => Do("Play")));
        Do("Pause");
        Assert.True(Get<AudioSource>("Background").mute);
        Assert.True(Get<AudioSource>("Sounds").mute);
        Assert.False(Get<AudioSource>("CompleteSource").mute);
        Do("Resume");
        Assert.False(Get<AudioSource>("Background").mute);
        Assert.False(Get<AudioSource>("Sounds").mute);
    }

    [Fact]
    public void Tutorial()
    {
        // Level 1 shows its first tutorial step only after Play, with time stopped. Tapping the
        // step resumes time and shows the hand, while the next step's button stays disabled.
        LoadLevel(1);
        Assert.False(Shown("Tutorial0"));
        Do("Play");
        Assert.True(Shown("Tutorial0"));
        Assert.Equal(0, Time.timeScale);
        Do("Tutorial0");
        Assert.Equal(1, Time.timeScale);
        Assert.False(Shown("Tutorial0"));
        Assert.True(Shown("Hand0"));
        Assert.False(Get<Button>("Tutorial1").interactable);

        // After the scissor tap, the tutorial stops time again at step 5.
        Do("8 Zoom1 Apron1 1.2 Spray1 3.6 Comb1 1.2 Scissor1");
        Assert.True(Shown("Tutorial5"));
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void DelayedEvents()
    {
        // The events are set on an inactive object and timed from its activation: Enable is due
        // after 0.5 s and OnStart after 1 s.
        GameObject door = new GameObject("Door");
        door.SetActive(false);
        TriggerEvents events = door.AddComponent<TriggerEvents>();
        events.Enable = new UnityEngine.Events.UnityEvent();
        events.OnStart = new UnityEngine.Events.UnityEvent();
        events.Trigger = new UnityEngine.Events.UnityEvent();
        events.EnableTime = 0.5f;
        events.StartTime = 1;
        events.TriggerTime = 0.3f;
        int enabled = 0, started = 0, triggered = 0;
        events.Enable.AddListener(() => enabled++);
        events.OnStart.AddListener(() => started++);
        events.Trigger.AddListener(() => triggered++);

        door.SetActive(true);
        EngineLoop.Advance(0.6f);
        Assert.Equal((1, 0), (enabled, started));
        EngineLoop.Advance(0.5f);
        Assert.Equal(1, started);

        GameObject player = new GameObject("Player") { tag = "Player" };
        GameObject rock = new GameObject("Rock");
        // Each of the two Player entries fires Trigger once, some time between 0.2 and 0.4 s
        // later. The untagged rock fires none.
        door.SendMessage("OnTriggerEnter", player.AddComponent<Collider>());
        door.SendMessage("OnTriggerEnter", player.GetComponent<Collider>());
        door.SendMessage("OnTriggerEnter", rock.AddComponent<Collider>());
        EngineLoop.Advance(0.2f);
        Assert.Equal(0, triggered);
        EngineLoop.Advance(0.2f);
        Assert.Equal(2, triggered);

        // Activating the object again repeats Enable but not OnStart, so the counts become 2 and
        // 1.
        door.SetActive(false);
        door.SetActive(true);
        EngineLoop.Advance(1.2f);
        Assert.Equal((2, 1), (enabled, started));
    }

    [Fact]
    public void AnimationStateEnd()
    {
        // The sparkle shows 1.05 s after the apron tap and is inactive 0.6 s later.
        Seat(1);
        Do("Zoom1 Apron1 1.05");
        Assert.True(Shown("Sparkle1"));
        Do("0.6");
        Assert.False(Find("Sparkle1").activeSelf);
    }
}
