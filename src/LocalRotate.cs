using UnityEngine;

public class LocalRotate : MonoBehaviour 
{
	public Vector3 _axisOfRotation;
	public float _degreesPerSecond;
	
	// Use this for initialization
	void Start () 
	{
		
	}
	
	// Update is called once per frame	
	void Update () 
	{
		// Rotate defaults to local space; scaling by deltaTime keeps the speed independent of
		// frame rate.
		this.gameObject.transform.Rotate(_axisOfRotation, _degreesPerSecond * Time.deltaTime);
	}
}
