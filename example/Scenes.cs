using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Builds the game's scenes on the engine stand-in as the engine's scene files would: objects,
/// scripts with their field values, and the wiring of buttons, tweens and animations. Art and
/// sounds are blank placeholders that have only a name.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        EngineLoop.Register("LevelSelection", LevelSelection);
        EngineLoop.Register("GamePlay", GamePlay);
        EngineLoop.Register("UIMainMenu", () => MenuSound(true));
    }

    static GameObject Obj(string name, GameObject parent = null, bool active = true)
    {
        GameObject g = new GameObject(name);
        g.transform.SetParent(parent?.transform);
        g.SetActive(active);
        return g;
    }

    static Image Img(string name, GameObject parent, bool active = true, string sprite = null)
    {
        Image image = Obj(name, parent, active).AddComponent<Image>();
        image.sprite = sprite == null ? null : new Sprite(sprite);
        return image;
    }

    static Text Txt(string name, GameObject parent) => Obj(name, parent).AddComponent<Text>();

    static Button Btn(string name, GameObject parent, UnityAction onClick, bool active = true)
    {
        Button button = Img(name, parent, active).gameObject.AddComponent<Button>();
        if (onClick != null)
            button.onClick.AddListener(onClick);
        return button;
    }

    static AudioSource Source(string name, GameObject parent, string clip = null)
    {
        AudioSource source = Obj(name, parent).AddComponent<AudioSource>();
        source.clip = clip == null ? null : new AudioClip(clip);
        return source;
    }

    static Sprite[] Sprites(string prefix, int count)
    {
        Sprite[] sprites = new Sprite[count];
        for (int i = 0; i < count; i++)
            sprites[i] = new Sprite(prefix + i);
        return sprites;
    }

    static T Tween<T>(GameObject g, float duration, UnityAction onFinished = null) where T : TweenBase, new()
    {
        T tween = g.AddComponent<T>();
        tween.duration = duration;
        tween.to = new Vector3(1, 1, 1);
        if (onFinished != null)
            tween.onFinished.AddListener(onFinished);
        return tween;
    }

    static TriggerEvents Events(GameObject g)
    {
        TriggerEvents events = g.AddComponent<TriggerEvents>();
        events.Enable = new UnityEvent();
        events.OnStart = new UnityEvent();
        events.Trigger = new UnityEvent();
        return events;
    }

    /// <summary>
    /// An animated object, hidden at first. Its animation's event at `length` becomes a
    /// TriggerEvents Enable; one that the code shows again without hiding it ends its state with
    /// MyStateBehaviour, just after the event.
    /// </summary>
    static GameObject Animated(string name, GameObject parent, float length, UnityAction onEvent, bool hidesItself)
    {
        GameObject g = Img(name, parent, false).gameObject;
        Animator animator = g.AddComponent<Animator>();
        animator.stateLength = length + 0.1f;
        if (hidesItself)
            animator.behaviours = new StateMachineBehaviour[] { new MyStateBehaviour() };
        if (onEvent != null)
        {
            TriggerEvents events = Events(g);
            events.EnableTime = length;
            events.Enable.AddListener(onEvent);
        }
        return g;
    }

    static void MenuSound(bool mainMenu)
    {
        Obj("Background").AddComponent<AudioSource>().clip = new AudioClip("menu music");
        Obj("MenuSound").AddComponent<SoundController>().IsMainMenu = mainMenu;
    }

    static void LevelSelection()
    {
        MenuSound(true);
        UILevelSelection menu = Obj("LevelSelection").AddComponent<UILevelSelection>();
        menu.totalLevels = 12;
        menu.levelsSelection = Obj("Levels");
        for (int n = 1; n <= menu.totalLevels; n++)
        {
            int level = n;
            GameObject button = Btn("Level" + n, menu.levelsSelection, () => menu.OnLevelClick(level)).gameObject;
            Tween<TweenScale>(button, 0.3f);
            Tween<TweenScale>(button, 0.5f);
            Obj("Lock", button, n > 1);
            GameObject stars = Obj("Stars", button);
            for (int s = 0; s < 3; s++)
                Obj("On", Obj("Star" + s, stars), false);
        }
        Btn("Next", null, menu.OnNextClick);
        Btn("Back", null, menu.OnBackClick);
        menu.LockPanel = Obj("LockPanel", null, false);
        menu.loadingScreen = Obj("Loading", null, false);
        menu.dots = new GameObject[3];
        for (int i = 0; i < menu.dots.Length; i++)
            menu.dots[i] = Obj("Dot" + i, menu.loadingScreen, false);
        menu.audioSource = Source("UnlockSound", null);
        menu.unlockClip = new AudioClip("level unlock");
        menu.a = Img("LightA", null);
        menu.b = Img("LightB", null);
        menu.b.enabled = false;
    }

    static void GamePlay()
    {
        GameObject canvas = Obj("Canvas");
        Animator zoom = canvas.AddComponent<Animator>();
        CameraZoom cameraZoom = canvas.AddComponent<CameraZoom>();
        Source("Background", null, "music");

        ButtonScript buttonScript = Obj("Sounds").AddComponent<ButtonScript>();
        buttonScript.gameObject.AddComponent<AudioSource>();
        buttonScript.clip = new AudioClip("tap");
        buttonScript.ItemTap = new AudioClip("item tap");
        buttonScript.hurryUp = new AudioClip("hurry up");
        buttonScript.CoinCollection = new AudioClip("coins");
        buttonScript.itemUnlock = new AudioClip("item unlock");

        GameObject chairs = Obj("Chairs");
        ChairActivity[] chair = { Chair(chairs, 1, zoom), Chair(chairs, 2, zoom) };
        ChracterManage[] walkers = { Walker(chair[0]), Walker(chair[1]) };

        SoundController sound = Obj("SoundController").AddComponent<SoundController>();
        Source("ButtonSource", sound.gameObject);
        Source("BackgroundSource", sound.gameObject);
        sound.faild = Source("FailedSource", sound.gameObject);
        sound.complete = Source("CompleteSource", sound.gameObject);
        sound.FailedClip = new AudioClip("level failed");
        sound.CompleteClip = new AudioClip("level complete");
        sound.Chairs = new[] { chair[0].gameObject, chair[1].gameObject };

        ChracterSprites looks = Obj("Looks").AddComponent<ChracterSprites>();
        looks.CharcterImages = new Images[6];
        for (int k = 0; k < looks.CharcterImages.Length; k++)
        {
            string style = k == 0 || k == 1 || k == 3 ? "" : "g";
            looks.CharcterImages[k] = new Images
            {
                walkingFrames = Sprites("walk" + k + "_", 5),
                sittingFrames = Sprites("sit" + k + "_", 5),
                DoneThings = Sprites("done" + k + "_", 12),
                Smiles = new[] { new Sprite("smile" + k), new Sprite("sad" + k) },
                Eyes = new Sprite("eyes" + k),
                StyleImgs = new[] { new Sprite(style + "1"), new Sprite(style + "2"), new Sprite(style + "3") },
                ReviewSprite = new Sprite("review" + k)
            };
        }

        CustomerHandler customers = Obj("Customers").AddComponent<CustomerHandler>();
        customers.chracters = walkers;
        customers.ChairRange = 2;
        customers.TotalCustomerText = Txt("Total", null);
        customers.ServedCustomerText = Txt("Served", null);
        customers.PauseLevelNoText = Txt("PauseLevel", null);
        customers.BrifingLevelText = Txt("BriefingLevel", null);
        customers.BrifingCustomerText = Txt("BriefingCustomers", null);

        Btn("Play", null, () => { sound.Startplay(); customers.GenerateNextCustomer(); });
        Btn("Pause", null, sound.StopSound);
        Btn("Resume", null, sound.ResumeSound);
        cameraZoom.ZoomOutBtn = Btn("ZoomOut", null, cameraZoom.ZoomOut, false).gameObject;
        cameraZoom.BtnsIntrect = new[] { Btn("Zoom1", null, () => cameraZoom.ZoomIn(1)), Btn("Zoom2", null, () => cameraZoom.ZoomIn(2)) };
        cameraZoom.btns = new[] { chair[0].OtherBtns, chair[1].OtherBtns };

        UINController ui = Obj("UI").AddComponent<UINController>();
        ui.CoinsText = Txt("Coins", null);
        ui.LevelCompletePanel = Obj("LevelComplete", null, false);
        ui.LevelFailedPanel = Obj("LevelFailed", null, false);

        RewardedVideoManger reward = Obj("RewardedVideo").AddComponent<RewardedVideoManger>();
        reward.RewardPanel = Obj("RewardedVideoPanel", reward.gameObject, false);
        Animator countdown = reward.RewardPanel.AddComponent<Animator>();
        countdown.stateLength = 10;
        countdown.unscaledTime = true;
        countdown.behaviours = new StateMachineBehaviour[] { new MyStateTmer() };
        Button coins = Btn("RewardedCoins", reward.RewardPanel, null);
        coins.onClick.AddListener(() => reward.Show(coins.gameObject));
        Button rescue = Btn("RewardedRescue", reward.RewardPanel, null);
        rescue.onClick.AddListener(() => reward.Show(rescue.gameObject));
        Btn("No", reward.RewardPanel, reward.OnNo);
        reward.CoinTextRewardPanel = Txt("RewardCoins", reward.RewardPanel);
        reward.CoinsPlus30Particles = Animated("CoinsPlus30", reward.RewardPanel, 1, null, true);

        TutorialThings tutorial = Obj("Tutorial").AddComponent<TutorialThings>();
        tutorial.things = new Button[6];
        tutorial.Hands = new GameObject[6];
        for (int i = 0; i < tutorial.things.Length; i++)
        {
            int turn = i;
            Button hint = tutorial.things[i] = Btn("Tutorial" + i, tutorial.gameObject, null);
            hint.onClick.AddListener(() => { tutorial.SetTimeScale(1); tutorial.ChangeToBtns(turn); hint.gameObject.SetActive(false); });
            tutorial.Hands[i] = Obj("Hand" + i, tutorial.gameObject, false);
        }
    }

    static ChairActivity Chair(GameObject chairs, int n, Animator zoom)
    {
        ChairActivity chair = Obj("Chair" + n, chairs).AddComponent<ChairActivity>();
        GameObject g = chair.gameObject;
        chair.ZoomId = n;
        chair.CanvasAnimator = zoom;
        chair.TipFactor = 10;
        chair.normalColor = Color.white;
        chair.wetColor = new Color(0.6f, 0.7f, 1);
        chair.DryColor = new Color(1, 0.9f, 0.8f);
        chair.sittingImages = new Sprite[2];
        chair.WetSprites = new Sprite[3];
        chair.DoneImages = new Sprite[3];
        chair.AfterCuttingSprites = new Sprite[3];

        chair.OtherBtns = Obj("Tools" + n, g, false);
        string[] tools = { "Apron", "Spray", "Comb", "Scissor", "Dryer", "Dye", "Shave" };
        UnityAction[] clicks = { chair.OnClickApren, chair.OnClickSpray, chair.OnClickComb, chair.OnClickScissor,
            chair.OnClickDryer, chair.OnClickDye, chair.OnClickShaving };
        chair.Btns = new GameObject[tools.Length];
        for (int i = 0; i < tools.Length; i++)
        {
            chair.Btns[i] = Btn(tools[i] + n, chair.OtherBtns, clicks[i], false).gameObject;
            Obj("Hint", chair.Btns[i], false);
            Tween<TweenPosition>(chair.Btns[i], 0.3f);
        }

        chair.RequirementImage = Img("Request" + n, g, false);
        chair.dots = new GameObject[3];
        for (int i = 0; i < chair.dots.Length; i++)
            chair.dots[i] = Obj("Dot" + n + "_" + i, g, false);
        chair.Timer = Obj("Timer" + n, g, false);
        chair.innerBar = Img("Bar" + n, chair.Timer).gameObject;

        chair.SittingCustomer = Img("Customer" + n, g, false).gameObject;
        Obj("Appren", g, false);
        chair.Appern = Img("ApronFly" + n, chair.SittingCustomer).gameObject;
        Tween<TweenPosition>(chair.Appern, 1, chair.AppernReached);
        Tween<TweenRotation>(chair.Appern, 1);
        chair.Eyes = chair.eyes1 = Img("Eyes" + n + "a", chair.SittingCustomer).gameObject;
        chair.eyes2 = Img("Eyes" + n + "b", chair.SittingCustomer).gameObject;
        chair.Smile = chair.Smile1 = Img("Smile" + n + "a", chair.SittingCustomer, false).gameObject;
        chair.Smile2 = Img("Smile" + n + "b", chair.SittingCustomer, false).gameObject;
        chair.PlayerBeard = Img("Beard" + n, chair.SittingCustomer, false).gameObject;

        chair.ActivityParticle = Animated("Sparkle" + n, g, 0.5f, null, true);
        chair.CombAnimation1 = Animated("CombAnim" + n + "_1", g, 1, chair.OnCombComplete, false);
        chair.CombAnimation2 = Animated("CombAnim" + n + "_2", g, 1, chair.OnCombComplete, false);
        chair.CombAnimation3 = Animated("CombAnim" + n + "_3", g, 1, chair.OnCombComplete, false);
        chair.CombAnimation4 = Animated("CombAnim" + n + "_4", g, 1, chair.OnCombComplete, false);
        chair.AfterComb = Animated("AfterComb" + n, g, 1, chair.OnCombComplete, true);
        chair.SprayBottle = Animated("SprayAnim" + n, g, 3.5f, chair.SprayComplete, true);
        chair.DryerAnmation = Animated("DryerAnim" + n, g, 2, chair.OnDryerDone, false);
        chair.DyeAnimation = Animated("DyeAnim" + n, g, 2, chair.OnDyeDone, false);
        chair.BeardAnimation = Animated("BeardAnim" + n, g, 2, chair.OnShavingDone, false);
        chair.HairCuttingParticles = Animated("Cutting" + n, g, 3, chair.OnScissorDone, false);
        chair.DisApperParticles = Animated("Disappear" + n, g, 1, null, false);
        chair.DryerAnmation.AddComponent<AudioSource>().playOnAwake = true;
        chair.DryerAnmation.GetComponent<AudioSource>().clip = new AudioClip("dryer");

        chair.CuttingButtonsPanel = Obj("Styles" + n, g, false);
        chair.HairButton = new Image[3];
        for (int i = 0; i < chair.HairButton.Length; i++)
        {
            int id = i;
            chair.HairButton[i] = Btn("Style" + n + "_" + i, chair.CuttingButtonsPanel, () => chair.ClickOnStyle(id)).GetComponent<Image>();
            chair.HairButton[i].sprite = new Sprite(i + 1 + "");
            GameObject style = chair.HairButton[i].gameObject;
            Obj("Lock", style, false);
            Events(style).Enable.AddListener(() => chair.CheckBtnLock(style));
        }
        chair.HintImage = Img("Wish" + n, chair.CuttingButtonsPanel);

        chair.StyleLockedPannel = Obj("StyleLocked" + n, g, false);
        chair.LockedStyleImage = Img("LockedStyle" + n, chair.StyleLockedPannel);
        chair.TotalCoinsText = Txt("TotalCoins" + n, chair.StyleLockedPannel);
        Tween<TweenRotation>(chair.TotalCoinsText.gameObject, 0.3f);
        Btn("Buy" + n, chair.StyleLockedPannel, () => chair.OnClickBuyStyle(chair.LockedStyleImage.gameObject));
        Btn("CloseBuy" + n, chair.StyleLockedPannel, chair.CloseStyleBuyPanel);
        chair.UnlockedParticles = Animated("Unlocked" + n, chair.StyleLockedPannel, 1, null, true);

        chair.ReviewPanel = Obj("Review" + n, g, false);
        Img("ReviewBg" + n, chair.ReviewPanel);
        chair.StarBar = Img("StarBar" + n, chair.ReviewPanel);
        chair.CoinsToGet = Txt("CoinsToGet" + n, chair.ReviewPanel);
        chair.Iwant = Img("Iwant" + n, chair.ReviewPanel);
        chair.YouDid = Img("YouDid" + n, chair.ReviewPanel);
        Btn("Collect" + n, chair.ReviewPanel, chair.Collect);

        chair.Barber = Img("Barber" + n, chairs, true, "barber").gameObject;
        chair.BarberImg = chair.Barber.GetComponent<Image>().sprite;
        SpriteAnimation cutting = chair.Barber.AddComponent<SpriteAnimation>();
        cutting.frames = Sprites("barber cut", 2);
        cutting.enabled = false;
        chair.RightArm = Obj("RightArm" + n, chair.Barber, false);
        chair.LeftArm = Obj("LeftArm" + n, chair.Barber, false);
        return chair;
    }

    /// <summary>
    /// A customer that walks four paths to its chair, each with its walk animation, and then sits
    /// down there.
    /// </summary>
    static ChracterManage Walker(ChairActivity chair)
    {
        GameObject g = Img("Walker" + chair.ZoomId, null, false).gameObject;
        ChracterManage walker = g.AddComponent<ChracterManage>();
        walker.NoOfStates = 4;
        walker.CurrentChair = chair;
        chair.walikngChracter = g;
        for (int i = 0; i < 3; i++)
            Tween<TweenPosition>(g, 1.5f, () => walker.NextBoth(0));
        Tween<TweenPosition>(g, 1.5f, () =>
        {
            g.SetActive(false);
            chair.SittingCustomer.SetActive(true);
            chair.SetReq();
            chair.CheckItemsDone();
            chair.StartTimer();
        });
        foreach (int frames in new[] { 2, 2, 4, 2 })
        {
            SpriteAnimation walk = g.AddComponent<SpriteAnimation>();
            walk.frames = new Sprite[frames];
            walk.isPlaying = false;
        }
        Tween<TweenScale>(g, 0.3f);
        return walker;
    }
}
