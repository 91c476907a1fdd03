/*
 * While the game is alive and not caught in a web, moves the camera holder and the lamper forward
 * together along the tunnel. It then pulls the lamper toward where the camera holder's view ray
 * meets a "Wall" collider. If no wall is hit, it pulls the lamper toward a point along that view
 * instead.
 */
using UnityEngine;

public class LookLamper : Baselamper {
	public override void MoveLamper () {
		
		if (GameManager.instance.isAlive) {
			if (GameManager.instance.caughtInWeb) {
				// Do nothing
				} 
		else {	
				LamperSteering = Vector3.zero;
				
				MoveDistance = GameManager.instance.TunnelDirection * Time.deltaTime * ForwardSpeed;
				
				CameraHolder.transform.position += MoveDistance;
				
				base.transform.position += MoveDistance;
				
				distanceTraveled += MoveDistance.magnitude;
				GameManager.instance.distance = (int)distanceTraveled;
				
				Ray ray;
				RaycastHit hit;
				// Ray length that covers 2 units along the lamper's forward: at 60° between the
				// two forwards cos is 0.5, so maximum is 4; past 90° it turns negative, hence the
				// Mathf.Abs below.
				float maximum = 2f/Mathf.Cos(Vector3.Angle(base.transform.forward, CameraHolder.transform.forward) * Mathf.Deg2Rad);
				ray = new Ray(CameraHolder.transform.position, CameraHolder.transform.forward);

                int layermask = (1 << LayerMask.NameToLayer("Wall"));

				  if (Physics.Raycast(ray, out hit, Mathf.Abs(maximum), layermask)) {
					// d is the hit distance measured along the lamper's forward, so 2 - d is how
					// far short of the 2-unit reach the wall lies.
					float d = hit.distance * Mathf.Cos(Vector3.Angle(base.transform.forward, CameraHolder.transform.forward) * Mathf.Deg2Rad);
					
					LamperSteering = Vector3.MoveTowards(base.transform.position, (hit.point + (Vector3.forward * (2f - d))), Time.deltaTime*6);
		
					// Moves at most 6 units per second toward the target, smoothing the pull
					// instead of snapping.
					base.transform.position = Vector3.MoveTowards(base.transform.position, (hit.point + (Vector3.forward * (2f - d))), Time.deltaTime*6);	
		
				}else{
					base.transform.position = Vector3.MoveTowards(base.transform.position, CameraHolder.transform.position + CameraHolder.transform.forward * maximum, Time.deltaTime*6);
				}
				
				// Speed grows by 1/40 per second until it passes MaxSpeed.
				if (ForwardSpeed <= MaxSpeed) {
					ForwardSpeed  += Time.deltaTime / 40;
				}
			}
		}
	}
}
