/*
 * Lets the player fire in two ways, by releasing space or by pressing an on-screen button, each
 * armed by one of two flags that other code sets. Firing clears the flag first, so each arming
 * gives one shot. It then starts the Gamemanager's turretfire or eturretfire coroutine on the
 * camera-tagged object found at Start.
 */
using UnityEngine;

public class firecontroll : MonoBehaviour {
	
	public GameObject gameman;

	public GameObject shiptofire;
	public bool activeon;
	public bool activeon2;

	public Texture2D button;
	public GUISkin mySkin;
	// Use this for initialization
	void Start ()
	{
		gameman=GameObject.FindWithTag("MainCamera");
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Both flags are checked in the same frame, so if both are armed a single key release
		// starts both coroutines.
		if(activeon2&&Input.GetKeyUp("space")){
			activeon2=false;
			gameman.GetComponent<Gamemanager>().StartCoroutine(gameman.GetComponent<Gamemanager>().eturretfire());
		}
		if(activeon&&Input.GetKeyUp("space")){
			activeon=false;
			gameman.GetComponent<Gamemanager>().StartCoroutine(gameman.GetComponent<Gamemanager>().turretfire());
		}
	}

	
	void OnGUI(){
		GUI.skin=mySkin;
		// The player button appears only while the manager state is "go"; the enemy button has no
		// state check.
		if(activeon&&gameman.GetComponent<Gamemanager>().state=="go"){

		// The 150-pixel button placed 140 pixels from the right and bottom edges runs 10 pixels
		// off screen.
		if(GUI.Button(new Rect(Screen.width - 140, Screen.height - 140, 150, 150), button)){
			activeon=false;
			gameman.GetComponent<Gamemanager>().StartCoroutine(gameman.GetComponent<Gamemanager>().turretfire());
				// Only the button path sets vtest, to 1 for the player and 3 for the enemy; the
				// key path leaves it unchanged.
				gameman.GetComponent<Gamemanager>().vtest=1;
		}
	}
		if(activeon2){

		if(GUI.Button(new Rect(Screen.width - 140, Screen.height - 140, 150, 150), button)){
			activeon2=false;
			gameman.GetComponent<Gamemanager>().StartCoroutine(gameman.GetComponent<Gamemanager>().eturretfire());
				gameman.GetComponent<Gamemanager>().vtest=3;
		}
	}

	}
}
