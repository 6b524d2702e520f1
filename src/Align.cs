/*
 * Static helpers that set one GameObject's transform from another's. They can aim the destination
 * so its forward points away from the source, copy the forward direction, or copy the position.
 * AlignBothUsingPosition also gives the source the rotation it computes.
 */
using UnityEngine;

public class Align : ScriptableObject
{
	public static void AlignUsingPosition(GameObject _dstObject, GameObject _srcObject)
	{
		// Equal positions give a zero direction, which LookRotation cannot aim along, so the
		// source rotation is copied instead.
		if(_dstObject.transform.position == _srcObject.transform.position)
		{
			//can't do the math
			_dstObject.transform.rotation = _srcObject.transform.rotation;
		}
		else
		{
			_dstObject.transform.rotation = Quaternion.LookRotation(
				_dstObject.transform.position - _srcObject.transform.position);
		}
	}
	
	public static void AlignBothUsingPosition(GameObject _dstObject, GameObject _srcObject)
	{
		if(_dstObject.transform.position == _srcObject.transform.position)
		{
			_dstObject.transform.rotation = _srcObject.transform.rotation;
		}
		else
		{
			_dstObject.transform.rotation = Quaternion.LookRotation(
				_dstObject.transform.position - _srcObject.transform.position);
			_srcObject.transform.rotation = _dstObject.transform.rotation;
		}
	}
	
	public static void AlignDirection(GameObject _dstObject, GameObject _srcObject)
	{
		_dstObject.transform.forward = _srcObject.transform.forward;
	}

	public static void AlignPosition(GameObject _dstObject, GameObject _srcObject)
	{
		_dstObject.transform.position = _srcObject.transform.position;
	}
}
