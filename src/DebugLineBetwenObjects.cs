using UnityEngine;

public class DebugLineBetwenObjects : MonoBehaviour 
{
	public GameObject _objectA;
	public GameObject _objectB;
	// Use this for initialization
	void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update () 
	{
	   	// The line lasts one frame, so it is drawn again every Update.
	   	Debug.DrawLine(_objectA.transform.position, _objectB.transform.position);
	}
}
