/*
 * A persistent sound player that survives scene loads and plays each UI clip on a new GameObject.
 */
using UnityEngine;

/// <summary>
/// A singleton from the pattern described by Wikipedia
/// http://en.wikipedia.org/wiki/Singleton_pattern
/// </summary>
public class SoundManager : MonoBehaviourSingleton<SoundManager>
{
    public AudioClip ButtonClickSound;
    public AudioClip GPGSignSound;
    public AudioClip leftRightButtonClickSound;

    public override void Awake()
    {
        base.Awake();
        DontDestroyOnLoad(gameObject);
    }

    public void ButtonClickGPGSoundSign()
    {
        CreateSoundObject(GPGSignSound);
    }

    public void ButtonClick()
    {
        CreateSoundObject(ButtonClickSound);
    }

    public void LeftRightButtonClick()
    {
        CreateSoundObject(leftRightButtonClickSound);
    }

    public void CreateSoundObject(AudioClip audioClip)
    {
        // A separate AudioSource per call lets sounds overlap. It too survives scene loads so a
        // click is not cut off, and it is destroyed once the clip's length has passed.
        AudioSource audio = new GameObject("Audioclip").AddComponent<AudioSource>();

        audio.clip = audioClip;
        audio.Play();

        DontDestroyOnLoad(audio.gameObject);
        Destroy(audio.gameObject, audioClip.length);
    }

}
