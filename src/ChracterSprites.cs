/*
 * Dresses each new customer with the next character look from CharcterImages. The looks are used
 * in order and the position is saved in PlayerPrefs, so the order carries on across sessions.
 * Level 1 always starts from look 0. SetImageToCustomer fills the walk frames of the customer's
 * four SpriteAnimation components. It then loads the sitting, wet, hair-button, request, result
 * and review sprites into the ChairActivity that the customer's ChracterManage points to. Last, it
 * picks which eyes, comb animation and smile objects on that chair are used. The customer must
 * have a ChracterManage whose CurrentChair is set.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChracterSprites : MonoBehaviour
{

    public static ChracterSprites instance;

    /// <summary>
    /// Holds one entry per look. SetImageToCustomer reads walkingFrames 0 to 4, sittingFrames 0 to
    /// 4, StyleImgs 0 to 2, DoneThings 0 to 11 and Smiles 0 to 1, so each entry needs at least that
    /// many of each.
    /// </summary>
    public Images[] CharcterImages;

    /// <summary>
    /// Index of the look the next customer gets. After each use it wraps with a modulo and is saved
    /// under "CustomerCounter".
    /// </summary>
    int CustomerCounter;

    public int CuttingPrice = 20;
    public int ShavingPrice = 20;

    void Awake()
    {
        instance = this;
        // Restores the saved position, but level 1 throws it away so its single customer always
        // gets look 0.
        CustomerCounter = PlayerPrefs.GetInt("CustomerCounter",0);
        if (PlayerPrefs.GetInt("levelNumber") == 1)
        {
            CustomerCounter = 0;
        }
    }

    void Update()
    {

    }

    public void SetImageToCustomer(GameObject customer, GameObject Sitting)
    {

        customer.gameObject.SetActive(true);
        // Animations 0, 1 and 3 alternate walkingFrames 0 and 1. Animation 2 plays frames 2, 3, 4,
        // 3, so it swings back and forth around frame 3. These are the slots that ChracterManage
        // plays one after another.
        customer.GetComponents<SpriteAnimation>()[0].frames[0]
            = CharcterImages[CustomerCounter].walkingFrames[0];
        customer.GetComponents<SpriteAnimation>()[0].frames[1]
            = CharcterImages[CustomerCounter].walkingFrames[1];

        customer.GetComponents<SpriteAnimation>()[1].frames[0]
            = CharcterImages[CustomerCounter].walkingFrames[0];
        customer.GetComponents<SpriteAnimation>()[1].frames[1]
            = CharcterImages[CustomerCounter].walkingFrames[1];

        customer.GetComponents<SpriteAnimation>()[2].frames[0]
            = CharcterImages[CustomerCounter].walkingFrames[2];
        customer.GetComponents<SpriteAnimation>()[2].frames[1]
            = CharcterImages[CustomerCounter].walkingFrames[3];
        customer.GetComponents<SpriteAnimation>()[2].frames[2]
            = CharcterImages[CustomerCounter].walkingFrames[4];
        customer.GetComponents<SpriteAnimation>()[2].frames[3]
            = CharcterImages[CustomerCounter].walkingFrames[3];

        customer.GetComponents<SpriteAnimation>()[3].frames[0]
            = CharcterImages[CustomerCounter].walkingFrames[0];
        customer.GetComponents<SpriteAnimation>()[3].frames[1]
            = CharcterImages[CustomerCounter].walkingFrames[1];

        // sittingFrames 0 and 1 are the seated images, and sittingFrames 2 to 4 become the chair's
        // three wet sprites below.
        Sitting.GetComponent<Image>().sprite = CharcterImages[CustomerCounter].sittingFrames[0];
        customer.GetComponent<ChracterManage>().CurrentChair.sittingImages[0] = CharcterImages[CustomerCounter].sittingFrames[0];
        customer.GetComponent<ChracterManage>().CurrentChair.sittingImages[1] = CharcterImages[CustomerCounter].sittingFrames[1];
        // Random.Range with ints excludes the upper bound, so row and column are each 0 or 1. In
        // level 1 both are fixed at 0 so the tutorial always asks for the same result.
        int row = Random.Range(0, 2);
        int column = Random.Range(0, 2);
        if (PlayerPrefs.GetInt("levelNumber") == 1)
        {
            row = column = 0;
        }
        // DoneThings is laid out in rows of four. The request is at row*4+column, and column 3 of
        // each row is the after-cutting image. For example, row 1 and column 0 give request 4 and
        // after-cutting 7.
        customer.GetComponent<ChracterManage>().CurrentChair.RequirementSprite =
            CharcterImages[CustomerCounter].DoneThings[row * 4 + column];
        customer.GetComponent<ChracterManage>().CurrentChair.HintImage.sprite =
            CharcterImages[CustomerCounter].DoneThings[row * 4 + column];
        customer.GetComponent<ChracterManage>().CurrentChair.AfterCutting =
            CharcterImages[CustomerCounter].DoneThings[row * 4 + 3];
        customer.GetComponent<ChracterManage>().CurrentChair.WetSprites[0] = CharcterImages[CustomerCounter].sittingFrames[2];
        customer.GetComponent<ChracterManage>().CurrentChair.WetSprites[1] = CharcterImages[CustomerCounter].sittingFrames[3];
        customer.GetComponent<ChracterManage>().CurrentChair.WetSprites[2] = CharcterImages[CustomerCounter].sittingFrames[4];
        customer.GetComponent<ChracterManage>().CurrentChair.HairButton[0].sprite =
            CharcterImages[CustomerCounter].StyleImgs[0];
        customer.GetComponent<ChracterManage>().CurrentChair.HairButton[1].sprite =
            CharcterImages[CustomerCounter].StyleImgs[1];
        customer.GetComponent<ChracterManage>().CurrentChair.HairButton[2].sprite =
            CharcterImages[CustomerCounter].StyleImgs[2];
        // Each DoneImages slot takes the chosen column from one of the first three rows. For
        // example, column 1 gives DoneThings 1, 5 and 9. AfterCuttingSprites always take column 3
        // of each row: 3, 7 and 11.
        customer.GetComponent<ChracterManage>().CurrentChair.DoneImages[0] =
            CharcterImages[CustomerCounter].DoneThings[column];
        customer.GetComponent<ChracterManage>().CurrentChair.DoneImages[1] =
            CharcterImages[CustomerCounter].DoneThings[4 + column];
        customer.GetComponent<ChracterManage>().CurrentChair.DoneImages[2] =
            CharcterImages[CustomerCounter].DoneThings[8 + column];
        customer.GetComponent<ChracterManage>().CurrentChair.AfterCuttingSprites[0] =
            CharcterImages[CustomerCounter].DoneThings[3];
        customer.GetComponent<ChracterManage>().CurrentChair.AfterCuttingSprites[1] =
            CharcterImages[CustomerCounter].DoneThings[7];
        customer.GetComponent<ChracterManage>().CurrentChair.AfterCuttingSprites[2] =
            CharcterImages[CustomerCounter].DoneThings[11];
        // Index 0 of Smiles is the happy face and index 1 is the sad one.
        customer.GetComponent<ChracterManage>().CurrentChair.ReviewBg = CharcterImages[CustomerCounter].ReviewSprite;
        customer.GetComponent<ChracterManage>().CurrentChair.smileFace = CharcterImages[CustomerCounter].Smiles[0];
        customer.GetComponent<ChracterManage>().CurrentChair.SadFace = CharcterImages[CustomerCounter].Smiles[1];
        


        // Looks 0 and 1 use the first set of eyes, comb animation and smile, and the other looks
        // use the second set. Each group has its own apron offset. The set that is not used
        // is hidden.
        if (CustomerCounter==0 || CustomerCounter == 1)
        {
            customer.GetComponent<ChracterManage>().CurrentChair.setApronPos(-43.6f);
            customer.GetComponent<ChracterManage>().CurrentChair.eyes1.GetComponent<Image>().sprite = CharcterImages[CustomerCounter].Eyes;
            customer.GetComponent<ChracterManage>().CurrentChair.Eyes = customer.GetComponent<ChracterManage>().CurrentChair.eyes1;
            customer.GetComponent<ChracterManage>().CurrentChair.eyes2.SetActive(false);

            customer.GetComponent<ChracterManage>().CurrentChair.CombAnimation = customer.GetComponent<ChracterManage>().CurrentChair.CombAnimation1;
            customer.GetComponent<ChracterManage>().CurrentChair.CombAnimation2.SetActive(false);

            customer.GetComponent<ChracterManage>().CurrentChair.Smile = customer.GetComponent<ChracterManage>().CurrentChair.Smile1;
            customer.GetComponent<ChracterManage>().CurrentChair.Smile2.SetActive(false);
        }
        else if (CustomerCounter == 3)
        {
            // Look 3 alone also marks the chair as young and not female. It uses comb animation 3,
            // the second eyes and smile, and its own apron offset.
            customer.GetComponent<ChracterManage>().CurrentChair.isYoung = true;
            customer.GetComponent<ChracterManage>().CurrentChair.isFemale = false;
            customer.GetComponent<ChracterManage>().CurrentChair.setApronPos(-24.3f);
            customer.GetComponent<ChracterManage>().CurrentChair.eyes2.GetComponent<Image>().sprite = CharcterImages[CustomerCounter].Eyes;
            customer.GetComponent<ChracterManage>().CurrentChair.Eyes = customer.GetComponent<ChracterManage>().CurrentChair.eyes2;
            customer.GetComponent<ChracterManage>().CurrentChair.eyes1.SetActive(false);

            customer.GetComponent<ChracterManage>().CurrentChair.CombAnimation = customer.GetComponent<ChracterManage>().CurrentChair.CombAnimation3;
            customer.GetComponent<ChracterManage>().CurrentChair.CombAnimation1.SetActive(false);

            customer.GetComponent<ChracterManage>().CurrentChair.Smile = customer.GetComponent<ChracterManage>().CurrentChair.Smile2;
            customer.GetComponent<ChracterManage>().CurrentChair.Smile1.SetActive(false);
        }
        else
        {
            customer.GetComponent<ChracterManage>().CurrentChair.setApronPos(-13.5f);
            customer.GetComponent<ChracterManage>().CurrentChair.eyes2.GetComponent<Image>().sprite = CharcterImages[CustomerCounter].Eyes;
            customer.GetComponent<ChracterManage>().CurrentChair.Eyes = customer.GetComponent<ChracterManage>().CurrentChair.eyes2;
            customer.GetComponent<ChracterManage>().CurrentChair.eyes1.SetActive(false);
            // In this branch, look 4 uses comb animation 4 and every other look uses comb
            // animation 2. In both cases CombAnimation1 is hidden, while the first branch hides
            // CombAnimation2 instead.
            if (CustomerCounter == 4)
            {
                customer.GetComponent<ChracterManage>().CurrentChair.CombAnimation = customer.GetComponent<ChracterManage>().CurrentChair.CombAnimation4;
                customer.GetComponent<ChracterManage>().CurrentChair.CombAnimation1.SetActive(false);
            }
            else
            {
                customer.GetComponent<ChracterManage>().CurrentChair.CombAnimation = customer.GetComponent<ChracterManage>().CurrentChair.CombAnimation2;
                customer.GetComponent<ChracterManage>().CurrentChair.CombAnimation1.SetActive(false);
            }

            customer.GetComponent<ChracterManage>().CurrentChair.Smile = customer.GetComponent<ChracterManage>().CurrentChair.Smile2;
            customer.GetComponent<ChracterManage>().CurrentChair.Smile1.SetActive(false);
        }

        // Sets the chosen eyes to the same sprite that the branch above already gave them.
        customer.GetComponent<ChracterManage>().CurrentChair.Eyes.GetComponent<Image>().sprite = CharcterImages[CustomerCounter].Eyes;

        // Advances to the next look and wraps around. For example, with six looks, 5 becomes 6 and
        // then 0. It is saved right away, so a restart continues with the next look.
        CustomerCounter++;
        CustomerCounter = CustomerCounter % CharcterImages.Length;
        PlayerPrefs.SetInt("CustomerCounter", CustomerCounter);
        customer.gameObject.SetActive(true);
    }
}
