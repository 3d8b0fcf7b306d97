using UnityEngine;

public class ifinvisible : MonoBehaviour {

	public GameObject ship;
	public GameObject carrier;
	public int sinking2; 
	public GameObject gameman;
	// Use this for initialization
	void Start ()
	{
		gameman=GameObject.FindWithTag("MainCamera");
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Copies the linked ship's renderer visibility every frame. Once ship is destroyed it
		// compares as null, and this object removes itself.
		if (ship)
		{
			if(!ship.gameObject.renderer.enabled){
				renderer.enabled=false;
			}
			else{
				renderer.enabled=true;
			}
		}
		else{
			dead();
		}
	}

		public void dead(){
			Destroy(gameObject);
		}
}
