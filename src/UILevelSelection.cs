/*
 * Drives the level-selection screen. Start makes the unlocked count at least 1, removes locks, and
 * lights stars from "STARS"+n. It also plays an unlock animation and sound the first time each
 * highest level is reached. Clicking an unlocked level stores "levelNumber" and blocks further
 * clicks. Next then runs a repeating dot animation that loads GamePlay once. Two background images
 * swap every second.
 */
using UnityEngine;
using UnityEngine.Analytics.Experimental;
using UnityEngine.UI;

public class UILevelSelection : MonoBehaviour
{

	public GameObject levelsSelection;
	public int totalLevels;
	[HideInInspector]
	public bool isLevelClicked;
	public GameObject loadingScreen;
	public GameObject LockPanel;
	private int unLockedLevels;
	private int levelNo;
	public GameObject[] dots;
	public AudioSource audioSource;
	public AudioClip unlockClip;
	private int oldLevel = -1;
	private int dotcount = -1;
	public Image a, b;
	AsyncOperation asyn;
	bool once;

	void Start ()
	{
		if (PlayerPrefs.GetInt ("Sound", 1) == 0) {
			PlayerPrefs.SetInt ("Sound", 0);
			SoundController.instance.StopSound ();
		}
		Invoke ("ManageBgLights", 1f);
		AnalyticsEvent.LevelStart ("LevelSelection");
		unLockedLevels = PlayerPrefs.GetInt ("unlockedLevels");
		Debug.Log ("-------------------   " + unLockedLevels);
		if (unLockedLevels <= 0) {
			PlayerPrefs.SetInt ("unlockedLevels", 1);
		}
		unLockedLevels = PlayerPrefs.GetInt ("unlockedLevels");
		// Starts at 1 because child 0 is level 1, which is always unlocked.
		for (int i = 1; i < unLockedLevels; i++) {
			levelsSelection.transform.GetChild (i).Find ("Lock").gameObject.SetActive (false);
		}
		for (int i = 0; i < unLockedLevels; i++) {
			// Children are 0-based and star keys 1-based, so child i reads "STARS"+(i+1).
			for (int j = 0; j < PlayerPrefs.GetInt ("STARS" + (i + 1)); j++) {
				levelsSelection.transform.GetChild (i).Find ("Stars").GetChild (j).GetChild (0).gameObject.SetActive (true);
			}
		}
		// Example: with unlocked 3 and "ShownLevel3" unset, child 2's second TweenScale plays, and
		// the key is saved so later visits skip it.
		if (PlayerPrefs.GetInt ("ShownLevel" + unLockedLevels, 0) == 0) {
			PlayerPrefs.SetInt ("ShownLevel" + unLockedLevels, 1);
			levelsSelection.transform.GetChild (unLockedLevels - 1).GetComponents<TweenScale> () [1].PlayForward ();
			audioSource.PlayOneShot (unlockClip);
		}
	}

	public void OnLevelClick (int levelNo)
	{
		if (!isLevelClicked) {
			if (oldLevel == -1 || oldLevel != levelNo) {
				oldLevel = levelNo;
			}
			// levelNo is 1-based; anything above the unlocked count only opens the lock panel.
			if (levelNo <= unLockedLevels) {
				levelsSelection.transform.GetChild (levelNo - 1).gameObject.GetComponent<TweenScale> ().PlayForward ();
				isLevelClicked = true;
				PlayerPrefs.SetInt ("levelNumber", levelNo);
			} else {
				LockPanel.SetActive (true);
			}
		}
	}

	public void OnNextClick ()
	{
		if (isLevelClicked) {
			isLevelClicked = false;
			loadingScreen.SetActive (true);
			loadingDot ();
		}
	}

	public void loadingDot ()
	{
		// dotcount steps -1→0,1,2 to show dots, then at 3 hides them and resets. The scene load
		// comes about 3.9 s after Next, and `once` prevents repeat loads.
		dotcount++;
		if (dotcount == 3) {
			dots [0].SetActive (false);
			dots [1].SetActive (false);
			dots [2].SetActive (false);
			dotcount = -1;
			if (!once) {
				once = true;
				Destroy (GameObject.Find ("Background"));
				AnalyticsEvent.LevelComplete ("LevelSelection");
				UnityEngine.SceneManagement.SceneManager.LoadSceneAsync ("GamePlay");
			}
		} else {
			dots [dotcount].SetActive (true);
		}
		Invoke ("loadingDot", 1.3f);
	}

	public void OnBackClick ()
	{
		AnalyticsEvent.LevelFail ("LevelSelection");
		Application.LoadLevel ("UIMainMenu");
	}

	void ManageBgLights ()
	{
		if (a.enabled) {
			a.enabled = false;
			b.enabled = true;
		} else {
			a.enabled = true;
			b.enabled = false;
		}
		// Reschedules itself, so the toggle runs for as long as this object lives.
		Invoke ("ManageBgLights", 1f);
	}
}
