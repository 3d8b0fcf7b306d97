/*
 * Glides this object toward one of six waypoint transforms while keeping it turned toward the look
 * object. A repeating timer changes which waypoint is targeted every 10 seconds, so the object
 * drifts around the six points in a loop.
 */
using UnityEngine;
using System;

[System.Serializable]
public class Menuscriptmover : MonoBehaviour {
	
	public Transform mo1;
	public Transform mo2;
	public Transform mo3;
	public Transform mo4;
	public Transform mo5;
	public Transform mo6;
	/// <summary>
	/// Selects the waypoint, 1 to 6; any other value moves nothing until go() is called. go()
	/// raises values below 6 by one and resets 6 or more to 1.
	/// </summary>
	public int move1 = 1;
	public GameObject look;
	
  public virtual void Start()  {
		InvokeRepeating ("go", 0, 10);
	}
	
	public virtual void Update()  {
			transform.LookAt (look.transform.position);
			
			if(move1 == 1){
				// The lerp fraction is deltaTime*0.1, about 0.0017 at 60 fps, so each frame covers
				// a tiny share of the remaining gap and the motion keeps slowing.
				transform.position = Vector3.Lerp (transform.position, mo1.position, Time.deltaTime * 0.1f);
			}
			if(move1 == 2){
				transform.position = Vector3.Lerp (transform.position, mo2.position, Time.deltaTime * 0.1f);
			}
			if(move1 == 3){
				transform.position = Vector3.Lerp (transform.position, mo3.position, Time.deltaTime * 0.1f);
			}
			if(move1 == 4){
				transform.position = Vector3.Lerp (transform.position, mo4.position, Time.deltaTime * 0.1f);
			}
			if(move1 == 5){
				transform.position = Vector3.Lerp (transform.position, mo5.position, Time.deltaTime * 0.1f);
			}
			if(move1 == 6){
				transform.position = Vector3.Lerp (transform.position, mo6.position, Time.deltaTime * 0.1f);
			}
	}
	
	public virtual void go()  {
		if(move1 < 6){
			move1 ++;
		}
		else{
			move1 = 1;	
		}
	}
}
