/*
 * A board cell. Clicking a pblock or eblock cell moves the Gamemanager's curpla marker there,
 * which Movered follows, subject to the game state. hit and hit2 play miss or hit effects, then
 * retag the cell "empty" so later shells and clicks no longer treat it as a block.
 */
using UnityEngine;
using System.Collections;
using System;

[System.Serializable]
public class button : MonoBehaviour {
	
	public GameObject click;
	public GameObject fade2;
	public float wait;
	public Transform rotatio;
	public GameObject words;
	public int buttonnum;
	public GameObject gameman;
	public GameObject move;
	public GameObject hitm;
	public int startbox;
	public GameObject splash;
	public virtual void Start()  {
		// With startbox 1, this cell sets the marker's initial position when the scene starts.
		if(startbox == 1){
      gameman.GetComponent<Gamemanager>().curpla = transform.position;
	}
    }
	
	
	public virtual void Update()  {
	
	}
	public virtual void OnMouseDown()  {
		// In "starting" only pblock cells respond, and in "go" only eblock cells do. Any other
		// state accepts both.
		if(transform.tag == "pblock" || transform.tag == "eblock"){
			if(gameman.GetComponent<Gamemanager>().state == "starting"){
				if(transform.tag == "eblock"){
					return;
				}
			}
			if(gameman.GetComponent<Gamemanager>().state == "go"){
				if(transform.tag == "pblock"){
					return;
				}
			}
			// Movered is switched on at the first accepted click, so the marker starts following
			// curpla from then on.
			if(move.GetComponent<Movered>().enabled == false){
			move.GetComponent<Movered>().enabled = true;
			}
		gameman.GetComponent<Gamemanager>().curpla = transform.position;
		}
	}
	
	public virtual IEnumerator  click2() {
		Instantiate(click,(transform.position),rotatio.rotation);
		
		GetComponent<Renderer>().enabled = false;
		Destroy(gameObject);
		yield return new WaitForSeconds(5);
			Application.LoadLevel(1);
	}
	
	public virtual IEnumerator  hit() {
		print("miss");
		Instantiate(hitm, transform.position, transform.rotation);
		
		
		if(gameman.GetComponent<Gamemanager>().pshiphit){
			if(gameman.GetComponent<Gamemanager>().shiphitmissz){
			gameman.GetComponent<Gamemanager>().shiphit1 = true;
				}
			if(gameman.GetComponent<Gamemanager>().shiphitmissx){
				gameman.GetComponent<Gamemanager>().shiphitmissz = true;
				}
			gameman.GetComponent<Gamemanager>().shiphitmissx = true;
			}	
		Instantiate (splash, transform.position, transform.rotation);
		yield return new WaitForSeconds (0.1f);
		// The "empty" tag matches neither block tag, so after the 0.1-second wait (1 second in
		// hit2) further shells and clicks skip this cell.
		transform.tag = "empty";
		
		
	}
	
	public virtual IEnumerator  hit2() {
		
		print("hit");
		
		
		Instantiate(hitm, transform.position, transform.rotation);
		Instantiate (splash, transform.position, transform.rotation);
			
			
		yield return new WaitForSeconds (1);
		transform.tag = "empty";
		
	}
	/// <summary>
	/// Fills gameman and move by tag whenever this method is called.
	/// </summary>
	public virtual void Main() {
    gameman = GameObject.FindWithTag("MainCamera");
    move = GameObject.FindWithTag("Player");
  }
} // class button
