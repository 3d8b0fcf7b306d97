/*
 * Spins the object about its local z axis at speed degrees per second, but only while some camera
 * can see it.
 */
using UnityEngine;

public class SimpleRotate : MonoBehaviour {

    public float speed = 4;

    public void OnBecameVisible ()
    {
        enabled = true;
    }

    public void OnBecameInvisible ()
    {
        enabled = false;
    }

    public void Update ()
    {
        transform.Rotate(0, 0, Time.deltaTime * speed);
    }

}
