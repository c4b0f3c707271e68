/*
 * Plays sound effects through one shared AudioSource. Awake publishes the instance as getInstance,
 * and PlayEffect maps each SOUNDEFFECT value to its assigned clip. Any value outside the two cases
 * plays nothing.
 */
using UnityEngine;

public enum SOUNDEFFECT { UITAP, COMPLETION }

public class AudioManager : MonoBehaviour {

    public static AudioManager getInstance;
    public AudioSource effectSource;
    public AudioClip uiTapClip;
    public AudioClip completionClip;

    void Awake()
    {
        getInstance = this;
    }

    public void PlayEffect(SOUNDEFFECT effect)
    {
        switch (effect)
        {
            case SOUNDEFFECT.UITAP:
                effectSource.PlayOneShot(uiTapClip);
                break;
            case SOUNDEFFECT.COMPLETION:
                effectSource.PlayOneShot(completionClip);
                break;
        }
    }
}
