/*
 * Mutes and unmutes the game's audio according to the PlayerPrefs "Sound" flag, where 1 means on
 * and is the default and 0 means off. Outside the main menu, Start assigns the fail and complete
 * clips, takes the button and background sources from children 0 and 1, and silences everything
 * when sound is off. StopSound and ResumeSound re-find the "Background" object and then mute or
 * unmute every AudioSource active at that moment.
 */
using UnityEngine;

public class SoundController : MonoBehaviour
{

	[HideInInspector]
	public AudioSource[] temp;
	AudioSource backGroundSound;
	AudioSource buttonSound;
	[Space(5)]
	[Header ("Audio Sources")]
	public AudioSource faild;
	public AudioSource complete;
	[Space(5)]
	[Header ("Audio Sources")]
	public AudioClip FailedClip;
	public AudioClip CompleteClip;

	public static SoundController instance;
	public GameObject[] Chairs;
	public bool IsMainMenu;

	void Awake ()
	{
		// Set in Awake so that other scripts can use it from their own Start.
		instance = this;
	}

	void Start ()
	{

		if (IsMainMenu == false) {
			faild.clip = FailedClip;
			complete.clip = CompleteClip;

			backGroundSound = transform.GetChild (1).GetComponent<AudioSource> ();
			buttonSound = transform.GetChild (0).GetComponent<AudioSource> ();

			if (PlayerPrefs.GetInt ("Sound", 1) == 0) {

				StopSound ();
				faild.mute = true;
				complete.mute = true;
				buttonSound.mute = true;

				for (int i = 0; i < Chairs.Length; i++) {
					// Passing true also includes inactive chairs, which FindObjectsOfType in
					// StopSound does not find.
					AudioSource[] chairSources = Chairs [i].GetComponentsInChildren<AudioSource> (true);
					for (int j = 0; j < chairSources.Length; j++)
						chairSources [j].mute = true;
				}
			}
		} else {
			SetBackground ();
		}
	}


	public void StopSound ()
	{
		SetBackground();
		backGroundSound.mute = true;
		temp = FindObjectsOfType (typeof(AudioSource)) as AudioSource[]; 
		for (int i = 0; i < temp.Length; i++)
			temp [i].mute = true;
		// After the blanket mute, these three sources are turned back on whenever the setting is
		// on.
		if (PlayerPrefs.GetInt ("Sound", 1) == 1) {
			buttonSound.mute = false;
			faild.mute=false;
			complete.mute=false;
		}
	}

	public void ResumeSound ()
	{
		if (PlayerPrefs.GetInt ("Sound", 1) == 1) {
			SetBackground ();
			backGroundSound.mute = false;
			temp = FindObjectsOfType (typeof(AudioSource)) as AudioSource[]; 
			for (int i = 0; i < temp.Length; i++)
				temp [i].mute = false;
		}
	}

	public void Startplay ()
	{
		if (PlayerPrefs.GetInt ("Sound", 1) == 1)
	    	ButtonScript.instance.Click();
		Time.timeScale = 1;
		SetBackground ();
		if (PlayerPrefs.GetInt ("Sound", 1) == 1)
			backGroundSound.Play ();
		
		// An unset "levelNumber" reads as 0, so only a stored 1 starts the tutorial.
		if(PlayerPrefs.GetInt("levelNumber")==1)
		{
			TutorialThings._instance.NextTurn(0);
		}
		 
	}

	public void SetBackground()
	{
		backGroundSound = GameObject.Find ("Background").GetComponent<AudioSource> ();
	}
}
