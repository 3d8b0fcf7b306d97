/*
 * Drives one ship weapon whose launcher value selects its behaviour: 0 is a gun that turns toward
 * the Gamemanager's curpla, 1 fires a missile, 2 launches a plane. For a plane with the anim
 * preference at 1, fire sets planelaunch. The plane is then pushed along local -z and steered
 * toward launchvector for seven seconds. After that, reset spawns a fresh plane at the barrel and
 * destroys this one. While idle, a plane is pinned to its start pose every physics step.
 */
using UnityEngine;
using System.Collections;

public class turret : MonoBehaviour {
	public GameObject gameman;
	public float damping = .5f;
	public Vector3 curpla;

	public GameObject shot;
	public GameObject camerafollow;
	
	public Transform barrel;

	public int launcher;
	public GameObject missile;


//plane launch
	public Vector3 startposition;
	public Quaternion startrotation;
	public int planelaunch;

	public GameObject launchvector;
	public GameObject plane;
	public Transform back;
	public GameObject smoke;
	public GameObject smoke2;
	public int animations = 1;
	// Use this for initialization
	void Start ()
	{
	startposition=transform.position;
	startrotation=transform.rotation;
		gameman=GameObject.FindWithTag("MainCamera");
		// Start forces damping back to .5, overriding any inspector value.
		damping=.5f;
		
	}
	
	// Update is called once per frame
	void Update ()
	{

		// The target is copied from the Gamemanager every frame, so the gun follows it as it
		// changes.
		curpla=gameman.GetComponent<Gamemanager>().curpla;



		if(launcher==0){
		Quaternion rotation=Quaternion.LookRotation(curpla - transform.position);
		// Slerp with deltaTime*damping moves a fraction of the remaining angle each frame, for
		// example 0.02*0.5 = 1% at 50 fps, so the turn slows as it closes in.
		transform.rotation=Quaternion.Slerp(transform.rotation,rotation,Time.deltaTime*damping);
		}

	//planelauncher
		if(launcher==3){
		
		
		
		}
	}


	public IEnumerator fire(){

		if(launcher==0)
			Instantiate(shot,barrel.transform.position,barrel.transform.rotation);


	if(launcher==1)
		Instantiate(missile,barrel.transform.position,barrel.transform.rotation);

	//plane

		if(launcher==2){
			// The preference is read on each shot, and GetInt gives 0 when it is absent, so
			// without it a plane turret does nothing.
			animations = PlayerPrefs.GetInt("anim");
		if(animations==1){
			planelaunch=1;

			smoke2=(GameObject)Instantiate(smoke,back.transform.position,back.transform.rotation);
			smoke2.transform.parent=gameObject.transform;
			yield return new WaitForSeconds(7);


			planelaunch=0;
			reset();
			transform.position=startposition;
			transform.rotation=startrotation;


		}
		}

		
	}
		
	void FixedUpdate ()
	{
		
		// Holds an idle plane at the pose recorded in Start so physics cannot move it before
		// launch.
		if(planelaunch==0&&launcher==2&&animations==1){
		transform.position=startposition;
		transform.rotation=startrotation;
		}
	 //plane

		if(planelaunch==1){

		rigidbody.AddRelativeForce(0,0,-1);
	
			Quaternion rotation=Quaternion.LookRotation(launchvector.transform.position - transform.position);
			transform.rotation=Quaternion.Slerp(transform.rotation,rotation,Time.deltaTime*.2f);
	}

	}
		public void reset(){
		// The copy is given the barrel, launchvector, launcher 2 and a 0.6 z scale, so it behaves
		// as the next plane on this carrier.
		GameObject newplane=(GameObject)Instantiate(plane,barrel.transform.position,barrel.transform.rotation);
		newplane.transform.parent=transform.parent;
		newplane.GetComponent<turret>().barrel=barrel;
		newplane.GetComponent<turret>().launchvector=launchvector;
		newplane.GetComponent<turret>().launcher=2;
		Vector3 scale=newplane.transform.localScale;
		scale.z=.6f;
		newplane.transform.localScale=scale;
		Destroy(smoke2);

		Destroy(gameObject);

		}
	
	public void sound(){
		audio.Play();
	}
}
