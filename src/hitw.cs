using UnityEngine;

public class hitw : MonoBehaviour {


	public GameObject cube;
	// Use this for initialization
	void Start ()
	{
		// Spawns one copy of cube at this object's pose, only once at start.
		Instantiate(cube,transform.position,transform.rotation);

	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
}
