using UnityEngine;

/// <summary>
/// The host's eye on the 3D view: when something that the screen would show appears, or a boat
/// being placed changes colour, it prints a line.
/// </summary>
public class Sighting : MonoBehaviour {
	public string what;
	// A boat being placed shows green where it may go and red where it may not.
	public bool colour;
	Color shown;

	void Awake ()
	{
		print("[screen] " + what + " at " + transform.position.x + " " + transform.position.z);
	}

	void Update ()
	{
		if (!colour || renderer.material.color.Equals(shown)) return;
		shown = renderer.material.color;
		print("[screen] " + what + " shows " + (shown.g > shown.r ? "green" : "red"));
	}
}
