/*
 * Counts OnSignal calls down, and when the count reaches exactly zero it tints the material and
 * disables this component.
 */
using UnityEngine;

public class GlowChange : MonoBehaviour {
	public int signalsNeeded = 1;
	
	public void OnSignal () {
		signalsNeeded--;
		if(signalsNeeded == 0){
			renderer.material.SetColor("_TintColor", new Color(0.29f, 0.64f,0.15f,0.5f));
			enabled = false;
		}
	}
}
