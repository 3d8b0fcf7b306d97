/*
 * Plays the attached AudioSource whenever a trigger is entered, or only on the first entry while
 * onlyPlayOnce is set.
 */
using UnityEngine;

[RequireComponent (typeof (AudioSource))]
public class PlaySoundOnTrigger : MonoBehaviour
{
    public bool onlyPlayOnce = true;
    private bool playedOnce;
    void OnTriggerEnter()
    {
        if (playedOnce&&onlyPlayOnce) return;
        this.audio.Play();
        playedOnce = true;
    }
}
