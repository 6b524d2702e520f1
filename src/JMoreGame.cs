/*
 * Opens a store search page when a click lands on this object's GUITexture.
 */
using UnityEngine;

public class JMoreGame : MonoBehaviour {
	void Start () {
		
	}
	
	void Update () {
		if(gameObject.guiTexture.GetScreenRect().Contains(Input.mousePosition)){
			if(Input.GetMouseButtonDown(0)){
				Application.OpenURL ("market://search?q="+"JaltaTro");	
			}
		}
		
	}
}
