using UnityEngine;

/// <summary>
/// The host's eye on the 3D view: when an effect that the screen would show appears, it prints a line.
/// </summary>
public class Sighting : MonoBehaviour {
	public string what;

	void Awake ()
	{
		print("[screen] " + what + " at " + transform.position.x + " " + transform.position.z);
	}
}
