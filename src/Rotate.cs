/*
 * Spins the object about its local Z axis at Speed degrees per second.
 */
using UnityEngine;

public class Rotate : MonoBehaviour 
{
    public float Speed = 1f;
	
	#region Unity Event
	
	void Start () 
	{
	}
	
	void Update () 
	{
        transform.Rotate(new Vector3(0f, 0f, 1f) * Time.deltaTime * Speed);
    }
	
	#endregion
}
