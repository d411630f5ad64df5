/*
 * Keeps a visual wheel aligned with its WheelCollider each frame. It is placed at the ground
 * contact or at the full suspension drop, spun by rpm and turned by the steer angle.
 */
using UnityEngine;

public class wheelalign : MonoBehaviour {

	private float rotationvalue;
	public WheelCollider corresponding;
	// Use this for initialization
	void Start () {
				
	}

	// Update is called once per frame
	void Update () {
	
		RaycastHit hit;
		Vector3 rayOrigin = corresponding.transform.TransformPoint(corresponding.center);
		// The ray reaches suspension travel plus radius, and a hit puts the wheel's center one
		// radius above the contact point.
		if(Physics.Raycast(rayOrigin,-corresponding.transform.up,out hit,corresponding.suspensionDistance+corresponding.radius)){
			transform.position =hit.point+ corresponding.transform.up*corresponding.radius;
		}else{
			transform.position = rayOrigin-(corresponding.transform.up*corresponding.suspensionDistance);
		}
		// Multiplying rpm by 6 turns revolutions per minute into degrees per second, so 100 rpm
		// over 0.02 s adds 12 degrees.
		rotationvalue+= corresponding.rpm*6*Time.deltaTime;

		transform.rotation = corresponding.transform.rotation*Quaternion.Euler(rotationvalue,corresponding.steerAngle,0);
	

	}
	void OnCollisionEnter(Collision col){

				if(col.gameObject){
			// Any object that collides with the wheel becomes its child and moves with it from
			// then on.
			col.transform.parent=transform;
				}
		
		}
}
