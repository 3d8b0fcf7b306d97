using UnityEngine;

[RequireComponent (typeof (AudioSource))]
public class PlaySoundOnTrigger : MonoBehaviour
{
    public bool onlyPlayOnce;
    private bool playedOnce;
	public PlaySoundOnTrigger()
	{
		onlyPlayOnce=true;
	}
    void OnTriggerEnter()
    {
        // With onlyPlayOnce, which is the default, only the first trigger entry plays the sound.
        if (playedOnce&&onlyPlayOnce) return;
        this.audio.Play();
        playedOnce = true;
    }
}
