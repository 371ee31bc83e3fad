/*
 * Runs one barber chair's service of a customer as a chain of tool buttons in Btns. A tool click
 * starts an animation and disables its button, and a completion handler such as SprayComplete or
 * OnCombComplete enables the next button. WashCounter, DryerCounter and CombCounter pick the
 * stage, so the spray, dryer and comb lead to different next steps on each pass. A fill bar
 * drained by a self-rescheduling Invoke limits the service. When the final look is shown,
 * DisaaperCustomer scores it against the cached request and opens a review panel whose Collect
 * pays the coins. Coins, style unlocks and the sound switch live in PlayerPrefs, and dissapper
 * resets the chair and asks CustomerHandler for the next customer.
 */
using UnityEngine;

using System.Collections;

using UnityEngine.UI;



public class ChairActivity : MonoBehaviour {



    /// <summary>
    /// Roles follow the handlers that disable each button: 0 OnClickApren, 1 OnClickSpray, 2
    /// OnClickComb, 3 OnClickScissor, 4 OnClickDryer, 5 OnClickDye, 6 OnClickShaving. Each button's
    /// child 0 is shown when the button becomes usable and hidden once it is used.
    /// </summary>
    public GameObject[] Btns;

    public int requirementsNo;

    /// <summary>
    /// Compared with CanvasAnimator's "CurrentState" in OnScissorDone and passed to
    /// CameraZoom.CheckZoomOut, so it must equal this chair's zoom state number.
    /// </summary>
    public int ZoomId = 1;

    public GameObject[] dots;

    public Image RequirementImage;

    public Sprite RequirementSprite;



    public GameObject Appern;

    public GameObject ActivityParticle;



    public GameObject CombAnimation;



    public GameObject CombAnimation1;

    public GameObject CombAnimation2;

    public GameObject CombAnimation3;

    public GameObject CombAnimation4;



    public GameObject SprayBottle;

    public GameObject SittingCustomer;

    public GameObject Eyes;

    public GameObject eyes1;

    public GameObject eyes2;

    /// <summary>
    /// Only sittingImages[1] is used here, set after the first spray and after the first comb.
    /// </summary>
    public Sprite[] sittingImages;





    [Header("Scissor")]

    public GameObject HairCuttingParticles;

    public Sprite BarberImg;

    public Sprite AfterCutting;

    public GameObject Barber;

    public GameObject RightArm;

    public GameObject LeftArm;



    public GameObject DryerAnmation;



    public GameObject DyeAnimation;



    public GameObject PlayerBeard;

    public GameObject BeardAnimation;



    /// <summary>
    /// WetSprites[0] and WetSprites[1] are shown 1.5 s and 3 s after the first spray only.
    /// </summary>
    public Sprite[] WetSprites;

    /// <summary>
    /// A young, non-female customer gets a beard on spraying, a shaving step after the third comb,
    /// and ShavingPrice added to the pay.
    /// </summary>
    public bool isYoung;

    public bool isFemale;

    public GameObject Timer;

    public GameObject innerBar;

    public GameObject DisApperParticles;



    public GameObject walikngChracter;



    //Smile

    [Space(10)]

    [Header("Smiles")]

    public GameObject Smile;

    public GameObject Smile1;

    public GameObject Smile2;



    public Sprite SadFace;

    public Sprite smileFace;



    /// <summary>
    /// TipFactor scales the fraction of the time bar left when DisaaperCustomer runs.
    /// </summary>
    [Space(10)]

    [Header("TIPCal")]

    public float TipFactor;

    public float TipValue;





    /// <summary>
    /// HairButton, DoneImages and AfterCuttingSprites share one style index, and ClickOnStyle(id)
    /// reads all three at id.
    /// </summary>
    [Space(10)]

    [Header("Btns HairCutting")]



    public Image[] HairButton;

    public Sprite[] DoneImages;

    public Image HintImage;

    public Sprite[] AfterCuttingSprites;

    public GameObject CuttingButtonsPanel;

    public GameObject OtherBtns;



    [Space(10)]

    [Header("HairStyle Unlocking")]

    public GameObject StyleLockedPannel;

    public Text TotalCoinsText;

    public Image LockedStyleImage;

    public GameObject UnlockedParticles;



    [Space(10)]

    [Header("EndReview")]

    public GameObject ReviewPanel;

    public Sprite ReviewBg;



    public Image StarBar;



    public Text CoinsToGet;



    public Image Iwant;

    public Image YouDid;



    /// <summary>
    /// Each counter counts finished passes of its step and selects the next button in the matching
    /// completion handler. DisaaperCustomer and dissapper set them back to zero.
    /// </summary>
    [Space(10)]

    [Header("Counters")]

    int WashCounter;

    int DryerCounter;

    int CombCounter;





    public GameObject AfterComb;





    [Space(10)]

    [Header("Colors")]

    public Color normalColor;

    public Color wetColor;

    public Color DryColor;



    int eyeCounter;



    /// <summary>
    /// Set by OnItems and cleared in dissapper, so CheckItemsDone opens the tools only once per
    /// customer.
    /// </summary>
    bool itemsDone;

    Sprite originalRequest;

    public Animator CanvasAnimator;

    bool once;

    /// <summary>
    /// Computed in DisaaperCustomer and paid by Collect, so Collect must follow the review of the
    /// same customer.
    /// </summary>
    int earned;





    void Start () {

        // On first run the player starts with 100 coins.
        if (!PlayerPrefs.HasKey("Coins"))

        {

            PlayerPrefs.SetInt("Coins", 100);



        }



        

        // Starts the blink loop, which EyesBlinking keeps alive by rescheduling itself.
        Invoke("EyesBlinking", 0.3f);





        // Unlock keys are the sprite name plus "Hair", so this and the next default leave the
        // styles whose sprites are named "1" and "g1" unlocked.
        if (!PlayerPrefs.HasKey("1Hair"))

        {

            PlayerPrefs.SetInt("1Hair", 1);

        }





        if (!PlayerPrefs.HasKey("g1Hair"))

        {

            PlayerPrefs.SetInt("g1Hair", 1);

        }



        WashCounter = DryerCounter = CombCounter = 0;



    }

    /// <summary>
    /// Runs every 0.5 s. An active Eyes is hidden at once, and an inactive one is shown only when
    /// eyeCounter reaches 3. Starting from 0 with Eyes active, the calls give counters 1 (hide), 2,
    /// then 3 (show, reset to 0), so Eyes shows for 0.5 s out of every 1.5 s.
    /// </summary>
    void EyesBlinking()

    {

        eyeCounter++;

        eyeCounter = eyeCounter % 4;

        if (Eyes.activeInHierarchy)

        {

            Eyes.SetActive(false);



        }

        else



        {

            if (eyeCounter == 3)

            {

                Eyes.SetActive(true);

                eyeCounter = 0;

            }



        }



        Invoke("EyesBlinking", 0.5f);





    }



    void OffSmile()

    {

        Smile.SetActive(false);



    }



    void SmileSmile()

    {

        Smile.GetComponent<Image>().sprite = smileFace;



        Smile.SetActive(true);

		// SmileSmile hides the face after 1.5 s; SadSmile below schedules no hide.
		Invoke ("OffSmile", 1.5f);

    }



    void SadSmile()

    {

        Smile.GetComponent<Image>().sprite = SadFace;



        Smile.SetActive(true);



    }



    /// <summary>
    /// Also re-enables the Eyes image, which OnScissorDone disables.
    /// </summary>
    public void SetReq()

    {

        StartCoroutine(setRequirement());

        Eyes.GetComponent<Image>().enabled = true;

    }





    /// <summary>
    /// Rewinds and replays each button's TweenPosition, so buttons shown later start their motion
    /// from the same position.
    /// </summary>
    public void offAllItems()

    {

        for (int i = 0; i < Btns.Length; i++)

        {

            Btns[i].SetActive(false);

            Btns[i].GetComponent<TweenPosition>().ResetToBeginning();

            Btns[i].GetComponent<TweenPosition>().PlayForward();

        }

    }





    public void CheckItemsDone()

    {

            if (itemsDone == false)

            {

                OnItems();



            }

    }



    /// <summary>
    /// Only Btns[0] is activated. The others are made non-interactable and their tweens replayed,
    /// but their active state is left as it was.
    /// </summary>
    public void OnItems()

    {

        itemsDone = true;



        Btns[0].SetActive(true);

        for (int i = 1; i < Btns.Length; i++)

        {

            Btns[i].GetComponent<Button>().interactable = false;

            Btns[i].GetComponent<TweenPosition>().ResetToBeginning();

            Btns[i].GetComponent<TweenPosition>().PlayForward();

        }

        Btns[0].GetComponent<Button>().interactable = true;





    }

    /// <summary>
    /// The sprite is cached in originalRequest because ClickOnStyle later replaces
    /// RequirementSprite, while the review must compare the result against the original request.
    /// </summary>
    IEnumerator setRequirement()

    {

        RequirementImage.sprite = RequirementSprite;

        originalRequest = RequirementSprite;



        requirementsNo = 0;



        // The dots appear 0.2 s apart and the request image after 0.8 s, all in scaled time, so a
        // zero timeScale holds the sequence.
        yield return new WaitForSeconds(0.2f);



        dots[0].SetActive(true);

        yield return new WaitForSeconds(0.2f);



        dots[1].SetActive(true);

        yield return new WaitForSeconds(0.2f);



        dots[2].SetActive(true);

        yield return new WaitForSeconds(0.2f);

        RequirementImage.gameObject.SetActive(true);

    }



    public void OnClickScissor()

    {

       

        // Hides the marker on Btns[3]; the button itself stays until ClickOnStyle hides it.
        Btns[3].transform .GetChild (0).gameObject.SetActive(false);

        if (PlayerPrefs.GetInt("levelNumber") == 1)

        {



            TutorialThings._instance.NextTurn(5);



        }



        if (PlayerPrefs.GetInt("Sound", 1) == 1)

        {

            ButtonScript.instance.MyClip(ButtonScript.instance.ItemTap);

        }





        CuttingButtonsPanel.SetActive( true);

        OtherBtns.gameObject.SetActive(false);

        // Freezes scaled time while the style panel is open, which also stops the timer's Invoke
        // loop. ClickOnStyle on an unlocked style, or CloseStyleBuyPanel, sets it back to 1.
        Time.timeScale = 0f;

    }



    /// <summary>
    /// Runs after a style is chosen. It stops the barber animation, shows the AfterCutting sprite
    /// set by ClickOnStyle, and reopens Btns[1] for the second spray.
    /// </summary>
    public void OnScissorDone()

    {

        



        //Smile

        SmileSmile();





        //AnimationPartciles

        ActivityParticle.GetComponent<Animator>().Rebind();

        ActivityParticle.SetActive(true);

        Eyes.GetComponent<Image>().enabled = false;



        //animation Stop

        Barber.GetComponent<SpriteAnimation>().enabled = false;

        RightArm.SetActive(false);

        LeftArm.SetActive(false);



        //Sprite set

        Barber.GetComponent<Image>().sprite = BarberImg;



        HairCuttingParticles.SetActive(false);

        SittingCustomer.GetComponent<Image>().sprite = AfterCutting;







        //Comb

        CombAnimation.SetActive(false);

        Btns[1].GetComponent<Button>().interactable = true;

        Btns[1].transform.GetChild(0).gameObject.SetActive(true);





        CuttingButtonsPanel.SetActive(false);

        

        // OtherBtns comes back only while the camera is zoomed on this chair.
        if (CanvasAnimator.GetInteger("CurrentState") == ZoomId)

        {

            OtherBtns.gameObject.SetActive(true);

        }



    }

    /// <summary>
    /// Child 0 acts as the lock overlay. It is hidden when PlayerPrefs holds 1 under the sprite
    /// name plus "Hair", and shown otherwise, including when the key is missing, which GetInt reads
    /// as 0.
    /// </summary>
    public void CheckBtnLock(GameObject styleButton)

    {

        if (PlayerPrefs.GetInt(styleButton.GetComponent<Image>().sprite.name + "Hair") == 1)

        {

            styleButton.transform.GetChild(0).gameObject.SetActive(false);



        }

        else

        {

            styleButton.transform.GetChild(0).gameObject.SetActive(true);



        }





    }



    public void ClickOnStyle(int id)

    {

        // A visible overlay means the style is locked: the buy panel opens and timeScale stays 0.
        if (HairButton[id].transform.GetChild(0).gameObject.activeInHierarchy == true)

        {

            LockedStyleImage.sprite = HairButton[id].sprite;

            TotalCoinsText.text = PlayerPrefs.GetInt("Coins") + "";

            StyleLockedPannel.SetActive(true);

        }

        else

        {

            Time.timeScale = 1f;

            // AfterCutting is shown by OnScissorDone and RequirementSprite by waitNext or
            // ChangeImage, so the chosen style becomes the finished look scored in
            // DisaaperCustomer.
            AfterCutting = AfterCuttingSprites[id];



            RequirementSprite = DoneImages[id];



            Barber.GetComponent<SpriteAnimation>().enabled = true;

            RightArm.SetActive(true);

            LeftArm.SetActive(true);



            HairCuttingParticles.SetActive(true);



            // Hides the scissor button, so the cut cannot be started again for this customer.
            Btns[3].SetActive(false);



            CuttingButtonsPanel.SetActive(false);

            OtherBtns.gameObject.SetActive(true);

        }



    }





    public void ReFreshBtns()

    {



        // Only HairButton[0] to HairButton[2] are refreshed. This method is also reached through
        // the BroadcastMessage in OnClickBuyStyle, which calls it on every component under the
        // parent object that defines it.
        for (int i = 0; i < 3; i++)

        {

            if (PlayerPrefs.GetInt(HairButton[i].sprite.name + "Hair") == 1)

            {

                HairButton[i].transform.GetChild(0).gameObject.SetActive(false);



            }

            else

            {

                HairButton[i].transform.GetChild(0).gameObject.SetActive(true);



            }





        }



    }





    public void ShowUnlockPanel()

    {

        StyleLockedPannel.SetActive(true);



    }



    public void CloseStyleBuyPanel()

    {

        Time.timeScale = 1f;

        if (PlayerPrefs.GetInt("Sound", 1) == 1)

        {

            ButtonScript.instance.MyClip(ButtonScript.instance.ItemTap);

        }

        StyleLockedPannel.SetActive(false);



    }



    /// <summary>
    /// A style costs 100 coins: with 250 coins the key is set to 1, coins drop to 150, and the
    /// panel hides after 1.5 s. With 100 or more coins but an already unlocked style, nothing
    /// changes. With fewer than 100 coins, the coin text's TweenRotation replays.
    /// </summary>
    public void OnClickBuyStyle(GameObject styleImage)

    {



        if (PlayerPrefs.GetInt("Sound", 1) == 1)

        {

            ButtonScript.instance.Click();

        }





        if (PlayerPrefs.GetInt("Coins") >= 100 && PlayerPrefs.GetInt(styleImage.GetComponent<Image>().sprite.name + "Hair") != 1)



        {

            Time.timeScale = 1f;



            PlayerPrefs.SetInt(styleImage.GetComponent<Image>().sprite.name + "Hair", 1);



            PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins") - 100);



            gameObject.transform.parent.gameObject.BroadcastMessage("ReFreshBtns", SendMessageOptions.DontRequireReceiver);



            TotalCoinsText.text = PlayerPrefs.GetInt("Coins") + "";

            UnlockedParticles.SetActive(true);

            // timeScale was set to 1 above, so this Invoke can fire.
            Invoke("HideUnlockPanel", 1.5f);



        }

        else if (PlayerPrefs.GetInt("Coins") < 100)

        {



            TotalCoinsText.gameObject.GetComponent<TweenRotation>().ResetToBeginning();

            TotalCoinsText.gameObject.GetComponent<TweenRotation>().PlayForward();



        }







    }



    public void HideUnlockPanel()

    {

        StyleLockedPannel.SetActive(false);



    }



    public void OnClickApren()

    {

        // Resets the customer and face tints to normalColor before the apron tween starts,
        // clearing any DryColor left from the previous customer.
        SittingCustomer.GetComponent<Image>().color = normalColor;

        Smile.GetComponent<Image>().color = normalColor;



        if (PlayerPrefs.GetInt("Sound", 1) == 1)

        {

            ButtonScript.instance.MyClip(ButtonScript.instance.ItemTap);

        }



        Appern.GetComponent<TweenPosition>().ResetToBeginning();

        Appern.GetComponent<TweenRotation>().ResetToBeginning();



        Appern.GetComponent<TweenPosition>().PlayForward();

        Appern.GetComponent<TweenRotation>().PlayForward();





        Btns[0].GetComponent<Button>().interactable = false;



        Btns[0].transform.GetChild(0).gameObject.SetActive(false);





    }



    /// <summary>
    /// Rewinds the apron tweens and shows the child named "Appren", which must exist directly under
    /// this object. It then activates and opens Btns[1] for the first spray, since OnItems left
    /// that button's active state alone.
    /// </summary>
    public void AppernReached()

    {

        Appern.GetComponent<TweenPosition>().ResetToBeginning();

        Appern.GetComponent<TweenRotation>().ResetToBeginning();



        //Appren Particles



        ActivityParticle.GetComponent<Animator>().Rebind();

        ActivityParticle.SetActive(true);





        //Appren Img on Chracter



        gameObject.transform.Find("Appren").gameObject.SetActive(true);



        Btns[1].GetComponent<Button>().interactable = true;



        Btns[1].transform.GetChild(0).gameObject.SetActive(true);

        Btns[1].SetActive(true);

        SmileSmile();



    }



    /// <summary>
    /// Keeps the x of the "Appren" child's anchored position and sets only its y.
    /// </summary>
    public void setApronPos(float value)

    {

        GameObject apron = transform.Find("Appren").gameObject;



        apron.GetComponent<RectTransform>().anchoredPosition = new Vector2(

            apron.GetComponent<RectTransform>().anchoredPosition.x, value);



    }



    public void btnReached()

    {

    }



    public void OnClickDryer()

    {



        // Rebind restarts the dryer Animator from its default state before the object is
        // activated.
        DryerAnmation.GetComponent<Animator>().Rebind();



        if (PlayerPrefs.GetInt("Sound", 1) == 1)

        {

            ButtonScript.instance.MyClip(ButtonScript.instance.ItemTap);

        }



        DryerAnmation.SetActive(true);

        Btns[4].GetComponent<Button>().interactable = false;



        Btns[4].transform.GetChild(0).gameObject.SetActive(false);





    }



    public void OnDryerDone()



    {



        Btns[2].GetComponent<Button>().interactable = true;





        // Each of the three DryerCounter branches hides the dryer and reopens Btns[2], so the comb
        // follows every listed dryer pass in the same way.
        if (DryerCounter == 0)

        {

            DryerAnmation.SetActive(false);

            Btns[2].GetComponent<Button>().interactable = true;



            Btns[2].transform.GetChild(0).gameObject.SetActive(true);

        }

        else if (DryerCounter == 1)

        {

            DryerAnmation.SetActive(false);

            Btns[2].GetComponent<Button>().interactable = true;



            Btns[2].transform.GetChild(0).gameObject.SetActive(true);





        }

        else if (DryerCounter == 2)

        {

            DryerAnmation.SetActive(false);

            Btns[2].GetComponent<Button>().interactable = true;



            Btns[2].transform.GetChild(0).gameObject.SetActive(true);



        }

        // The DryColor tint stays until the second comb restores normalColor.
        Smile.GetComponent<Image>().color = DryColor;

        SittingCustomer.GetComponent<Image>().color = DryColor;



        DryerCounter++;





        SmileSmile();





    }



    public void OnClickComb()

    {

        // The first comb plays CombAnimation and later combs play AfterComb. Both lock Btns[2]
        // until OnCombComplete.
        if (CombCounter == 0)

        {

            CombAnimation.SetActive(false);



            if (PlayerPrefs.GetInt("Sound", 1) == 1)



            {

                ButtonScript.instance.MyClip(ButtonScript.instance.ItemTap);



            }



            Btns[2].GetComponent<Button>().interactable = false;

            Btns[2].transform.GetChild(0).gameObject.SetActive(false);





            CombAnimation.GetComponent<Animator>().Rebind();

            CombAnimation.SetActive(true);

        }

        else

        {



            if (PlayerPrefs.GetInt("Sound", 1) == 1)



            {

                ButtonScript.instance.MyClip(ButtonScript.instance.ItemTap);



            }





            AfterComb.GetComponent<Animator>().Rebind();

            AfterComb.SetActive(true);



            Btns[2].GetComponent<Button>().interactable = false;



            Btns[2].transform.GetChild(0).gameObject.SetActive(false);





        }



    }



    public void OnCombComplete()

    {

        Debug.Log(CombCounter);



        // CombCounter selects the stage. At 0 it opens the scissor button Btns[3]. At 1 it opens
        // the dye button Btns[5] and restores normalColor. At 2 it either opens shaving for a
        // young non-female customer or ends the service. The particle burst and the increment run
        // on every call.
        if (CombCounter == 0)

        {

            Btns[3].GetComponent<Button>().interactable = true;

            Btns[3].transform.GetChild(0).gameObject.SetActive(true);

            Btns[3].SetActive(true);





            SittingCustomer.GetComponent<Image>().sprite = sittingImages[1];



            SmileSmile();



        }

        else if (CombCounter == 1)

        {

            Btns[5].GetComponent<Button>().interactable = true;



            Btns[5].transform.GetChild(0).gameObject.SetActive(true);

            Btns[5].SetActive(true);



            Smile.GetComponent<Image>().color = normalColor;

            SittingCustomer.GetComponent<Image>().color = normalColor;



        }

        else if (CombCounter == 2)

        {

            if (isYoung == true && isFemale == false)

            {



                DyeAnimation.SetActive(false);



                Btns[6].GetComponent<Button>().interactable = true;

                Btns[6].transform.GetChild(0).gameObject.SetActive(true);

                Btns[6].SetActive(true);

                Smile.GetComponent<Image>().color = normalColor;

                SittingCustomer.GetComponent<Image>().color = normalColor;



                // waitNext shows RequirementSprite 0.5 s later, while the timer keeps running
                // until OnShavingDone.
                Invoke("waitNext", 0.5f);



            }

            else

            {

                // Stops the bar, so DisaaperCustomer scores the fill left at this moment.
                CancelInvoke("RightCustomerProgressBar");

                Timer.SetActive(false);

                Invoke("ChangeImage", 0.5f);

            }



        }



        ActivityParticle.GetComponent<Animator>().Rebind();

        ActivityParticle.SetActive(true);



        CombCounter++;







    }



    public void OnClickDye()

    {



        if (PlayerPrefs.GetInt("Sound", 1) == 1)

        {

            ButtonScript.instance.MyClip(ButtonScript.instance.ItemTap);

        }





        DyeAnimation.SetActive(true);



        Btns[5].GetComponent<Button>().interactable = false;



        Btns[5].transform.GetChild(0).gameObject.SetActive(false);





    }



    public void OnDyeDone()

    {

        ActivityParticle.GetComponent<Animator>().Rebind();

        ActivityParticle.SetActive(true);



        // Reopens Btns[1] for the third spray after dyeing.
        Btns[1].GetComponent<Button>().interactable = true;



        Btns[1].transform.GetChild(0).gameObject.SetActive(true);





    }



    void waitNext()

    {

        SittingCustomer.GetComponent<Image>().sprite = RequirementSprite;



        SmileSmile();



    }



    /// <summary>
    /// Shows the chosen finished look; DisaaperCustomer then reads YouDid from this sprite 0.5 s
    /// later.
    /// </summary>
    void ChangeImage()

    {





        SittingCustomer.GetComponent<Image>().sprite = RequirementSprite;





        Timer.SetActive(false);

        Timer.SetActive(false);



        Invoke("DisaaperCustomer", 0.5f);





        SmileSmile();



    }





    public void OnClickShaving()

    {

        if (PlayerPrefs.GetInt("Sound", 1) == 1)

        {

            ButtonScript.instance.MyClip(ButtonScript.instance.ItemTap);

        }



        Btns[6].GetComponent<Button>().interactable = false;



        Btns[6].transform.GetChild(0).gameObject.SetActive(false);













        BeardAnimation.GetComponent<Animator>().Rebind();

        BeardAnimation.SetActive(true);





        // Hides the beard that OnClickSpray showed.
        PlayerBeard.SetActive(false);





    }



    public void OnShavingDone()

    {



        CancelInvoke("RightCustomerProgressBar");



        Timer.SetActive(false);



        Invoke("ChangeImage", 0.5f);

        SmileSmile();



        BeardAnimation.SetActive(false);



    }



    public void OnClickSpray()

    {



        if (PlayerPrefs.GetInt("Sound", 1) == 1)

        {

            ButtonScript.instance.MyClip(ButtonScript.instance.ItemTap);

        }





        // The beard is shown on every spray for a young non-female customer, so OnClickShaving has
        // one to remove.
        if (isYoung == true && isFemale == false)

        {

            PlayerBeard.SetActive(true);

        }



        SprayBottle.GetComponent<Animator>().Rebind();

        SprayBottle.gameObject.SetActive(true);



        Btns[1].GetComponent<Button>().interactable = false;



        Btns[1].transform.GetChild(0).gameObject.SetActive(false);





        // Wet sprites are set only on the first pass; later passes only change the tint, through
        // SprayComplete.
        if (WashCounter == 0)

        {

            Invoke("SetImageOne", 1.5f);

            Invoke("SetImageTwo", 3.0f);

        }





    }



    public void SprayComplete()

    {



        // WashCounter selects the stage. At 0 it opens the comb button Btns[2] and shows
        // sittingImages[1]. At 1 and 2 it opens the dryer button Btns[4] and applies wetColor.
        if (WashCounter == 0)

        {

            Btns[2].GetComponent<Button>().interactable = true;

            Btns[2].transform.GetChild(0).gameObject.SetActive(true);

            Btns[2].SetActive(true);





            SittingCustomer.GetComponent<Image>().sprite = sittingImages[1];



            SmileSmile();



        }

        else if (WashCounter == 1)

        {

            Btns[4].GetComponent<Button>().interactable = true;

            Btns[4].transform.GetChild(0).gameObject.SetActive(true);

            Btns[4].SetActive(true);



            SittingCustomer.GetComponent<Image>().color = wetColor;

            Smile.GetComponent<Image>().color = wetColor;



        }

        else if (WashCounter == 2)

        {




            Btns[4].GetComponent<Button>().interactable = true;



            Btns[4].transform.GetChild(0).gameObject.SetActive(true);





            SittingCustomer.GetComponent<Image>().color = wetColor;

            Smile.GetComponent<Image>().color = wetColor;



        }



        WashCounter++;



    }



    void SetImageOne()



    {

        SittingCustomer.GetComponent<Image>().sprite = WetSprites[0];



    }



    void SetImageTwo()



    {

        SittingCustomer.GetComponent<Image>().sprite = WetSprites[1];



    }







    /// <summary>
    /// Refills the bar and starts the tick loop after 0.1 s.
    /// </summary>
    public void StartTimer()

    {

        innerBar.GetComponent<Image>().fillAmount = 1f;

        Timer.SetActive(true);

        Invoke("RightCustomerProgressBar", 0.1f);



    }







    /// <summary>
    /// The pending invoke is cancelled first so repeated StartTimer calls never leave two loops
    /// draining the bar. Each tick removes 0.00075, which is about 1333 ticks, or about 133 s of
    /// game time for a full bar. Below 0.11 the face turns sad and the hurry-up sound plays once
    /// per customer.
    /// </summary>
    public void RightCustomerProgressBar()

    {



        CancelInvoke("RightCustomerProgressBar");



        // Image.fillAmount is clamped to the range 0 to 1, so repeated subtraction lands exactly
        // on 0 and ends the loop.
        if (innerBar.GetComponent<Image>().fillAmount != 0)

        {

            innerBar.GetComponent<Image>().fillAmount -= 0.00075f;



            if (innerBar.GetComponent<Image>().fillAmount < 0.11f)

            {

                SadSmile();

                if (once == false)

                {
                    if (PlayerPrefs.GetInt("Sound", 1) == 1)
                    {
                        ButtonScript.instance.MyClip(ButtonScript.instance.hurryUp);
                    }

                    once = true;
                }


            }







            Invoke("RightCustomerProgressBar", 0.1f);

        }

        else
        {
            // When the bar runs out, the level fails if a rewarded video has already been shown or
            // no ad is loaded. Otherwise the video offer is shown.
            if (RewardedVideoManger.instance.RVshown == true || !RewardedVideoManger.instance.IsLoaded())
            {
                Timer.SetActive(false);
                Debug.Log("Time End");



                // dissapper resets the chair at 0.5 s and SetFailed flags GamePlayValues at 0.7 s,
                // both in scaled time.
                Invoke("dissapper", 0.5f);

                Invoke("SetFailed", 0.7f);

            }
            else
            {
                // No tick is scheduled on this branch, so the bar stays at 0 while
                // RewardedVideoManger's panel handles this chair.
                RewardedVideoManger.instance.CurrentChair = this;
                RewardedVideoManger.instance.ShowPanel();

            }

        }

    }

    public void SetFailed()
    {
        GamePlayValues.isLevelFailed = true;
    }


    void DisaaperCustomer()

    {

        WashCounter = DryerCounter = CombCounter = 0;









        // StarBar starts each customer at 0 and collects points from the match check and the time
        // left.
        StarBar.fillAmount = 0;



        Iwant.sprite = originalRequest;



        YouDid.sprite = SittingCustomer.GetComponent<Image>().sprite;







        // A bar at 0.5 with TipFactor 20 gives TipValue 10 and 10 bonus coins.
        TipValue = innerBar.GetComponent<Image>().fillAmount * TipFactor;





        UINController.instance.BonusCoins += Mathf.FloorToInt(TipValue);





        // A matching look adds 0.6, and a bar at 0.3 or more adds 0.4, for a total of 1.0. A match
        // with 0.25 left gives 0.8 and caps the stars at 2. No match with 0.1 left gives 0.15 and
        // one star.
        if (Iwant.sprite.name == YouDid.sprite.name)

        {

            StarBar.fillAmount += 0.6f;

        }

        else
        {
            if (UINController.instance.noOfStarsEarned == 3)

            {

                UINController.instance.noOfStarsEarned = 2;

            }

        }



        if (innerBar.GetComponent<Image>().fillAmount >= 0.3f)

        {

            StarBar.fillAmount += 0.4f;

        }

        else if (innerBar.GetComponent<Image>().fillAmount >= 0.2f)

        {

            StarBar.fillAmount += 0.2f;

            if (UINController.instance.noOfStarsEarned == 3)

            {

                UINController.instance.noOfStarsEarned = 2;

            }



        }

        else

        {

            StarBar.fillAmount += 0.15f;

            UINController.instance.noOfStarsEarned = 1;

        }



        // Pay scales with the star fill: CuttingPrice 50 at 0.8 gives 40. A young non-female
        // customer adds ShavingPrice times the same fill, and each part is floored separately.
        earned = Mathf.FloorToInt(ChracterSprites.instance.CuttingPrice * StarBar.fillAmount);



        if (isYoung == true && isFemale == false)

        {

            earned += Mathf.FloorToInt(ChracterSprites.instance.ShavingPrice * StarBar.fillAmount);



        }



        CoinsToGet.text = earned + "";



        ReviewPanel.transform.GetChild(0).GetComponent<Image>().sprite = ReviewBg;





        ReviewPanel.SetActive(true);



        // Pauses scaled time until Collect.
        Time.timeScale = 0f;

    }



    //button

    public void Collect()

    {

        // Pays earned, resumes time, hides the apron child, counts the customer as served and
        // resets the chair 1.5 s later.
        UINController.instance.SetCoins(earned);

        

        Time.timeScale = 1f;

        

        ReviewPanel.SetActive(false);

        

        Timer.SetActive(false);



        transform.Find("Appren").gameObject.SetActive(false);

        DisApperParticles.SetActive(true);





        // ServedCustomers grows only here, while DoneCustomers in dissapper also counts customers
        // who ran out of time.
        CustomerHandler.instance.ServedCustomers++;



        Invoke("dissapper", 1.5f);

    }



    /// <summary>
    /// Shared by Collect and the timeout path, so it undoes everything a customer changed: the
    /// barber sprite, buttons, flags, bar and counters. It also frees walikngChracter, zooms out if
    /// the camera is on this chair, and asks CustomerHandler for the next customer.
    /// </summary>
    void dissapper()
    {

        Barber.GetComponent<SpriteAnimation>().enabled = false;

        Barber.GetComponent<Image>().sprite = BarberImg;

        SittingCustomer.SetActive(false);

        offAllItems();
        // The look flags are cleared only after scoring, so the shaving price is paid, and before
        // the next customer takes the seat.
        itemsDone = once = isYoung = isFemale = false;



        innerBar.GetComponent<Image>().fillAmount = 1f;

        Timer.SetActive(false);



        walikngChracter.GetComponent<ChracterManage>().isAvailable = true;

        walikngChracter.GetComponent<TweenScale>().ResetToBeginning();



        CameraZoom.instance.CheckZoomOut(ZoomId);





        CustomerHandler.instance.DoneCustomers++;

        CustomerHandler.instance.GenerateNextCustomer();





        // Deactivates every direct child, including "Appren".
        for (int i = 0; i < transform.GetChildCount(); i++)

        {

            transform.GetChild(i).gameObject.SetActive(false);

        }





        WashCounter = DryerCounter = CombCounter = 0;





    }







}
