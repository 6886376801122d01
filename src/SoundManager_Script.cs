using UnityEngine;

/// <summary>
/// Plays the music and the effects. The first copy is kept across scenes; a copy in a scene loaded
/// later removes itself.
/// </summary>
public class SoundManager_Script : MonoBehaviour
{
    public static SoundManager_Script _instance;

    public AudioClip mmSound, gpSound, levelComplete, levelFail, click;
    public AudioSource music, effects, clicks;

    void Awake()
    {
        if (_instance != null && _instance != this)
        {
            Destroy(gameObject);
            return;
        }
        _instance = this;
        DontDestroyOnLoad(gameObject);
    }

    public void buttonClickSound()
    {
        clicks.clip = click;
        clicks.Play();
    }

    public void playMusic_Sound(AudioClip clip)
    {
        music.clip = clip;
        music.Play();
    }

    public void gp_Sound_Stop()
    {
        music.Stop();
    }

    public void gp_Sound_Resume()
    {
        music.Play();
    }

    public void levelFail_Or_CompleteSound(AudioClip clip)
    {
        effects.clip = clip;
        effects.Play();
    }

    public void Stop_levelFail_Or_CompleteSound()
    {
        effects.Stop();
    }
}
