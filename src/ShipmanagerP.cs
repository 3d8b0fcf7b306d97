/*
 * A component whose Start and Update do nothing.
 */
using UnityEngine;
using System;

[System.Serializable]
public class ShipmanagerP : MonoBehaviour {
	
	public virtual void Start()  {
	}
	
	public virtual void Update()  {
	
	}
} // class ShipmanagerP
