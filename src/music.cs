/*
 * Starts looping background music that survives scene loads. A static flag means only the first
 * instance ever plays.
 */
using UnityEngine;
public class music : MonoBehaviour
{
		public AudioClip SoundClip;
		private AudioSource SoundSource;
		static public int othermusic;
		
	public void Awake () {
		DontDestroyOnLoad(transform.gameObject);
		SoundSource = gameObject.AddComponent<AudioSource>();
		SoundSource.loop = true;
	}
	
	public void Start () {
		// Later copies, such as ones created when the scene reloads, see othermusic as 1 and stay
		// silent.
		if(othermusic==0){
			othermusic=1;
		SoundSource.clip = SoundClip;
		SoundSource.Play();
		audio.volume=.1f;
	}
	}
}
