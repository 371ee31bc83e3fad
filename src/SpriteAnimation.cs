using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows its frames in turn on its object's Image while the component is enabled and playing.
/// isPlaying set in the scene decides whether it runs from the start.
/// </summary>
public class SpriteAnimation : MonoBehaviour
{
    public Sprite[] frames;
    public float FramesPerSecond = 8;
    public bool isPlaying = true;

    Image image;
    int frame;
    float timer;

    void Awake()
    {
        image = GetComponent<Image>();
    }

    void Update()
    {
        if (!isPlaying || frames.Length == 0)
            return;

        timer += Time.deltaTime;
        if (timer >= 1f / FramesPerSecond)
        {
            timer = 0;
            frame = (frame + 1) % frames.Length;
            image.sprite = frames[frame];
        }
    }

    public void Play()
    {
        isPlaying = true;
    }

    public void Pause()
    {
        isPlaying = false;
    }
}
