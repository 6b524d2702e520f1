using UnityEngine;

/// <summary>
/// Each frame, turns the destination to face the same way as the source.
/// </summary>
public class AlwaysAlignDirection : MonoBehaviour 
{
	public GameObject _srcObject;
	public GameObject _dstObject;
	// Use this for initialization
	void Start () 
	{
		if(null == _srcObject)
		{
			Debug.LogError("AlwaysAlignUsingPosition::Start(): invalid source object");
		}
		
		if(null == _dstObject)
		{
			Debug.LogError("AlwaysAlignUsingPosition::Start(): invalid destination object");
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		Align.AlignDirection(_dstObject, _srcObject);	
	}
}
