/*
 * Scrolls the main texture diagonally by an offset of elapsed time times scrollSpeed on both axes.
 */
using UnityEngine;

public class texturescroll : MonoBehaviour {
	public float scrollSpeed = .5f;

	void Update () {
		float offset = Time.time * scrollSpeed;
		renderer.material.mainTextureOffset = new Vector2 (offset, offset);
	}
}
