using System.Collections;
using UnityEngine;

/// <summary>
/// Sound switches. There is no audio here: an effect is logged and a fade only raises isFading.
/// </summary>
public class SoundManager : Singleton<SoundManager>
{
    public bool isEffect = true;
    public bool isBGM = true;
    public bool isFading;

    void Awake()
    {
        isEffect = SecurityPlayerPrefs.GetBool("isEffect", true);
        isBGM = SecurityPlayerPrefs.GetBool("isBGM", true);
    }

    public void PlayEffect(string name, bool loop = false, float volume = 1f)
    {
        if (!isEffect)
        {
            return;
        }
        Debug.Log("[Sound] effect " + name);
    }

    public void PlayBGM(string name, bool loop, bool fade = false, float volume = 1f)
    {
        if (isBGM && fade)
        {
            Fade(0.5f);
        }
    }

    /// <summary>Stops the music; isFading stays up for the given time.</summary>
    public void StopBGM(bool fade, float time)
    {
        Fade(time);
    }

    private void Fade(float time)
    {
        StopAllCoroutines();
        StartCoroutine(Fading(time));
    }

    private IEnumerator Fading(float time)
    {
        isFading = true;
        yield return new WaitForSeconds(time);
        isFading = false;
    }
}
