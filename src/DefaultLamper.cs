/*
 * Moves the lamper once per call in two phases. First it steers sideways, using the direction the
 * camera holder faces with the tunnel-axis part removed. Then it moves forward along
 * GM.TunnelDirection. Before each phase a raycast against "Wall" colliders can pin the lamper
 * WallAvoidanceDistance short of the hit and redirect the move. The travelled distance is written
 * back to GM.distance, and forwardSpeed creeps up toward MaxSpeed.
 */
using UnityEngine;

public class DefaultLamper : Baselamper {
	private Transform cameraHolderTransform;
	
	public DefaultLamper () {
	}
	
	/// <summary>
	/// Lazily caches the camera holder's transform on first read so later frames reuse it.
	/// </summary>
	private Transform CameraHolderTransform {
		get {
			if (cameraHolderTransform == null) {
				cameraHolderTransform = this.CameraHolder.transform;
			}
			
			return cameraHolderTransform;
		}
	}


	public override void MoveLamper () {
		
		Vector3 tunnelDirection = GM.TunnelDirection;
		
		float deltaTime = Time.deltaTime;
		
		// adjust vertical movements
		LamperSteering = Vector3.ProjectOnPlane(this.CameraHolderTransform.forward, tunnelDirection);
		// After the projection the steering has no component along the tunnel; scaling by
		// MaxVerticle and deltaTime turns it into this frame's sideways step.
		LamperSteering *= this.MaxVerticle * deltaTime;
		
		// prepare for collision detection
		RaycastHit hit;

        // Bit mask holding only the layer named "Wall", so other colliders are ignored by both
        // raycasts.
        int layermask = (1 << LayerMask.NameToLayer("Wall"));
		
		// The ray reaches one full step plus the avoidance margin, so a wall closer than that is
		// found before the lamper is moved.
		if (Physics.Raycast(this.LamperTransform.position, LamperSteering.normalized, out hit, LamperSteering.magnitude + this.WallAvoidanceDistance, layermask)) {
			// force the lamper to stay beside the wall
			
			Vector3 normalOfWall = Vector3.ProjectOnPlane(hit.normal, tunnelDirection);
			
			// Pulls the lamper back to WallAvoidanceDistance short of the hit point along the
			// steering direction.
			LamperTransform.position = hit.point - LamperSteering.normalized * this.WallAvoidanceDistance;
			
			// Removes the part of the steering that points into the wall (its normal flattened
			// onto the cross-section), leaving only the slide along it.
			LamperSteering = Vector3.ProjectOnPlane(LamperSteering, normalOfWall);
		}
		
		// update the position of the lamper
		LamperTransform.position += LamperSteering;
		
		
		// adjust forward movement
		MoveDistance = deltaTime * this.ForwardSpeed * GM.TunnelDirection;

		// must detect if we touch the wall
		if (Physics.Raycast(this.LamperTransform.position, tunnelDirection, out hit, MoveDistance.magnitude + this.WallAvoidanceDistance, layermask) && hit.transform.tag != "Exit") {
			Debug.DrawRay(LamperTransform.position, Vector3.ProjectOnPlane(tunnelDirection, hit.normal), Color.magenta);
			
			// Direction along the hit surface closest to the tunnel direction, used to slide
			// instead of stopping.
			Vector3 normalMove = Vector3.ProjectOnPlane(tunnelDirection, hit.normal).normalized;
			float cosineTheta = Vector3.Project(normalMove, tunnelDirection).magnitude;
			
			// Scales the slide so its part along the tunnel equals the original step: if that part
			// is 0.5 per unit and the step is 0.2, the slide length becomes 0.4.
			cosineTheta = MoveDistance.magnitude/cosineTheta;
			
			// A zero slide direction keeps the original MoveDistance.
			if (normalMove != Vector3.zero) {
				normalMove = normalMove * cosineTheta;
				MoveDistance = normalMove;
			}
			
			LamperTransform.position = hit.point - tunnelDirection.normalized * this.WallAvoidanceDistance;
		}
		
		// update the position of the lamper
		LamperTransform.position += MoveDistance;
		
		// The float total keeps fractions; GM.distance gets it truncated to an int.
		distanceTraveled += MoveDistance.magnitude;
		GM.distance = (int)distanceTraveled;
		// adjust speed according to the time elapsed
		if (forwardSpeed <= MaxSpeed) {
			// Adds 1/40 per second, so 40 seconds raise the speed by 1; because the check is <=,
			// one extra increment can push it just past MaxSpeed.
			forwardSpeed += deltaTime / 40;
		}
		
	}
	
}
