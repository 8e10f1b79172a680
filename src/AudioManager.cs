/*
 * Plays UI and card sounds through the one AudioSource on this GameObject. One-shot clips layer
 * over whatever is playing, while the timer sound is the source's own clip, looped between
 * TimerSoundEnable and TimerSoundDisable.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour {
    public AudioClip CardFan;
    public AudioClip CardPlace;
    public AudioClip Click;

    AudioSource audiosource;
    // Use this for initialization
   
        void Start () {
        audiosource = GetComponent<AudioSource>();
    }

    public void PlayCardFan()
    {
        audiosource.PlayOneShot(CardFan);
    }

    public void PlayCardPlace()
    {
        audiosource.PlayOneShot(CardPlace);
    }

    public void PlayClick()
    {
        audiosource.PlayOneShot(Click);
    }



    public void TimerSoundEnable()
    {
        audiosource.loop = true;
        audiosource.Play();
    }
    public void TimerSoundDisable()
    {
        audiosource.Stop();
        audiosource.loop = false;
    }

}
