/*
 * Switches a camera Animator between state 0 and per-chair zoom states. While zoomed it shows only
 * the zoomed chair's button group and locks the shared buttons until zoom-out.
 */
using UnityEngine;
using UnityEngine.UI;

public class CameraZoom : MonoBehaviour

{

    Animator animator;

    bool isZoomIn;

    /// <summary>
    /// Assigned in Start, so other scripts that read it earlier get null.
    /// </summary>
    public static CameraZoom instance;
    public GameObject ZoomOutBtn;



    public GameObject[] btns;

    public Button[] BtnsIntrect;



    void Start()

    {

        animator = GetComponent<Animator>();

        instance = this;

    }



    public void ZoomIn(int i)

    {

        if (!isZoomIn)

        {

            animator.SetInteger("CurrentState", i);

            isZoomIn = true;

            ZoomOutBtn.SetActive(true);



            for (int j = 0; j < btns.Length; j++)
            {
                btns[j].SetActive(false);

            }

            // i is 1-based against btns: ZoomIn(2) sets state 2 and shows btns[1].
            btns[i-1].SetActive(true);
            for (int j = 0; j < BtnsIntrect.Length; j++)
            {
                BtnsIntrect[j].interactable = false;

            }
        }

    }



    public void ZoomOut()

    {

        if (isZoomIn)

        {

            animator.SetInteger("CurrentState", 0);

            isZoomIn = false;

            // btns keep the single group that ZoomIn left visible.
            ZoomOutBtn.SetActive(false);

            for (int j = 0; j < BtnsIntrect.Length; j++)
            {
                BtnsIntrect[j].interactable = true;

            }
        }

    }



    public void CheckZoomOut(int id)

    {

        if (isZoomIn)

        {

            // Zooms out only if the camera still shows chair id, so a chair finishing elsewhere
            // leaves the current view alone.
            if (animator.GetInteger("CurrentState") == id)

            {

                ZoomOut();

            }

        }

    }



}
