using UnityEngine;

/// <summary>
/// Stand-in for the ad service: the free edition's advert. It shows no advert; it says that one appeared.
/// </summary>
public class Advert : MonoBehaviour {
	void Awake ()
	{
		print("[ad] an advert appears (ad service stand-in)");
	}
}
