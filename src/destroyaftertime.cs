[System.Serializable]
public class destroyaftertime : UnityEngine.MonoBehaviour
{
	public destroyaftertime ()
	{
	}
	
	public virtual void Start ()
	{
		// Removes the whole GameObject, not only this script, two seconds after Start.
		UnityEngine.Object.Destroy (base.gameObject, 2f);
	}
	
	public virtual void Update ()
	{
	}
	
	public virtual void Main ()
	{
	}
}
