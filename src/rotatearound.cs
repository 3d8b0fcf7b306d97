/*
 * Orbits this object around the turret's position about the world up axis at degrees per second.
 */
using UnityEngine;

public class rotatearound : MonoBehaviour {
	public GameObject turret;
	public int degrees = 10;
	// Use this for initialization
	void Start () {
	}

	void Update () {
		transform.RotateAround(turret.transform.position,Vector3.up,degrees*Time.deltaTime);
	}
}
