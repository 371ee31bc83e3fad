/*
 * Runs the flow of customers for one level. Start reads the level number, takes that level's
 * customer total from a fixed table and writes both to the UI texts. GenerateNextCustomer picks a
 * free character, dresses it through ChracterSprites, starts its walk and schedules itself again 8
 * seconds later with Invoke, until the total has been generated. After that, each call checks
 * whether the level is complete or failed. ServedCustomers and DoneCustomers are read here but
 * never changed.
 */
using UnityEngine;
using UnityEngine.UI;

public class CustomerHandler : MonoBehaviour
{
    public ChracterManage[] chracters;

    /// <summary>
    /// Random picks use 0 to ChairRange - 1, because the int overload of Random.Range excludes the
    /// upper bound.
    /// </summary>
    public int ChairRange;

    public static CustomerHandler instance;

    public int ServedCustomers;
    public int TotalCustomers;
    public int DoneCustomers;
    public int GeneratedCustomers;

    [Header("Texts")]
    public Text TotalCustomerText;
    public Text ServedCustomerText;
    public Text PauseLevelNoText;
    public Text BrifingLevelText;
    public Text BrifingCustomerText;

    int currentActiveCustomers;

    int level;

    void Start()
    {
        instance = this;
        level = PlayerPrefs.GetInt("levelNumber");
        PauseLevelNoText.text = level.ToString();
        BrifingLevelText.text = level.ToString();
        // Levels 1 to 12 each have a fixed customer count. Any other level keeps the
        // TotalCustomers value set in the inspector.
        switch(level)
        {
            case 1:
                TotalCustomers = 1;
                break;
            case 2:
                TotalCustomers = 2;
                break;
            case 3:
                TotalCustomers = 4;
                break;
            case 4:
                TotalCustomers = 5;
                break;
            case 5:
                TotalCustomers = 7;
                break;
            case 6:
                TotalCustomers = 8;
                break;
            case 7:
                TotalCustomers = 9;
                break;
            case 8:
                TotalCustomers = 10;
                break;
            case 9:
                TotalCustomers = 11;
                break;
            case 10:
                TotalCustomers = 13;
                break;
            case 11:
                TotalCustomers = 12;
                break;
            case 12:
                TotalCustomers = 14;
                break;
            default:
                break;
        }
        GeneratedCustomers = 0;
        BrifingCustomerText.text = TotalCustomers.ToString();
        TotalCustomerText.text = TotalCustomers.ToString();
    }

    void Update()
    {

    }

    public void GenerateNextCustomer()
    {
        // Refreshes the served count on every call, even after the level has already ended.
        ServedCustomerText.text = ServedCustomers.ToString();
        if (GamePlayValues.islevelCompleted || GamePlayValues.isLevelFailed)
            return;

        if (GeneratedCustomers< TotalCustomers)
        {
            
                // Redraws a random chair while the drawn one is busy. On the eleventh redraw count
                // reaches 11, so the loop scans indices 0 through ChairRange (capped by the array
                // length) for the first free character. If none is free, the last random pick
                // stays, the check below fails and no new Invoke is scheduled.
                int count = 0;
                int index = Random.Range(0, ChairRange);

                while(!chracters[index].isAvailable)
                {
                    index = Random.Range(0, ChairRange);
                    count++;
                    if (count>10)
                    {
                        for (int i=0;i<= ChairRange && i < chracters.Length;i++)
                        {
                            if (chracters[i].isAvailable)
                            {
                                index = i;
                                break;
                            }
                        }
                        break;
                    }
                }

                if (chracters[index].isAvailable)
                {
                    // SetImageToCustomer needs the chair's SittingCustomer. NextBoth then starts
                    // the walk after 1.2 seconds and marks the character busy.
                    GeneratedCustomers++;
                    ChracterSprites.instance.SetImageToCustomer(chracters[index].gameObject, chracters[index].CurrentChair.SittingCustomer);
                    chracters[index].NextBoth(1.2f);


                    // Invoke runs on scaled time, so it waits longer while Time.timeScale is 0.
                    Invoke("GenerateNextCustomer", 8f);
                }

           

        }
        else if(ServedCustomers == TotalCustomers)
        {
            GamePlayValues.islevelCompleted = true;
        }
        else if (DoneCustomers == TotalCustomers)
        {
            GamePlayValues.isLevelFailed = true;
        }
    }
}
