using UnityEngine;

/// <summary>
/// Places the fleets before the first shot. While activeon, the next boat waits at curpla as a
/// preview (its own Movered keeps it there, and a tapped cell moves curpla). The Place button sets
/// it down only while canplace, which the boat's ghost clears over another ship or the board edge.
/// In a hot-seat game the second player then places eboats on the other board.
/// </summary>
public class Boatplacement : MonoBehaviour {

	public GameObject gameman;

	public GameObject[] boats;
	public GameObject[] eboats;
	public bool activeon;
	public bool secondfleet;
	public int placed;
	public GameObject preview;

	public GUISkin mySkin;
	// Use this for initialization
	void Start ()
	{
		gameman=GameObject.FindWithTag("MainCamera");
	}

	// Update is called once per frame
	void Update ()
	{
		if(activeon&&!preview){
			next();
		}
	}

	void OnGUI(){
		GUI.skin=mySkin;
		if(activeon&&preview){

		if(GUI.Button(new Rect(Screen.width - 140, Screen.height - 140, 150, 150), "Place")){
			if(gameman.GetComponent<Gamemanager>().canplace){
				preview.GetComponent<Movered>().enabled=false;
				placed++;
				if(placed<fleet().Length){
					// The next preview appears at once, so a physics step checks it before the next click.
					next();
				}
				else{
					fleetdone();
				}
			}
		}
	}
	}

	GameObject[] fleet(){
		return secondfleet ? eboats : boats;
	}

	void next(){
		preview=(GameObject)Instantiate(fleet()[placed],gameman.GetComponent<Gamemanager>().curpla,Quaternion.identity);
	}

	void fleetdone(){
		Gamemanager manager=gameman.GetComponent<Gamemanager>();
		preview=null;
		placed=0;
		if(manager.multiplayer==0){
			activeon=false;
			manager.state="go";
		}
		else if(!secondfleet){
			// The first fleet is hidden and the device is passed on to place the second one.
			secondfleet=true;
			manager.vtest=2;
			manager.StartCoroutine(manager.changeturn());
			manager.resettoenemycamera();
			manager.state="ct1";
			next();
		}
		else{
			activeon=false;
			manager.vtest=4;
			manager.StartCoroutine(manager.changeturn());
			manager.resetcamera();
			manager.state="go";
			manager.pfire.GetComponent<firecontroll>().activeon=true;
		}
	}
}
