/*
 * Schedules this component's GameObject for destruction two seconds after Start runs.
 */
using UnityEngine;

[System.Serializable]
public class destroyaftertime : MonoBehaviour
{
	public virtual void Start ()
	{
		Destroy (gameObject, 2f);
	}
	
	public virtual void Update ()
	{
	}
	
	public virtual void Main ()
	{
	}
}
