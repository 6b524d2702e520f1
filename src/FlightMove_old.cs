/*
 * Rolls a wheeled plane along a runway until enough throttle has been held, then steers it in the
 * air with rotations and relative forces. On the ground, holding Vertical drives the three wheel
 * colliders and counts runWayTimer down. Once the timer drops below zero, Update treats the plane
 * as airborne. Holding Vertical then turns off gravity, raises the nose and pushes the plane
 * forward.
 */
using UnityEngine;

public class FlightMove_old : MonoBehaviour
{

		public WheelCollider wheelFL;
		public WheelCollider wheelRL;
		public WheelCollider wheelRR;
		public Vector3 initialVelo = new Vector3 (0, 0, 0);

		public bool isFlightTakeOff;

		float maxTorque = 1500;
	
		Vector3 currentPos;
		Vector3 currentEulerAngles;
		bool enableLerp;
		float currentAltitude;
		float prevAlti;
		bool enableOnce;
		float currentSpeed;
		bool onceResetVel, reachedNormal;
		/// <summary>
		/// Drops by 0.1 for each frame Vertical is held on the ground, so it goes below 0 after
		/// about 301 such frames. Nothing raises it again, so take-off is permanent.
		/// </summary>
		float runWayTimer = 30;
	
		void Start ()
		{
				currentEulerAngles = rigidbody.transform.localEulerAngles;
				reachedNormal = false;
		}
	
		void Update ()
		{
				if (runWayTimer < 0) {
						isFlightTakeOff = true;
				} else {
						isFlightTakeOff = false;
				}
	
				currentAltitude = transform.position.y;
		
				if (isFlightTakeOff) {
						if (Input.GetButton ("Horizontal")) {
				
								float hi = Input.GetAxis ("Horizontal");
								currentEulerAngles = rigidbody.transform.localEulerAngles;
								if (hi > 0) {
										transform.Rotate (0, 0.9f, 0);
								} else {	
										transform.Rotate (0, -0.9f, 0);
								}
								// localEulerAngles.y runs from 0 to 360; above 180 the force
								// direction is reversed.
								if (currentEulerAngles.y > 180) {
										rigidbody.AddRelativeForce (-Vector3.forward * currentSpeed / 10);
								} else {
										rigidbody.AddRelativeForce (Vector3.forward * currentSpeed / 10);
								}
						}
			
						if (!Input.GetButton ("Vertical")) {
								print (enableLerp);
						}
						if (Input.GetButton ("Vertical")) {
			
								rigidbody.useGravity = false;
								onceResetVel = true;
			
			
				
								currentPos = transform.position;
								currentEulerAngles = rigidbody.transform.localEulerAngles;
								// The nose keeps rising only while x is above 310 or below 60
								// degrees, which stops it near 50 degrees up. Outside that range
								// the angles are written back unchanged.
								if (transform.localEulerAngles.x > 310 || transform.localEulerAngles.x < 60) {
										currentEulerAngles.x = rigidbody.transform.localEulerAngles.x - 0.2f;
										rigidbody.transform.localEulerAngles = currentEulerAngles;
								} else {
										rigidbody.transform.localEulerAngles = new Vector3 (currentEulerAngles.x, currentEulerAngles.y, currentEulerAngles.z);
										currentEulerAngles = rigidbody.transform.localEulerAngles;
								}
				
								enableLerp = true;
			
								rigidbody.AddRelativeForce (Vector3.forward * 10);
				
								currentPos = transform.position;
								prevAlti = currentAltitude;
								enableOnce = true;
						}
				} else {
						if (Input.GetButton ("Vertical")) {
								runWayTimer -= 0.1f;
								// Torque is 1500 times the axis value, so a half press gives 750.
								wheelFL.motorTorque = maxTorque * Input.GetAxis ("Vertical");
								wheelRR.motorTorque = maxTorque * Input.GetAxis ("Vertical");
								wheelRL.motorTorque = maxTorque * Input.GetAxis ("Vertical");
						}
				}
		}
	
		public void OnGUI ()
		{
				GUIStyle labelStyle = new GUIStyle ();
				labelStyle.fontSize = 20;
				GUI.Label (new Rect (10, 10, 100, 100), currentAltitude.ToString (), labelStyle);
				GUI.Label (new Rect (40, 40, 100, 100), "CurrentSpeed" + currentSpeed.ToString (), labelStyle);
		}
}
