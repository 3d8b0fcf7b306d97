/*
 * Runs one grid ship-hunting match as a single MonoBehaviour driven by the string in state. Update
 * reads that string every frame to steer this object's transform: it lerps toward the fire,
 * enemyfire or turret positions and slerps to face curpla. The coroutines set the state as a turn
 * plays out. turretfire and eturretfire animate a shot from a random turret and then pass control
 * on, either to efire for the computer's reply or through the activeon and activeon2 flags on
 * pfire's firecontroll. efire keeps its hit-and-search memory between calls in pshiphit, the three
 * direction flags, etarget and newtarget. Ship counts reaching zero switch state to a win screen
 * drawn by OnGUI, and visibility requests wait in vtest until the next Update.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class Gamemanager : MonoBehaviour {
	/// <summary>
	/// The match's state machine, compared by exact string in Update, the coroutines and OnGUI; a
	/// value no branch names, such as "fireing1", leaves the camera holding still.
	/// </summary>
	public string state;
	/// <summary>
	/// Point the camera turns toward in the aiming states and the target given to each shell
	/// spawned by the turret coroutines; Start and the reset methods set only its x and z.
	/// </summary>
	public Vector3 curpla;
	public Vector3 curpla2;
	public bool canplace = true;
	public GameObject bp;
	public Transform fire;
	public Transform enemyfire;
	public Transform placement;
	public GameObject pfire;
	/// <summary>
	/// Slerp factor for turning toward curpla; Update uses damping * 2, so the 0.6 set in
	/// "starting" gives 1.2 and the 4.0 set by efire gives 8.
	/// </summary>
	public float damping = 6.0f;
	public GameObject move;
	public GameObject[] turretarray;
	public GameObject[] psquarearray;
	public Transform epspawn;
	public GameObject eprojectile;
	/// <summary>
	/// Player ships left; deadship lowers it and both deadship and Update call victory2 at zero.
	/// </summary>
	public int playershipcount=5;
	/// <summary>
	/// Enemy ships left. Start sets 5, but the first Update sees 5 and drops it to 3, so three
	/// edeadship calls reach victory.
	/// </summary>
	public int eshipcount=5;
	/// <summary>
	/// Square efire last aimed at; during a search it steps one unit along x or z per call, counted
	/// from the first hit.
	/// </summary>
	public Vector3 newtarget;
	private GameObject eshell;
	/// <summary>
	/// Set once the +x search step passes the board edge or meets an empty square; efire then
	/// searches +z.
	/// </summary>
	public bool shiphitmissx;
	/// <summary>
	/// Set by hitpship; while true, efire walks outward from the first hit instead of picking a
	/// random square.
	/// </summary>
	public bool pshiphit;
	/// <summary>
	/// Set once the +z search ends; efire then searches -x.
	/// </summary>
	public bool shiphitmissz;
	/// <summary>
	/// Set once the -x search ends; efire then searches -z.
	/// </summary>
	public bool shiphit1;
	public bool showchangegui;
	public GameObject fireingturret;
	/// <summary>
	/// Square of the first hit in a search; each new axis restarts from its x or z, and ehitwater
	/// acts on it.
	/// </summary>
	private GameObject etarget;
	public Vector3 movetoturret;
	public int degrees =10;
	public int eshipplacement;
	public GameObject eships1;
	public GameObject eships2;
	public GameObject eships3;
	public GameObject eships4;
	public GameObject eships5;
	public GameObject eships6;
	public GameObject eships7;
	public GameObject eships8;
	public GameObject plane;
	public Transform eshipspawn;
	/// <summary>
	/// 1 while movedelay runs; the position lerps in the go, efire, enemyfire, ct1, ct2 and instant
	/// fireing branches are skipped while it is 1.
	/// </summary>
	private int movedelayvar;
	public GUISkin mySkin;
	/// <summary>
	/// 0 plays against the computer, which fires through efire; 1 plays two players, and only then
	/// does Update act on vtest.
	/// </summary>
	public int multiplayer;
	/// <summary>
	/// One-shot visibility request read by Update: 1 shows own ships, 2 hides them, 3 shows enemy
	/// ships, 4 hides them.
	/// </summary>
	public int vtest;
	public float vSliderValue = 80.0f;
	/// <summary>
	/// 1 while the "Ship sunk!" label shows; deadship and edeadship clear it after 2 seconds.
	/// </summary>
	public int showshiphit;
	/// <summary>
	/// Setting 1 makes the next Update start efire once and clear it.
	/// </summary>
	public int testfire;
	/// <summary>
	/// Time scale set when an animated single-player shot begins; OnGUI's speed buttons change it
	/// in steps of 0.2.
	/// </summary>
	public float speed = 1f;
	public int animations = 1;
	/// <summary>
	/// 1 selects the smaller board: Start moves each edge value and spawns eships5 to eships8.
	/// </summary>
	public int smallgrid;
	/// <summary>
	/// Search limits for efire: +x stops above edgem14, +z above edge109, -x below edgem245, and -z
	/// at or below edge98.
	/// </summary>
	public int edgem14 = -14;
	public int edge109 = 109;
	public float edgem245 = -24.5f;
	public int edge98 = 98;
	/// <summary>
	/// Time scale Update applies every frame unless the game is paused near zero.
	/// </summary>
	public float speed2 = 1;
       
	public virtual void  Start (){
		Application.targetFrameRate = 300;
		// The pref is written as 1 before it is read, so animations always starts at 1; each
		// coroutine reads it again on every call.
		PlayerPrefs.SetInt ("anim",1);
		animations = PlayerPrefs.GetInt("anim");
		// Each edge moves 2 inward (-14 to -16, 109 to 107, -24.5 to -22.5, 98 to 100), so every
		// search direction stops one square... two units sooner.
		if (smallgrid == 1) {
			edge98 = 100;
			edgem14 = -16;
			edge109 = 107;
			edgem245 = -22.5f;
		}
		// bp must carry a Boatplacement component.
		bp.GetComponent<Boatplacement>().activeon = true;
		state = "starting";
		move = GameObject.FindWithTag ("Player");
		eshipcount=5;
		// Only single player spawns an enemy fleet here.
		if (multiplayer==0){
			
			curpla.x = -19;
			curpla.z = 103.5f;
			eshipcount=5;
			state = "starting";			
			move = GameObject.FindWithTag("Player");
			
			curpla2.x = -19;
			curpla2.y = curpla.y;
			curpla2.z = 103;
			
			// Overrides the 103.5 set above, so the camera first looks at x -19, z 103.
			curpla.x = -19;
			curpla.z = 103;
			
			// The int overload of Random.Range excludes the max, so this gives 1 to 4.
			eshipplacement = Random.Range (1,5);
			
			// Layout number 1 to 4 picks the prefab, and smallgrid picks between eships1-4 and
			// eships5-8; with smallgrid outside 0 and 1 none of the eight branches spawns.
			if (eshipplacement == 1 && smallgrid == 0) {
				Instantiate (eships1, eshipspawn.transform.position, eshipspawn.transform.rotation);}
			
			if (eshipplacement == 2 && smallgrid == 0) {
				Instantiate (eships2, eshipspawn.transform.position, eshipspawn.transform.rotation);
			}
			
			if (eshipplacement == 3 && smallgrid == 0) {
				Instantiate (eships3, eshipspawn.transform.position, eshipspawn.transform.rotation);
			}
			
			if (eshipplacement == 4 && smallgrid == 0) {
				Instantiate (eships4, eshipspawn.transform.position, eshipspawn.transform.rotation);
			}
			if (eshipplacement == 1 && smallgrid == 1) {
				Instantiate (eships5, eshipspawn.transform.position, eshipspawn.transform.rotation);}
			
			if (eshipplacement == 2 && smallgrid == 1) {
				Instantiate (eships6, eshipspawn.transform.position, eshipspawn.transform.rotation);
			}
			
			if (eshipplacement == 3 && smallgrid == 1) {
				Instantiate (eships7, eshipspawn.transform.position, eshipspawn.transform.rotation);
			}
			
			if (eshipplacement == 4 && smallgrid == 1) {
				Instantiate (eships8, eshipspawn.transform.position, eshipspawn.transform.rotation);
			}
			
		}
		
	}

	public virtual void  Update (){
		// A pause from changeturn (scale 0) stays in place, but any scale above 0.1, including
		// speed set by turretfire or the OnGUI buttons, is replaced by speed2 on the next frame.
		if (Time.timeScale > 0.1f) Time.timeScale = speed2;
		if (eshipcount==5) eshipcount = 3;
		if (testfire == 1){
			StartCoroutine (efire ());
			testfire = 0;
		}
		// These checks repeat every frame beside the ones in deadship and edeadship; calling
		// victory or victory2 again just sets the same values.
		if (eshipcount == 0) {victory ();}
		if (playershipcount == 0) {victory2 ();}
		if (state == "starting"){
			damping = 0.6f;
			// Lerp moves deltaTime * 0.5 of the remaining distance per frame, about 0.8 percent at
			// 60 frames per second, so the camera eases in and never lands exactly.
			transform.position = Vector3.Lerp (  transform.position, enemyfire.position,  Time.deltaTime * .5f);
		}
		// Each request runs once and vtest returns to 0; when multiplayer is 0 no branch consumes
		// it and it stays set.
		if (vtest ==1 && multiplayer ==1)
		{
			visibleshipsp();
			vtest =0;
		}
		if (vtest ==2 && multiplayer ==1)
		{
			invisibleshipsp();
			vtest =0;
		}
		
		if (vtest ==3 && multiplayer ==1)
		{
			visibleshipse();
			vtest =0;
		}
		if (vtest ==4 && multiplayer ==1)
		{
			invisibleshipse();
			vtest =0;
		}
		// With no braces this condition guards only the distance check below, which reads
		// fireingturret, so a turret shot must already have set it.
		if (state == "victory")
		
		if (Vector3.Distance (fireingturret.transform.position, transform.position) >= 5)
		{
		transform.position = Vector3.Lerp (  transform.position, enemyfire.position,  Time.deltaTime * .5f);
		}
		
		// For launcher 0 or 1 the camera circles the turret itself, otherwise its startposition.
		// More than 2 units away it both closes in by Lerp and orbits the vertical at 20 degrees
		// per second; within 2 units it only keeps looking.
		if (state == "fireing" && animations == 1){
		if (fireingturret.GetComponent<turret>().launcher == 0 ||fireingturret.GetComponent<turret>().launcher == 1 )
		{
		
		transform.LookAt (fireingturret.transform.position);
		if (Vector3.Distance (fireingturret.transform.position, transform.position) <= 2)
			{}
		else
			{
		transform.position = Vector3.Lerp (  transform.position, fireingturret.transform.position,  Time.deltaTime * 1);
			}
		if (Vector3.Distance (fireingturret.transform.position, transform.position) > 2)
			{
		transform.RotateAround (fireingturret.transform.position, Vector3.up, 20 * Time.deltaTime);
			}
			
			
		
		}
		else
		{
		transform.LookAt (fireingturret.GetComponent<turret>().startposition);
		if (Vector3.Distance (fireingturret.GetComponent<turret>().startposition, transform.position) <= 2)
			{}
		else
			{
		transform.position = Vector3.Lerp (  transform.position, fireingturret.GetComponent<turret>().startposition,  Time.deltaTime * 1);
			}
		if (Vector3.Distance (fireingturret.GetComponent<turret>().startposition, transform.position) > 2)
			{
		transform.RotateAround (fireingturret.GetComponent<turret>().startposition, Vector3.up, 20 * Time.deltaTime);
			}
			
			
		}}
	

		// Aiming states: the camera eases its rotation toward curpla while the position branches
		// below move it.
		if (state == "starting" ||state == "go" ||state == "enemyfire" || state == "ct1" || state == "ct2" || state == "t1" || state == "t2"){

			Quaternion rotation = Quaternion.LookRotation (curpla -  transform.position);
			transform.rotation = Quaternion.Slerp (  transform.rotation, rotation,  Time.deltaTime * (damping * 2.0f));
			
			
		}
		// "efire" is not in the list above, so only two-player games turn toward curpla during it.
		if (state == "efire" && multiplayer == 1){
			
			Quaternion rotation = Quaternion.LookRotation (curpla - 
				transform.position);
			transform.rotation = Quaternion.Slerp (  transform.rotation, rotation,  Time.deltaTime * (damping * 2.0f));
			
			
		}
		
		
		
		// In single player the player's fire control is switched on again every frame while state
		// is "go".
		if (state == "go"){
			if (movedelayvar == 0)
			{transform.position = Vector3.Lerp (  transform.position, fire.position,  Time.deltaTime * 1.0f);}
			if (multiplayer == 0) {
			if (pfire.GetComponent<firecontroll>().activeon == false)pfire.GetComponent<firecontroll>().activeon = true;
			}
			
		}
		
		// Without animation, "fireing" moves toward fire like "go" instead of orbiting a turret.
		if (state == "fireing" && animations == 0){
			if (movedelayvar == 0)
			{transform.position = Vector3.Lerp (  transform.position, fire.position,  Time.deltaTime * 1.0f);}
			if (multiplayer == 0) {
			if (pfire.GetComponent<firecontroll>().activeon == false)pfire.GetComponent<firecontroll>().activeon = true;
			}
		}
		
		
		
		// activeon2 is forced on every frame in this state whatever the mode.
		if (state == "efire" ){
			if (movedelayvar == 0)
			{transform.position = Vector3.Lerp (  transform.position, enemyfire.position,  Time.deltaTime * 1.0f);}
			if (pfire.GetComponent<firecontroll>().activeon2 == false) pfire.GetComponent<firecontroll>().activeon2 = true;
			
			
		}
		
		
		// Animated, the camera snaps to face curpla while lerping at twice the usual speed;
		// otherwise it only eases its rotation.
		if (state == "go2"){
			if (animations == 1){
					transform.LookAt (curpla);
					transform.position = Vector3.Lerp (  transform.position, fire.position,  Time.deltaTime * 2);
			}
			if (animations == 0){
			Quaternion rotation = Quaternion.LookRotation (curpla - 
				transform.position);
			transform.rotation = Quaternion.Slerp (  transform.rotation, rotation,  Time.deltaTime * (damping * 2.0f));

			}
			
			
		}
		
		// Set after an enemy turret shot; mirrors "go2" but heads for enemyfire.
		if (state == "go3"){
				transform.LookAt (curpla);
				transform.position = Vector3.Lerp (  transform.position, enemyfire.position,  Time.deltaTime * 2);
			}
		
		
		if (state == "enemyfire"){
			if (movedelayvar == 0)
			{transform.position = Vector3.Lerp (  transform.position, enemyfire.position,  Time.deltaTime * 1.0f);}
			
			
		}
		// ct1 heads to enemyfire and ct2 to fire, both still paused by movedelay.
		if (state == "ct1"){
			if (movedelayvar == 0)
			{transform.position = Vector3.Lerp (  transform.position, enemyfire.position,  Time.deltaTime * 1.0f);}
			
			
		}	if (state == "ct2"){
			if (movedelayvar == 0)
			{transform.position = Vector3.Lerp (  transform.position, fire.position,  Time.deltaTime * 1.0f);}
			
			
		}
	}
	
	/// <summary>
	/// Disables Movered on the Player-tagged object and aims at x -19, z 103 with slower turning;
	/// the enemy variant below aims at x 5 and leaves damping alone.
	/// </summary>
	public virtual void  resetcamera (){
		damping = 0.4f;
		move.GetComponent<Movered>().enabled = false;
		print ("r");
		curpla.x = -19;
		curpla.z = 103;
	}
	public virtual void  resettoenemycamera (){
		move.GetComponent<Movered>().enabled = false;
		curpla.x = 5;
		curpla.z = 103;
	}
	
	/// <summary>
	/// Plays the animated shot from a randomly chosen player turret, then hands the turn on. Four
	/// mode blocks (single/multi × animated/instant) run one after another. Each block is skipped
	/// unless its multiplayer/anim pair matches. The waits between blocks always run; efire starts
	/// only after the single-player block of the mode, but activeon2 can be set twice per call.
	/// </summary>
	public virtual IEnumerator  turretfire (){
		// Read again on each call so a changed pref applies to this shot.
		animations = PlayerPrefs.GetInt("anim");
		if (multiplayer == 0 && animations == 1) {
			Time.timeScale = speed;
			print ("t");
			turretarray = GameObject.FindGameObjectsWithTag ("turret");
			
			// The int Random.Range excludes the max, so any index is valid as long as at least one
			// object is tagged "turret".
			fireingturret =  turretarray[Random.Range (0, turretarray.Length)];
			
			// No Update branch matches "fireing1", so for 0.2 seconds the camera holds still
			// before the orbit in "fireing" begins.
			state = "fireing1";
			
			movetoturret = fireingturret.transform.position;
			movetoturret.y = movetoturret.y + 2;
			movetoturret.x = movetoturret.x + 2;
			
			yield return new WaitForSeconds (0.2f);
			state = "fireing";
			
			
			transform.LookAt(fireingturret.transform.position);
			// The turret is enabled for the shot; launcher 0 and 1 disable it once the shell
			// spawns, launcher 2 leaves it enabled.
			fireingturret.GetComponent<turret>().enabled = true;
			// Launcher 0 in scaled time: 0.2 + 5 + 0.5 + 1.5 + 4 = 11.2 seconds to the end of the
			// block, then 2 more before efire starts.
			if (fireingturret.GetComponent<turret>().launcher <2){
				yield return new WaitForSeconds (5);
			}
			
			if (fireingturret.GetComponent<turret>().launcher == 0)
			{
				
				fireingturret.GetComponent<turret>().StartCoroutine(fireingturret.GetComponent<turret>().fire() );
				
				
				yield return new WaitForSeconds (.5f);
				// The shell spawns at epspawn whichever turret fired and flies toward curpla.
				eshell = (GameObject)(Instantiate(eprojectile, epspawn.transform.position, epspawn.transform.rotation));
				eshell.GetComponent<Shell>().target = curpla;
				fireingturret.GetComponent<turret>().enabled = false;
				yield return new WaitForSeconds (1.5f);
			}
			
			
			if (fireingturret.GetComponent<turret>().launcher == 1){
				fireingturret.GetComponent<turret>().StartCoroutine(fireingturret.GetComponent<turret>().fire() );
				
				
				yield return new WaitForSeconds (2.5f);
				eshell = (GameObject)(Instantiate(eprojectile, epspawn.transform.position, epspawn.transform.rotation));
				eshell.GetComponent<Shell>().target = curpla;
				fireingturret.GetComponent<turret>().enabled = false;
				yield return new WaitForSeconds (1);
			}
			
			
			// Launcher 2 skips the 5 second wait but runs 1 + 4.5 + 5 + 1, so with the 0.2 and 4
			// the block takes 15.7 seconds.
			if (fireingturret.GetComponent<turret>().launcher == 2){
				yield return new WaitForSeconds (1);
				
				
				fireingturret.GetComponent<turret>().sound();
				yield return new WaitForSeconds (4.5f);
				fireingturret.GetComponent<turret>().StartCoroutine(fireingturret.GetComponent<turret>().fire() );
				yield return new WaitForSeconds (5);
				eshell = (GameObject)(Instantiate(eprojectile, epspawn.transform.position, epspawn.transform.rotation));
				eshell.GetComponent<Shell>().target = curpla;
				// Launcher 2 also spawns plane at the same spawn point.
				Instantiate (plane, epspawn.transform.position, epspawn.transform.rotation);
				yield return new WaitForSeconds (1);
			}
			
			
			// Normal time returns before the camera moves on in "go2".
			Time.timeScale = 1;
			
			state = "go2";
			yield return new WaitForSeconds (4);
		}
		
		
		if (state != "victory"){
			yield return new WaitForSeconds (2);}
		if (state != "victory" && multiplayer == 0 && animations == 1)
		{
			StartCoroutine (efire ());
		}
		
		
		// Instant mode starts the turret and the shell in the same frame: 0.2 + 1 + 4 = 5.2
		// seconds, then 2 before efire.
		if (animations == 0 && multiplayer == 0) {
			turretarray = GameObject.FindGameObjectsWithTag ("turret");
			
			fireingturret =  turretarray[Random.Range (0, turretarray.Length)];
			
			state = "fireing1";
			
			movetoturret = fireingturret.transform.position;
			movetoturret.y = movetoturret.y + 2;
			movetoturret.x = movetoturret.x + 2;
			
			yield return new WaitForSeconds (0.2f);
			state = "fireing";
			
			
			fireingturret.GetComponent<turret>().enabled = true;
			
				fireingturret.GetComponent<turret>().StartCoroutine(fireingturret.GetComponent<turret>().fire() );
			eshell = (GameObject)(Instantiate(eprojectile, epspawn.transform.position, epspawn.transform.rotation));
			eshell.GetComponent<Shell>().target = curpla;
			
				yield return new WaitForSeconds (1);
			
			Time.timeScale = 1;
			
			state = "go2";
			yield return new WaitForSeconds (4);
		}
		
		
		if (state != "victory"){
			yield return new WaitForSeconds (2);}
		if (state != "victory" && animations == 0 && multiplayer == 0)
		{
			StartCoroutine (efire ());
		}
		
		
		if (multiplayer == 1 && animations == 1) {
			
			print ("t");
			turretarray = GameObject.FindGameObjectsWithTag ("turret");
			
			fireingturret =  turretarray[Random.Range (0, turretarray.Length)];
			
			state = "fireing1";
			
			movetoturret = fireingturret.transform.position;
			movetoturret.y = movetoturret.y + 2;
			movetoturret.x = movetoturret.x + 2;
			
			yield return new WaitForSeconds (0.2f);
			state = "fireing";
			
			
			transform.LookAt(fireingturret.transform.position);
			fireingturret.GetComponent<turret>().enabled = true;
			if (fireingturret.GetComponent<turret>().launcher <2){
				yield return new WaitForSeconds (5);
			}
			
			if (fireingturret.GetComponent<turret>().launcher == 0)
			{
				
				fireingturret.GetComponent<turret>().StartCoroutine(fireingturret.GetComponent<turret>().fire() );
				
				
				yield return new WaitForSeconds (.5f);
				eshell = (GameObject)(Instantiate(eprojectile, epspawn.transform.position, epspawn.transform.rotation));
				eshell.GetComponent<Shell>().target = curpla;
				fireingturret.GetComponent<turret>().enabled = false;
				yield return new WaitForSeconds (1.5f);
			}
			
			
			if (fireingturret.GetComponent<turret>().launcher == 1){
				fireingturret.GetComponent<turret>().StartCoroutine(fireingturret.GetComponent<turret>().fire() );
				
				
				yield return new WaitForSeconds (2.5f);
				eshell = (GameObject)(Instantiate(eprojectile, epspawn.transform.position, epspawn.transform.rotation));
				eshell.GetComponent<Shell>().target = curpla;
				fireingturret.GetComponent<turret>().enabled = false;
				yield return new WaitForSeconds (1);
			}
			
			
			if (fireingturret.GetComponent<turret>().launcher == 2){
				yield return new WaitForSeconds (1);
				
				
				fireingturret.GetComponent<turret>().sound();
				yield return new WaitForSeconds (4.5f);
				fireingturret.GetComponent<turret>().StartCoroutine(fireingturret.GetComponent<turret>().fire() );
				yield return new WaitForSeconds (5);
				eshell = (GameObject)(Instantiate(eprojectile, epspawn.transform.position, epspawn.transform.rotation));
				eshell.GetComponent<Shell>().target = curpla;
				Instantiate (plane, epspawn.transform.position, epspawn.transform.rotation);
				yield return new WaitForSeconds (1);
			}
			
			
			print ("go2");
			state = "go2";
			yield return new WaitForSeconds (4);
		}
		
		
		if (state != "victory"){
			yield return new WaitForSeconds (2);}
		if (state != "victory")
		{
			pfire.GetComponent<firecontroll>().activeon2 = true;
		}
		
		
		if (multiplayer == 1 && animations == 0) {
			print ("t");
			turretarray = GameObject.FindGameObjectsWithTag ("turret");
			
			fireingturret =  turretarray[Random.Range (0, turretarray.Length)];
			
			state = "fireing1";
			
			movetoturret = fireingturret.transform.position;
			movetoturret.y = movetoturret.y + 2;
			movetoturret.x = movetoturret.x + 2;
			
			// Waits 1.5 seconds here, against 0.2 in the other three blocks.
			yield return new WaitForSeconds (1.5f);
			state = "fireing";
			
			
			fireingturret.GetComponent<turret>().enabled = true;
			fireingturret.GetComponent<turret>().StartCoroutine(fireingturret.GetComponent<turret>().fire() );


			eshell = (GameObject)(Instantiate(eprojectile, epspawn.transform.position, epspawn.transform.rotation));
			eshell.GetComponent<Shell>().target = curpla;
			yield return new WaitForSeconds (1);
			
			state = "go2";
			yield return new WaitForSeconds (4);
		}
		
		
		if (state != "victory"){
			yield return new WaitForSeconds (2);}
		if (state != "victory")
		{
			pfire.GetComponent<firecontroll>().activeon2 = true;
		}
	}
	
	/// <summary>
	/// Two-player counterpart of turretfire for turrets tagged "eturret", with the same launcher
	/// timings. It ends in "go3", which flies the camera to enemyfire, then switches on activeon
	/// and asks for the enemy ships to be hidden; it has no single-player block.
	/// </summary>
	public virtual IEnumerator  eturretfire (){
		print ("et");
		animations = PlayerPrefs.GetInt("anim");
		if (multiplayer == 1 && animations == 1) {
			
			turretarray = GameObject.FindGameObjectsWithTag ("eturret");
			
			fireingturret =  turretarray[Random.Range (0, turretarray.Length)];
			
			state = "fireing2";
			
			movetoturret = fireingturret.transform.position;
			movetoturret.y = movetoturret.y + 2;
			movetoturret.x = movetoturret.x + 2;
			
			yield return new WaitForSeconds (0.2f);
			state = "fireing";
			
			
			transform.LookAt(fireingturret.transform.position);
			fireingturret.GetComponent<turret>().enabled = true;
			if (fireingturret.GetComponent<turret>().launcher <2){
				yield return new WaitForSeconds (5);
			}
			
			if (fireingturret.GetComponent<turret>().launcher == 0)
			{
				
				fireingturret.GetComponent<turret>().StartCoroutine(fireingturret.GetComponent<turret>().fire() );
				
				
				yield return new WaitForSeconds (.5f);
				eshell = (GameObject)(Instantiate(eprojectile, epspawn.transform.position, epspawn.transform.rotation));
				eshell.GetComponent<Shell>().target = curpla;
				fireingturret.GetComponent<turret>().enabled = false;
				yield return new WaitForSeconds (1.5f);
			}
			
			
			if (fireingturret.GetComponent<turret>().launcher == 1){
				fireingturret.GetComponent<turret>().StartCoroutine(fireingturret.GetComponent<turret>().fire() );
				
				
				yield return new WaitForSeconds (2.5f);
				eshell = (GameObject)(Instantiate(eprojectile, epspawn.transform.position, epspawn.transform.rotation));
				eshell.GetComponent<Shell>().target = curpla;
				fireingturret.GetComponent<turret>().enabled = false;
				yield return new WaitForSeconds (1);
			}
			
			
			if (fireingturret.GetComponent<turret>().launcher == 2){
				yield return new WaitForSeconds (1);
				
				
				fireingturret.GetComponent<turret>().sound();
				yield return new WaitForSeconds (4.5f);
				fireingturret.GetComponent<turret>().StartCoroutine(fireingturret.GetComponent<turret>().fire() );
				yield return new WaitForSeconds (5);
				eshell = (GameObject)(Instantiate(eprojectile, epspawn.transform.position, epspawn.transform.rotation));
				eshell.GetComponent<Shell>().target = curpla;
				Instantiate (plane, epspawn.transform.position, epspawn.transform.rotation);
				yield return new WaitForSeconds (1);
			}
			
			
			state = "go3";
			yield return new WaitForSeconds (4);
			pfire.GetComponent<firecontroll>().activeon = true;
		}
		
		// This wait runs whenever the game is not won, even when the animated block above was
		// skipped.
		if (state != "victory")
		{
			yield return new WaitForSeconds (2);}
		if (state != "victory")
		{
			// Update hides the enemy ships on the next frame.
			vtest = 4;
		}
		
		if (animations == 0 && multiplayer == 1) {
			
			turretarray = GameObject.FindGameObjectsWithTag ("eturret");
			
			fireingturret =  turretarray[Random.Range (0, turretarray.Length)];
			
			state = "fireing2";
			
			movetoturret = fireingturret.transform.position;
			movetoturret.y = movetoturret.y + 2;
			movetoturret.x = movetoturret.x + 2;
			
			yield return new WaitForSeconds (0.2f);
			state = "fireing";
			
			
			fireingturret.GetComponent<turret>().enabled = true;
			fireingturret.GetComponent<turret>().StartCoroutine(fireingturret.GetComponent<turret>().fire() );
		

			eshell = (GameObject)(Instantiate(eprojectile, epspawn.transform.position, epspawn.transform.rotation));
			eshell.GetComponent<Shell>().target = curpla;
			// Unlike turretfire's instant block, the turret is disabled as soon as its fire
			// coroutine starts.
			fireingturret.GetComponent<turret>().enabled = false;
			yield return new WaitForSeconds (1);
			
			state = "go3";
			yield return new WaitForSeconds (4);
			pfire.GetComponent<firecontroll>().activeon = true;
		}
		
		if (state != "victory")
		{
			yield return new WaitForSeconds (2);}
		if (state != "victory") 
		{
			vtest = 4;
		}
	}

	/// <summary>
	/// In single player this picks the computer's target: a random square tagged "pblock" when no
	/// hit is pending, otherwise the next step of a search around the first hit in the order +x,
	/// +z, -x, -z. Each step moves the Player-tagged object onto the square before a shell is
	/// spawned at it.
	/// </summary>
	public virtual IEnumerator  efire (){
		animations = PlayerPrefs.GetInt("anim");
		// Collected once per call, so shots fired during this call are not in the list.
		GameObject[] emptysquares = GameObject.FindGameObjectsWithTag ("empty");
		
		print ("efire");
		if (multiplayer == 0) {
			state = "enemyfire";
			damping = 4.0f;
			
			
			// A random shot; the "pblock" list must not be empty.
			if (pshiphit == false) {
			
			psquarearray = GameObject.FindGameObjectsWithTag ("pblock");
			
			etarget =  psquarearray[Random.Range (0, psquarearray.Length)];
			
			
			
			move.transform.position = etarget.transform.position;
			yield return new WaitForSeconds (0.1f);
			
			eshell = (GameObject)(Instantiate(eprojectile, epspawn.transform.position, epspawn.transform.rotation));
			eshell.GetComponent<Shell>().target = etarget.transform.position;
			// The first hit's square becomes the start of any later search.
			newtarget =  etarget.transform.position;
			}
			
			// Example: first hit at x -19, z 103. Calls fire at x -18, -17, -16, -15, -14; at -13,
			// which is above -14, the flag is set without a shot here, and the +z block below runs
			// in the same call, so the turn still fires.
			if (pshiphit == true && shiphitmissx == false && shiphit1 == false) {
				newtarget.x = newtarget.x + 1;
				
				if (newtarget.x > edgem14 ){
					print (">-14");
					shiphitmissx = true;

				}	
					foreach (var empty in emptysquares) {
					// Exact float equality, so empty squares must sit on the same one-unit steps
					// as the first hit's square.
					if (empty.transform.position.x == newtarget.x){
						if (empty.transform.position.z == newtarget.z){
							shiphitmissx = true;
							print ("empty");
							

						}
					}
				}
				 if (shiphitmissx == false){
			move.transform.position = newtarget;
			yield return new WaitForSeconds (0.1f);

			eshell = (GameObject)(Instantiate(eprojectile, epspawn.transform.position, epspawn.transform.rotation));
			eshell.GetComponent<Shell>().target = newtarget;}
			}
			if (pshiphit == true && shiphitmissx == true && shiphitmissz == false && shiphit1 == false) {
				// x goes back to the first hit's column before each +z step.
				newtarget.x = etarget.transform.position.x;
				newtarget.z = newtarget.z + 1;
				
				if (newtarget.z > edge109 ){
					print (">109");
					shiphitmissz = true;

				}	
				
				foreach (var empty in emptysquares) {
					if (empty.transform.position.z == newtarget.z){
						if (empty.transform.position.x == newtarget.x){
							shiphitmissz = true;
							print ("empty");

						}
					}
				}
				
			// Checked again because the flags above may have changed in this call.
			if (pshiphit == true && shiphitmissx == true && shiphitmissz == false && shiphit1 == false) {
				move.transform.position = newtarget;
				yield return new WaitForSeconds (0.1f);
				
				eshell = (GameObject)(Instantiate(eprojectile, epspawn.transform.position, epspawn.transform.rotation));
				eshell.GetComponent<Shell>().target = newtarget;}
			}
			
			if (pshiphit == true && shiphitmissz == true && shiphit1 == false) {
				// z goes back to the first hit's row, and x continues from the first hit's column
				// one unit left per call: -20, -21 and so on down to -24, since -25 is below
				// -24.5.
				newtarget.z = etarget.transform.position.z;
				newtarget.x = newtarget.x -1;
				
				if (newtarget.x < edgem245 ){
					print ("<-24.5");
					shiphit1 = true;

				}
				
				foreach (var empty in emptysquares) {
					if (empty.transform.position.x == newtarget.x){
						if (empty.transform.position.z == newtarget.z){
							shiphit1 = true;
							print ("empty");

						}
					}
				}
				if (shiphit1 == false){
			move.transform.position = newtarget; 
				yield return new WaitForSeconds (0.1f);
				
			eshell = (GameObject)(Instantiate(eprojectile, epspawn.transform.position, epspawn.transform.rotation));
			eshell.GetComponent<Shell>().target = newtarget;
				}
			}
			
			if (pshiphit == true && shiphitmissz == true && shiphit1 == true) {
				// The -z search also restarts each call from the first hit's column; z first drops
				// to 102 from row 103, then 101, 100, 99, and reaching 98 drops the search.
				newtarget.x = etarget.transform.position.x;
				newtarget.z = newtarget.z - 1 ;
				
	
		
				foreach (var empty in emptysquares) {
					if (empty.transform.position.x == newtarget.x){
						if (empty.transform.position.z == newtarget.z){
							pshiphit = false;
							shiphitmissx = false;
							shiphitmissz = false;
							shiphit1 = false;
							
							
							
							
							
							// Picks from psquarearray as filled by the last random shot; the list
							// is not gathered again here.
							etarget =  psquarearray[Random.Range (0, psquarearray.Length)];
							
							
							
							move.transform.position = etarget.transform.position;
							yield return new WaitForSeconds (0.1f);
							
							eshell = (GameObject)(Instantiate(eprojectile, epspawn.transform.position, epspawn.transform.rotation));
							eshell.GetComponent<Shell>().target = etarget.transform.position;
							newtarget =  etarget.transform.position;
							print ("empty");
							// Ends the scan at the first matching square, so the reset happens
							// once per call.
							break;
							

						}
					}
				}
				
				
				
				// edge98 is 98, or 100 on the small grid. Above it the -z step is still on the
				// board. At or below it the search is dropped. A search that the "empty" loop
				// above already dropped has fired its shot.
				if (pshiphit == true && newtarget.z > edge98 ){
			move.transform.position = newtarget;
					yield return new WaitForSeconds (0.1f);
			
			eshell = (GameObject)(Instantiate(eprojectile, epspawn.transform.position, epspawn.transform.rotation));
			eshell.GetComponent<Shell>().target = newtarget;}
				if (newtarget.z <= edge98){
					pshiphit = false;
					shiphitmissx = false;
					shiphitmissz = false;
					shiphit1 = false;
					
					
					
					
					
					etarget =  psquarearray[Random.Range (0, psquarearray.Length)];
					
					
					
					move.transform.position = etarget.transform.position;
					yield return new WaitForSeconds (0.1f);
					
					eshell = (GameObject)(Instantiate(eprojectile, epspawn.transform.position, epspawn.transform.rotation));
					eshell.GetComponent<Shell>().target = etarget.transform.position;
					newtarget =  etarget.transform.position;
					
				
					
				
				
				
				
				}
			}
			
			
		
			}
		// After the shot the player's fire control is switched on, and activeon2 follows after 2
		// seconds unless the game was won.
		if (multiplayer == 0) {
			
			pfire.GetComponent<firecontroll>().activeon = true;
		}
		if (state != "victory")
		{
			yield return new WaitForSeconds (2);
		}
		if (state != "victory")
		{
			if (multiplayer == 0) {
			
			pfire.GetComponent<firecontroll>().activeon2 = true;
		}
		}
	}
	/// <summary>
	/// Starts the hit routine on etarget's button; during a search etarget is still the first-hit
	/// square, not newtarget.
	/// </summary>
	public virtual void  ehitwater (){
		etarget.GetComponent<button>().StartCoroutine( etarget.GetComponent<button>().hit() );
	}
	/// <summary>
	/// Clears the search flags so the next efire shoots at a random square, and shows the sunk
	/// label for 2 seconds.
	/// </summary>
	public virtual IEnumerator  deadship (){
		showshiphit = 1;
		playershipcount -= 1;
		pshiphit = false;
		shiphitmissx = false;
		shiphitmissz = false;
		shiphit1 = false;
		if (playershipcount == 0){print ("loose");
		 victory2 ();
		} 
		yield return new WaitForSeconds (2);
		showshiphit = 0;
	}
	public virtual IEnumerator  edeadship (){
		eshipcount -= 1;
		showshiphit = 1;
		if (eshipcount == 0){print ("Victory");
		victory ();}
		yield return new WaitForSeconds (2);
		showshiphit = 0;
	}
	
	/// <summary>
	/// A hit reported during a search leaves the direction flags as they are, so efire continues
	/// the current direction.
	/// </summary>
	public virtual void  hitpship (){
		pshiphit = true;
	}
	
	public virtual void  OnGUI (){
		
		GUI.skin = mySkin;
		
		// From speed 1, five presses of ">" reach about 2 and four of "<" about 0.2; Update then
		// replaces the scale with speed2 unless paused.
		if (state == "fireing5"){
			GUI.Box (new Rect (Screen.width/2 -100, Screen.height - 50, 250, 50), "play speed");
			if ( GUI.Button (new Rect (Screen.width/2 +100, Screen.height - 50, 50, 50), ">") ){
				if (speed < 2) {
				speed += .2f;
				Time.timeScale = speed;
				}
			}
			if ( GUI.Button (new Rect (Screen.width/2 -100, Screen.height - 50, 50, 50), "<") ){
				if (speed > .2f) {
				speed -= .2f;
				Time.timeScale = speed;
				}
			}
		}

		

		
		if (showshiphit == 1) {
			GUI.Label (new Rect (Screen.width / 2 - 100, Screen.height / 2 - 50, 250, 50), "Ship sunk!");
		}
		if (state == "victory") {
			GUI.Box (new Rect (Screen.width / 2 - 100, Screen.height / 2 - 100, 250, 100), "Player 1 Wins!");
			if (GUI.Button (new Rect (Screen.width / 2 - 100, Screen.height / 2 - 50, 250, 50), "Menu")) {
				// Loads the first scene in the build list.
				Application.LoadLevel (0);
			} 

				
		}
		if (state == "victory2") {
			GUI.Box (new Rect (Screen.width / 2 - 100, Screen.height / 2 - 100, 250, 100), "Player 2 Wins!");
			if (GUI.Button (new Rect (Screen.width / 2 - 100, Screen.height / 2 - 50, 250, 50), "Menu")) {
				Application.LoadLevel (0);
			} 
			
			
		}
		
		
		// Continue sets scale 1, and Update then applies speed2 on the next frame.
		if (showchangegui == true){
			
			if ( GUI.Button (new Rect (Screen.width - 100, 0, 100, 50), "continue") ){
				showchangegui = false;
				Time.timeScale = 1;
				
			}
			
			GUI.Box (new Rect (Screen.width/2 -100 ,0,250, 50), "Pass to next player");}
	}
	
	/// <summary>
	/// Blocks the position lerps for 2 seconds of scaled time; rotation and the turret orbit keep
	/// running.
	/// </summary>
	public virtual IEnumerator  movedelay (){
		movedelayvar = 1;
		yield return new WaitForSeconds (2);
		movedelayvar = 0;
		
	}
	
	public virtual void  invisibleshipsp (){
		// Skips ship-tagged objects without a ship component; the other three methods expect every
		// tagged object to carry one.
		foreach (GameObject shipObject in GameObject.FindGameObjectsWithTag ("ship")) {
		if (shipObject.GetComponent <ship>())shipObject.GetComponent <ship>().invisible ();
		} 
	}
	public virtual void  invisibleshipse (){
		foreach (GameObject shipObject in GameObject.FindGameObjectsWithTag ("eship")) {
			shipObject.GetComponent <ship>().invisible ();
		} 
	}
	
	public virtual void  visibleshipsp (){
		foreach (GameObject shipObject in GameObject.FindGameObjectsWithTag ("ship")) {
			shipObject.GetComponent <ship>().visible ();
		} 
	}
	public virtual void  visibleshipse (){
		foreach (GameObject shipObject in GameObject.FindGameObjectsWithTag ("eship")) {
			shipObject.GetComponent <ship>().visible ();
		} 
	}
	public virtual void  changeturns (){
		
	}
	public virtual IEnumerator  changeturn (){
		// WaitForSeconds runs on scaled time, so the 0.3 seconds pass before the pause; Update
		// leaves scale 0 alone until continue is pressed.
		yield return new WaitForSeconds (0.3f);
		
		Time.timeScale = 0;
		showchangegui = true;
		
	}
	
	public virtual void  victory (){
		
		// OnGUI shows the "Player 1 Wins!" box while state holds this value.
		state = "victory";
		// vtest holds one request, so the own ships are shown at once and the enemy ships by vtest 3.
		visibleshipsp ();
		vtest = 3;
		

	}
	/// <summary>
	/// This is the loss screen, shown as "Player 2 Wins!". Like victory, it shows both fleets.
	/// </summary>
	public virtual void  victory2 (){
		


		visibleshipsp ();
		vtest = 3;
		state = "victory2";


	}

	public virtual void  Main (){}
}
