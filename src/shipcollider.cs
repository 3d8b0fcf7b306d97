/*
 * Acts as one hittable ship section. Its collider is off during the go state and on during
 * fireing. A shell2, or a shell whose count is zero, destroys it.
 */
using UnityEngine;

public class shipcollider : MonoBehaviour {
	public bool pshipcollider;
	public GameObject gameman;
	// Use this for initialization
	void Start ()
	{
		gameman=GameObject.FindWithTag("MainCamera");
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(gameman.GetComponent<Gamemanager>().state=="go")
			coff();
		if(gameman.GetComponent<Gamemanager>().state=="fireing")
			con();
	}

	void OnTriggerEnter(Collider other)
	{

		if(other.gameObject.tag=="shell2"){
			Destroy(gameObject);
		}
		if(other.gameObject.tag=="shell"){
			if(other.GetComponent<Shell>().count==0){
			// Only sections flagged as the player's report the hit to the Gamemanager; the section
			// is destroyed either way.
			if(pshipcollider)
			gameman.GetComponent<Gamemanager>().hitpship();
			Destroy(gameObject);
			}
		}
	}

	public void coff(){
		collider.enabled=false;
	}
	public void con(){
		collider.enabled=true;
	}
}
