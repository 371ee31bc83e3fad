/*
 * Moves one customer along its route in steps. Each step plays the next TweenPosition component
 * and the next SpriteAnimation component on the same object, chosen by two counters. NextBoth
 * marks the customer busy and schedules both steps after a delay. Enabling or disabling the object
 * sets both counters back to zero.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ChracterManage : MonoBehaviour
{
    public int NoOfStates;
    /// <summary>
    /// Index of the next TweenPosition to play. waitPos stops advancing it at 4.
    /// </summary>
    int PosCounter;
    /// <summary>
    /// Index of the next SpriteAnimation to play. The one at AnimCounter - 1 is the one that last
    /// started.
    /// </summary>
    int AnimCounter;
    public Sprite IdleSprite;

    public ChairActivity CurrentChair;

    public bool isAvailable = true;

    private void OnEnable()
    {
        AnimCounter = PosCounter = 0;
    }

    private void OnDisable()
    {
        AnimCounter = PosCounter = 0;
        GetComponent<TweenPosition>().ResetToBeginning();
        GetComponent<TweenPosition>().PlayForward();
    }


    void Update()
    {

    }

    public void NextBoth(float wait)
    {
        // Stops CustomerHandler from picking this customer again. No method in this class sets it
        // back to true.
        isAvailable = false;
        StartCoroutine(waitPos(wait));
        StartCoroutine(waitAnim(wait));
    }

    public void NextAnimation(float wait)
    {
    }

    public void NextPosition(float wait)
    {
        if(AnimCounter > 0)
        {
            GetComponents<SpriteAnimation>()[AnimCounter - 1].Pause();
        }

        StartCoroutine(waitPos(wait));
    }

    public void Idle()
    {
        GetComponents<SpriteAnimation>()[3].enabled = false;
        GetComponent<Image>().sprite = IdleSprite;
    }

    public void Stop()
    {
        if(AnimCounter < NoOfStates)
        {
            GetComponents<SpriteAnimation>()[AnimCounter].enabled = false;
        }
    }

    IEnumerator waitPos(float time)
    {
        yield return new WaitForSeconds(time);
        // SetActive(false) calls OnDisable right away, so PosCounter is already 0 when the check
        // below runs.
        if(GamePlayValues.islevelCompleted || GamePlayValues.isLevelFailed)
        {
            gameObject.SetActive(false);
        }
        if(PosCounter < 4)
        { 
            GetComponents<TweenPosition>()[PosCounter].ResetToBeginning();
            GetComponents<TweenPosition>()[PosCounter].PlayForward();

            PosCounter++;
        }
    }

    IEnumerator waitAnim(float time)
    {
        yield return new WaitForSeconds(time);

        // Pauses the previous animation before the next one plays, so only one runs. For example,
        // with AnimCounter at 2, animation 1 pauses, animation 2 plays and the counter becomes 3.
        if (AnimCounter > 0)
        {
            GetComponents<SpriteAnimation>()[AnimCounter - 1].Pause();
        }

        GetComponents<SpriteAnimation>()[AnimCounter].Play();
        AnimCounter++;
    }
}
