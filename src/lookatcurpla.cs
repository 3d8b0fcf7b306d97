using UnityEngine;

public class lookatcurpla : MonoBehaviour {

	public GameObject gameman;
	// Use this for initialization
	void Start ()
	{
	gameman=GameObject.FindWithTag("MainCamera");
	}
	
	// Update is called once per frame
	void Update ()
	{
	// Faces the game manager's curpla every frame.
	transform.LookAt(gameman.GetComponent<Gamemanager>().curpla);
	}
}
