/*
 * Runs one ship's life. It finds its sidebar icon group by a tag chosen from a type flag and
 * re-enables its section colliders during the go2 and go3 states. Once every section object is
 * gone, it calls dead a single time. dead spawns an explosion, starts sink and tells the
 * Gamemanager which side lost a ship. sink reveals the icons, tilts and lowers the hull, and
 * removes the ship after 125 seconds.
 */
using UnityEngine;
using System.Collections;

public class ship : MonoBehaviour {
	
//pieces	
	public GameObject shipc1;
	public GameObject shipc2;
	public GameObject shipc3;
	public GameObject shipc4;
	public GameObject shipc5;

	public GameObject explosion;

//gameman

public GameObject gameman;

public bool playership = true;
public bool deaded;

public int sinking;
public GameObject turret1;
public GameObject turret2;

public int vtest;
public GameObject destroy;
public GameObject side;

public bool patrol;
public bool destroyer;
public bool sub;
public bool battleship;
public bool carrier;
public bool patrole;
public bool destroyere;
public bool sube;
public bool battleshipe;
public bool carriere;

	// Use this for initialization
	void Start () {
		// The flags are checked in order and the last true one wins; if none is set, side keeps
		// whatever the inspector gave it.
		if (patrol){
			side=GameObject.FindWithTag("patrol");
		}
		if (destroyer){
			side=GameObject.FindWithTag("destroyer");
		}
		if (sub){
			side=GameObject.FindWithTag("sub");
		}
		if (battleship){
			side=GameObject.FindWithTag("battleship");
		}
		if (carrier){
			side=GameObject.FindWithTag("carrier");
		}
		if (patrole){
			side=GameObject.FindWithTag("patrole");
		}
		if (destroyere){
			side=GameObject.FindWithTag("destroyere");
		}
		if (sube){
			side=GameObject.FindWithTag("sube");
		}
		if (battleshipe){
			side=GameObject.FindWithTag("battleshipe");
		}
		if (carriere){
			side=GameObject.FindWithTag("carriere");
		}
		gameman=GameObject.FindWithTag("MainCamera");


	}
	

	void Update () {


	if(gameman.GetComponent<Gamemanager>().state=="go2"||gameman.GetComponent<Gamemanager>().state=="go3")

{
		// A destroyed section tests false under Unity's object bool, so sections already shot away
		// are skipped.
		if (shipc1)
		{
			if(shipc1.collider.enabled==false){
		shipc1.collider.enabled=true;
}
	}

		if (shipc2)
		{
			if(shipc2.collider.enabled==false){
				shipc2.collider.enabled=true;
			}
		}
		if (shipc3)
		{
			if(shipc3.collider.enabled==false){
				shipc3.collider.enabled=true;
			}
		}

		if (shipc4)
		{
			if(shipc4.collider.enabled==false){
				shipc4.collider.enabled=true;
			}
		}
		if (shipc5)
		{
			if(shipc5.collider.enabled==false){
				shipc5.collider.enabled=true;
			}
		}
}
	// While sinking, the hull rolls -0.3 degrees per second and drops 0.001 units per frame; the z
	// term 0*deltaTime is zero, so the drop is not scaled by time.
	if (sinking==1){
			transform.Rotate(0,0,-.3f*Time.deltaTime);
			transform.Translate(0,-.001f,0*Time.deltaTime);
	}
		// deaded stops dead from running every frame after the last section is gone.
		if(!shipc1&&!shipc2&&!shipc3&&!shipc4&&!shipc5&&!deaded){
		dead();
	}

	}


	

	public void dead(){



	deaded=true;

		Instantiate(explosion,transform.position,transform.rotation);

		StartCoroutine (sink());

		if (playership){
			gameman.GetComponent<Gamemanager>().StartCoroutine(gameman.GetComponent<Gamemanager>().deadship());

		}			
		else{
			gameman.GetComponent<Gamemanager>().StartCoroutine(gameman.GetComponent<Gamemanager>().edeadship());
		}
	}


	public IEnumerator sink(){


		if (destroy){
		Destroy(destroy.gameObject);
		}




		// Reveals this ship type's sidebar icons through the sideship found in Start.
		side.GetComponent<sideship>().visible();

		
		sinking=1;
		if (turret1)
		turret1.gameObject.tag=null;
		if (turret2)
		turret2.gameObject.tag=null;

		// The wreck keeps sinking for 125 seconds before the ship object and its children are
		// destroyed.
		yield return new WaitForSeconds(125);
		Destroy(gameObject);
	
	
	}

	// The sections and turrets follow the hull's renderer through ifinvisible.
	public void visible(){
		renderer.enabled=true;
	}

	public void invisible(){
		renderer.enabled=false;
	}
}
