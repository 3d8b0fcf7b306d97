/*
 * Each frame places this object at the Gamemanager's curpla, found through the MainCamera-tagged
 * object.
 */
using UnityEngine;
using System;

[System.Serializable]
public class Movered : MonoBehaviour {
	
	public GameObject gameman;
	
	public virtual void Start()  {
		gameman = GameObject.FindWithTag("MainCamera");
	}
	
	public virtual void Update()  {

				transform.position = gameman.GetComponent<Gamemanager>().curpla;
	}
}
