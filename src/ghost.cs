/*
 * Colours a placement preview green or red and tells the Gamemanager whether the spot is free. The
 * check comes from trigger contact with ships, enemy ships or the map edge.
 */
using UnityEngine;

public class ghost : MonoBehaviour {

	public GameObject boat;
	public GameObject gameman;
	// Use this for initialization
	void Start ()
	{
	boat.transform.renderer.material.color=Color.green;
		gameman=GameObject.FindWithTag("MainCamera");

	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

		void OnTriggerStay(Collider other)
		{
		if(other.gameObject.tag=="ship"||other.gameObject.tag=="eship"){
			gameman.GetComponent<Gamemanager>().canplace=false;
			boat.transform.renderer.material.color=Color.red;

		}
		if(other.gameObject.tag=="edge"){
			gameman.GetComponent<Gamemanager>().canplace=false;
			boat.transform.renderer.material.color=Color.red;
				}
		}

		/// <summary>
		/// Any collider leaving resets the preview to placeable, even if a blocking one is still
		/// inside. OnTriggerStay blocks it again on the next physics step.
		/// </summary>
		void OnTriggerExit(Collider other)
		{
		boat.transform.renderer.material.color=Color.green;
			gameman.GetComponent<Gamemanager>().canplace=true;
		}
}
