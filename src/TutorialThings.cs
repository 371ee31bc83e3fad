/*
 * Runs the level 1 tutorial by showing one tutorial button at a time. Other levels deactivate the
 * whole object in Start. NextTurn hides all the buttons, shows the one for the given turn and
 * stops time until SetTimeScale is called. ChangeToBtns shows only that turn's hand pointer and
 * makes every tutorial button non-interactable.
 */
using UnityEngine;
using UnityEngine.UI;

public class TutorialThings : MonoBehaviour
{
    public Button[] things;

    public GameObject[] Hands;

    public static TutorialThings _instance;

    private void Awake()
    {
        // Set in Awake, so other scripts can reach it from their Start onward.
        _instance = this;
    }

    public void Start()
    {
        if(PlayerPrefs.GetInt("levelNumber") == 1)
        {
            for(int i=0;i<things.Length;i++)
            {
                things[i].gameObject.SetActive(false);
            }
        }
        else
        {
            gameObject.SetActive(false);
        }
    }

    public void CheckNext(int turn)
    {
        if (PlayerPrefs.GetInt("levelNumber") == 1)
        {
            NextTurn(turn);
        }
    }

    public void NextTurn(int turn)
    {
        for (int i = 0; i < things.Length; i++)
        {
            things[i].gameObject.SetActive(false);
        }

        things[turn].gameObject.SetActive(true);

        // Time stays stopped until something calls SetTimeScale with a nonzero value.
        Time.timeScale = 0f;
    }


    public void SetTimeScale(float scale) {
        Time.timeScale = scale;
    }

    public void ChangeToBtns(int turn)
    {
        for(int i=0;i<Hands.Length;i++)
        {
            Hands[i].SetActive(false);
        }

        for(int i=0;i< things.Length;i++)
        {
            things[i].interactable = false;
        }

        Hands[turn].SetActive(true);
    }

}
