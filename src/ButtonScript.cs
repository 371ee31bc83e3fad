/*
 * Plays one-shot sounds through the AudioSource on this object. Start stores that source and sets
 * the static instance, so other scripts can only use it after Start has run.
 */
using UnityEngine;

public class ButtonScript : MonoBehaviour
{
    public AudioClip clip;
    private AudioSource audio;

    public static ButtonScript instance;
    public AudioClip ItemTap,hurryUp,CoinCollection,itemUnlock;

    void Start()
    {

        audio = GetComponent<AudioSource>();
        instance = this;
    }

    public void Click()
    {
        audio.PlayOneShot(clip);
    }

    public void MyClip(AudioClip sound)
    {
        audio.PlayOneShot(sound);
    }
}
