/*
 * A projectile that curves toward target and settles a shot when it passes through triggers,
 * working through the Gamemanager on the MainCamera-tagged object. count notes whether a ship
 * collider was crossed first. The first eship or shipc contact sets it to 1 and spawns explosion
 * and smoke effects. A later pblock or eblock contact starts the cell's hit (on a miss) or hit2
 * (on a hit), sets the game state and camera, and destroys the shell. delayinv runs a timer that,
 * if the shell still exists after about 16.6 seconds, forces the turn handover itself.
 */
using UnityEngine;
using System.Collections;
using System;

[System.Serializable]
public class Shell : MonoBehaviour {
	
	/// <summary>
	/// The world point the shell steers at. Miss and smoke effects spawn here rather than at the
	/// shell.
	/// </summary>
	public Vector3 target;
	public float damping = 1.5f;
	public GameObject splash;
	public GameObject hit;
    public GameObject gameman;
	/// <summary>
	/// Stays 0 until a ship collider is crossed, then becomes 1. It decides between a miss and a
	/// hit on the block reached afterwards.
	/// </summary>
	public int count;
    public bool test = true;
    public GameObject xplo;
    public GameObject smoke;
    public Vector3 spawnrot;
    public GameObject miss;
    
	public virtual void Start()  {
      spawnrot.x = -90;
        gameman = GameObject.FindWithTag("MainCamera");
		StartCoroutine(delayinv());
		
		}
	
	
	public virtual void Update()  {

				Quaternion rotation = Quaternion.LookRotation(target - transform.position);
            	// The slerp fraction is deltaTime*1.5, about 0.025 at 60 fps, so the heading bends
            	// gradually and the flight path arcs. Translate moves along the shell's own
            	// forward axis at 5 units per second.
            	transform.rotation = Quaternion.Slerp(transform.rotation, rotation, Time.deltaTime * damping);
            	transform.Translate(Vector3.forward * Time.deltaTime * 5);
	}
	
	public virtual void OnTriggerEnter( Collider other  )  {
		// The single-player rules apply only when multiplayer is 0 and test is false. With test
		// true, contacts in single player do nothing.
		if(gameman.GetComponent<Gamemanager>().multiplayer == 0 && !test){
			if(other.gameObject.tag == "eship"){
				// The count <= 0 guard makes only the first ship contact spawn effects.
				if(count <= 0){
	  			    count = 1;
					Instantiate(xplo, transform.position, Quaternion.identity);
					Instantiate(smoke, target, Quaternion.identity);
					
				}
			}
		if(other.gameObject.tag == "shipc"){
		    if(count <= 0){
            count = 1;
			// Only the shipc branch sets pshiphit, which turns on the streak flags advanced in
			// hit() and delayinv.
			gameman.GetComponent<Gamemanager>().pshiphit = true;
			
            			Instantiate(xplo, transform.position, Quaternion.identity);
					Instantiate(smoke, target, Quaternion.identity);
				}
			}	
		if(other.gameObject.tag == "pblock"){
			if(count == 0){
			  Instantiate(miss, target, Quaternion.identity);
			  // The cell's coroutine is started on the cell's own component, so it keeps running
			  // after this shell is destroyed a few lines later.
			  other.GetComponent<button>().StartCoroutine(other.GetComponent<button>().hit());				
			  
			  gameman.GetComponent<Gamemanager>().resettoenemycamera();
			  gameman.GetComponent<Gamemanager>().StartCoroutine(gameman.GetComponent<Gamemanager>().movedelay());
			  // Landing on a pblock sets "go", camera to enemy. The button rules then block pblock
			  // clicks, so the next pick must be an enemy cell.
			  gameman.GetComponent<Gamemanager>().state = "go";
			Destroy (gameObject);
				}
				
				if(count == 1){
				  other.GetComponent<button>().StartCoroutine(other.GetComponent<button>().hit2());
				 gameman.GetComponent<Gamemanager>().state = "go";
				 gameman.GetComponent<Gamemanager>().resettoenemycamera();
				 gameman.GetComponent<Gamemanager>().StartCoroutine(gameman.GetComponent<Gamemanager>().movedelay());
		   	     	Destroy (gameObject);
				}

			}
			
		if(other.gameObject.tag == "eblock"){

				if(count == 0){
				 other.GetComponent<button>().StartCoroutine(other.GetComponent<button>().hit2());
				  Instantiate(miss, target, Quaternion.identity);
				
				  // Landing on an eblock hands the turn to enemy fire and restores the main
				  // camera. Both count values follow the same path except for the miss effect.
				  gameman.GetComponent<Gamemanager>().state = "enemyfire";
				  gameman.GetComponent<Gamemanager>().resetcamera();
				  gameman.GetComponent<Gamemanager>().StartCoroutine(gameman.GetComponent<Gamemanager>().movedelay());
		   		   	 Destroy (gameObject);
					} 
				
				if(count == 1){
				    other.GetComponent<button>().StartCoroutine(other.GetComponent<button>().hit2());
				 
					gameman.GetComponent<Gamemanager>().state = "enemyfire";
				    gameman.GetComponent<Gamemanager>().resetcamera();
				    gameman.GetComponent<Gamemanager>().StartCoroutine(gameman.GetComponent<Gamemanager>().movedelay());
				    
		   		   	 Destroy (gameObject);
					}
				}

			}
		// The multiplayer rules ignore test. shipc contacts here do not set pshiphit, and every
		// block contact also starts changeturn.
		if(gameman.GetComponent<Gamemanager>().multiplayer == 1){
			if(other.gameObject.tag == "eship"){
				if(count <= 0){
	  			    count = 1;
					Instantiate(xplo, transform.position, Quaternion.identity);
						Instantiate(smoke, target, Quaternion.identity);
					
				}
			}
		if(other.gameObject.tag == "shipc"){
		    if(count <= 0){
            count = 1;
			
            			Instantiate(xplo, transform.position, Quaternion.identity);
					Instantiate(smoke, target, Quaternion.identity);
				}
			}	
		if(other.gameObject.tag == "pblock"){
			if(count == 0){
			  Instantiate(miss, target, Quaternion.identity);
			  other.GetComponent<button>().StartCoroutine(other.GetComponent<button>().hit());				
			  
			  gameman.GetComponent<Gamemanager>().resettoenemycamera();
			  gameman.GetComponent<Gamemanager>().StartCoroutine(gameman.GetComponent<Gamemanager>().movedelay());
			  gameman.GetComponent<Gamemanager>().StartCoroutine(gameman.GetComponent<Gamemanager>().changeturn());
			  gameman.GetComponent<Gamemanager>().state = "go";
			Destroy (gameObject);
				}
				
				if(count == 1){
				  other.GetComponent<button>().StartCoroutine(other.GetComponent<button>().hit2());
				 gameman.GetComponent<Gamemanager>().state = "go";
				 gameman.GetComponent<Gamemanager>().resettoenemycamera();
				 gameman.GetComponent<Gamemanager>().StartCoroutine(gameman.GetComponent<Gamemanager>().movedelay());
				 gameman.GetComponent<Gamemanager>().StartCoroutine(gameman.GetComponent<Gamemanager>().changeturn());
		   	     	Destroy (gameObject);
				}

			}
			
		if(other.gameObject.tag == "eblock"){

				if(count == 0){
				 other.GetComponent<button>().StartCoroutine(other.GetComponent<button>().hit2());
				  Instantiate(miss, target, Quaternion.identity);
				
				  gameman.GetComponent<Gamemanager>().state = "enemyfire";
				  gameman.GetComponent<Gamemanager>().resetcamera();
				  gameman.GetComponent<Gamemanager>().StartCoroutine(gameman.GetComponent<Gamemanager>().movedelay());
				  gameman.GetComponent<Gamemanager>().StartCoroutine(gameman.GetComponent<Gamemanager>().changeturn());
		   		   	 Destroy (gameObject);
					} 
				
				if(count == 1){
				    other.GetComponent<button>().StartCoroutine(other.GetComponent<button>().hit2());
				 
					gameman.GetComponent<Gamemanager>().state = "enemyfire";
				    gameman.GetComponent<Gamemanager>().resetcamera();
				    gameman.GetComponent<Gamemanager>().StartCoroutine(gameman.GetComponent<Gamemanager>().movedelay());
				    gameman.GetComponent<Gamemanager>().StartCoroutine(gameman.GetComponent<Gamemanager>().changeturn());
				    
		   		   	 Destroy (gameObject);
					}
				}

			}

		}
	

	/// <summary>
	/// Destroying the shell stops this coroutine, so the 15-second fallback fires only if no block
	/// was reached.
	/// </summary>
	public virtual IEnumerator  delayinv() {
		yield return new WaitForSeconds (1.5f);
		gameman.GetComponent<Gamemanager>().vtest = 2;
		yield return new WaitForSeconds (0.1f);
		// vtest is set to 2 and then, 0.1 seconds later, to 4.
		gameman.GetComponent<Gamemanager>().vtest = 4;
		yield return new WaitForSeconds (15);
		gameman.GetComponent<Gamemanager>().resettoenemycamera();
		gameman.GetComponent<Gamemanager>().StartCoroutine(gameman.GetComponent<Gamemanager>().movedelay());
		gameman.GetComponent<Gamemanager>().StartCoroutine(gameman.GetComponent<Gamemanager>().changeturn());
		gameman.GetComponent<Gamemanager>().state = "go"; 
		// Each call advances the streak by one step, because each flag is checked before the
		// earlier one is set. The first call sets x, the second sets z, and the third sets
		// shiphit1.
		if(gameman.GetComponent<Gamemanager>().pshiphit){
			if(gameman.GetComponent<Gamemanager>().shiphitmissz){
			gameman.GetComponent<Gamemanager>().shiphit1 = true;
					}
			if(gameman.GetComponent<Gamemanager>().shiphitmissx){
				gameman.GetComponent<Gamemanager>().shiphitmissz = true;
					}
			gameman.GetComponent<Gamemanager>().shiphitmissx = true;
			}
        }	
	
}
