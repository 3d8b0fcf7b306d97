using UnityEngine;

public class missile : MonoBehaviour {
	public GameObject gameman;
	public int cb;

	// Use this for initialization
	void Start ()
	{
		gameman=GameObject.FindWithTag("MainCamera");


//plane launcher
		if(cb==0){


		// cb 0 is the plane. It only floats upward and is removed after 5 seconds.
		Destroy(gameObject,5);
			
		}

		else{



			// Missiles start 3 units lower and 3 units along x from their spawn point, and last 10
			// seconds.
			Vector3 pos=transform.position;
			pos.y=pos.y-3;
			transform.position=pos;

			pos=transform.position;
			pos.x=pos.x+3;
			transform.position=pos;
			Destroy(gameObject,10);
			// The missile faces curpla, the cell that the shell fired after it will be given.
			transform.LookAt(gameman.GetComponent<Gamemanager>().curpla);
			Quaternion rot=transform.rotation;
			rot.x=0;
			rot.z=0;
			transform.rotation=rot;

		}
	}

	void FixedUpdate(){

	//plane

		if(cb==0){

		rigidbody.AddForce(Vector3.up * 0.9f);
		}
	//missiles
			else{
				Quaternion rot=transform.rotation;
				rot.x=0;
				rot.z=0;
				transform.rotation=rot;
				// Thrust along the missile's own forward axis is added again every physics step.
				rigidbody.AddRelativeForce(0,0,1.5f);
		}
	}
}
