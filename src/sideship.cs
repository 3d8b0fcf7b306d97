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

		// While off is set, visible() runs every frame.
		if (off==true){
		print ("iv");
		visible();
		}
	}
}
