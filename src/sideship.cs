/*
 * Shows or hides up to six icon renderers together. They start hidden and are revealed by visible,
 * which ship.sink calls, or every frame while off is true.
 */
using UnityEngine;

public partial class sideship : MonoBehaviour {
	public GameObject inv1;
	public GameObject inv2;
	public GameObject inv3;
	public GameObject inv4;
	public GameObject inv5;
	public GameObject inv6;
	public bool off;




// Use this for initialization
	void Start ()
{invisible();
	}

// Update is called once per frame
	void Update ()
{

		if (off==true){
		print ("iv");
		visible();
		}
	}

	public void visible(){
		show(true);
	}

	public void invisible(){
		show(false);
	}

	void show(bool on){
		foreach (GameObject icon in new GameObject[]{inv1,inv2,inv3,inv4,inv5,inv6}){
			// Unassigned slots are skipped, so fewer than six icons may be set.
			if (icon) icon.renderer.enabled=on;
		}
	}
}
