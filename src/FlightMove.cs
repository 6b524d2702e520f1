/*
 * Flies the object from keyboard axes. FixedUpdate pitches it, turns it and moves it forward at
 * currentSpeed. Update sets that speed from the Jump axis, or to maxSpeed once the altitude is
 * above 190.
 */
using UnityEngine;

public class FlightMove : MonoBehaviour
{
	
		public float force = 10f;
	
		float currentAlitude;
		float currentSpeed;
		bool isTakenOff;
		Vector3 changeDirection;
		float angleIncline;

		float maxSpeed = 100f;
		float maxAngleIncline = 50f;
	
	
		void Start ()
		{
				currentAlitude = transform.position.y;
		}
	
		public virtual float horizontal {
				get { return Input.GetAxis ("Horizontal") * force; }
		}
	
		public virtual float vertical {
				get { return Input.GetAxis ("Vertical") * force; }
		}
	
		public virtual float takeoff {
				get { return Input.GetAxis ("Jump") * force; }
		}
	
		void FixedUpdate ()
		{
				print ("Y rot" + transform.rotation.y);
				
				if (vertical > 0) {
						// rotation.x is a quaternion component, not an angle; ±0.5 is about ±60
						// degrees of pure pitch.
						if (transform.rotation.x > -.5) {
								transform.Rotate (-.2f, 0, 0);
						}
				} else if (vertical < 0) {
						if (transform.rotation.x < .5) {
								transform.Rotate (+.2f, 0, 0);
						}
			
				} else {
						// With no vertical input, only a plane that has taken off eases back
						// toward level, 0.2 degrees per step.
						if (isTakenOff) {
								if (transform.rotation.x < 0) {
										transform.Rotate (.2f, 0, 0);
								}
						}
				}
		
				// Inside FixedUpdate, Time.deltaTime returns the fixed step, so each step moves
				// the plane by speed times that step.
				transform.position = transform.position + transform.TransformDirection (Vector3.forward) * currentSpeed * Time.deltaTime;
		
				if (horizontal > 0) {
						// Past about 60 degrees of yaw (quaternion y beyond ±0.5), the turn adds
						// pitch instead of roll.
						if (transform.rotation.y < -.5f) {
								transform.Rotate (-.7f, 1.5f, 0);
						} else {
								transform.Rotate (0, 1.5f, .7f);
						}
				} else if (horizontal < 0) {
			
						if (transform.rotation.y > .5) {
								transform.Rotate (-.7f, -1.5f, 0);
						} else {
								transform.Rotate (0, -1.5f, -.7f);
						}
			
				}
							
		}
	
		void Update ()
		{
				currentAlitude = transform.position.y;
				if (currentAlitude > 190) {
						// Nothing here resets isTakenOff.
						isTakenOff = true;
						currentSpeed = maxSpeed;
				}
		
		
				// This runs after the altitude check, so Jump input overrides maxSpeed: a full
				// axis value of 1 times force 10 gives a speed of 10.
				if (takeoff > 0) {
						currentSpeed = takeoff;
				}
		

		}
	
		public void OnGUI ()
		{
				GUIStyle labelStyle = new GUIStyle ();
		
				labelStyle.fontSize = 20;
		
				GUI.Label (new Rect (40, 40, 100, 100), "takeoff" + takeoff.ToString (), labelStyle);
		
		}
}
