/*
 * Builds an off-axis perspective projection for this camera from a square plane and applies it
 * every frame. The corners pa, pb and pc sit ±PlaneSize in world x and z around a center placed
 * along the forward direction. vr, vu and vn form the plane's frame, and d, l, r, b and t give the
 * near-plane extents that feed ProjectionMatrix. LateUpdate also sets fieldOfView from the plane's
 * size.
 */
using UnityEngine;

public class CameraFOVModifier : MonoBehaviour {

	public float ProjectionPlaneDistance;
	public float PlaneSize = 5f;

	private float n;
	private float f;
	private Camera camera;

	private Vector3 ProjectionPlaneCenter {
		get {
			// Measured from the world origin, not from the camera position pe.
			return transform.forward * ProjectionPlaneDistance;
		}
	}

	private Vector3 ProjectionPlaneBottomLeftMod {
		get {
			return new Vector3 (-PlaneSize, 0, -PlaneSize);
		}
	}

	private Vector3 ProjectionPlaneBottomRightMod {
		get {
			return new Vector3 (PlaneSize, 0, -PlaneSize);
		}
	}

	private Vector3 ProjectionPlaneTopLeftMod {
		get {
			return new Vector3 (-PlaneSize, 0, PlaneSize);
		}
	}

	private Vector3 pa {
		get{ return ProjectionPlaneCenter + ProjectionPlaneBottomLeftMod; }
	}

	private Vector3 pb {
		get{ return ProjectionPlaneCenter + ProjectionPlaneBottomRightMod; }
	}

	private Vector3 pc {
		get{ return ProjectionPlaneCenter + ProjectionPlaneTopLeftMod; }
	}

	private Vector3 pe {
		get{ return transform.position; }
	}

	private Vector3 vr {
		get{ return (pb - pa).normalized; }
	}
	
	private Vector3 vu {
		get{ return (pc - pa).normalized; }
	}
	
	private Vector3 vn {
		// With vr along +x and vu along +z, their cross product is -y, so vn points along +y.
		get{ return (-Vector3.Cross(vr, vu)).normalized; }
	}

	private Vector3 va {
		get{ return pa - pe; }
	}
	
	private Vector3 vb {
		get{ return pb - pe; }
	}
	
	private Vector3 vc {
		get{ return pc - pe; }
	}

	private float d {
		// Distance from the eye to the plane along vn; an eye lying on the plane gives 0, and the
		// extents below divide by it.
		get { return -Vector3.Dot (va, vn); }
	}
	
	private float l {
		// Scales the corner offsets down to the near plane: n 0.3, d 10 and a dot of -5 give l =
		// -0.15.
		get { return Vector3.Dot (vr, va) * n / d; }
	}
	
	private float r {
		get { return Vector3.Dot (vr, vb) * n / d; }
	}
	
	private float b {
		get { return Vector3.Dot (vu, va) * n / d; }
	}
	
	private float t {
		get { return Vector3.Dot (vu, vc) * n / d; }
	}

	private Matrix4x4 ProjectionMatrix {
		get {
			Matrix4x4 P = new Matrix4x4();
			P [0, 0] = (2.0f * n) / (r - l);
			P [0, 1] = 0.0f;
			P [0, 2] = (r + l) / (r - l);
			P [0, 3] = 0.0f;
			
			P [1, 0] = 0.0f;
			P [1, 1] = (2.0f * n) / (t - b);
			P [1, 2] = (t + b) / (t - b);
			P [1, 3] = 0.0f;
			
			P [2, 0] = 0.0f;
			P [2, 1] = 0.0f;
			P [2, 2] = (f + n) / (n - f);
			P [2, 3] = (2 * f * n) / (n - f);
			
			P [3, 0] = 0.0f;
			P [3, 1] = 0.0f;
			P [3, 2] = -1.0f;
			P [3, 3] = 0.0f;
			
			return P;
		}
	}

	private Matrix4x4 RotationMatrix {
		get {
			Matrix4x4 Mr = new Matrix4x4();
			
			Mr [0, 0] = vr.x;
			Mr [0, 1] = vr.y;
			Mr [0, 2] = vr.z;
			Mr [0, 3] = 0.0f;
			
			Mr [1, 0] = vu.x;
			Mr [1, 1] = vu.y;
			Mr [1, 2] = vu.z;
			Mr [1, 3] = 0.0f;
			
			Mr [2, 0] = vn.x;
			Mr [2, 1] = vn.y;
			Mr [2, 2] = vn.z;
			Mr [2, 3] = 0.0f;
			
			Mr [3, 0] = 0.0f;
			Mr [3, 1] = 0.0f;
			Mr [3, 2] = 0.0f;
			Mr [3, 3] = 1.0f;
			
			
			
			return Mr;
		}
	}

	private Matrix4x4 TranslationMatrix {
		get {
			Matrix4x4 Mt = new Matrix4x4();
			
			Mt [0, 0] = 1.0f;
			Mt [0, 1] = 0.0f;
			Mt [0, 2] = 0.0f;
			Mt [0, 3] = -pe.x;
			
			Mt [1, 0] = 0.0f;
			Mt [1, 1] = 1.0f;
			Mt [1, 2] = 0.0f;
			Mt [1, 3] = -pe.y;
			
			Mt [2, 0] = 0.0f;
			Mt [2, 1] = 0.0f;
			Mt [2, 2] = 1.0f;
			Mt [2, 3] = -pe.z;
			
			Mt [3, 0] = 0.0f;
			Mt [3, 1] = 0.0f;
			Mt [3, 2] = 0.0f;
			Mt [3, 3] = 1.0f;
			
			
			
			return Mt;

		}
	}

	void Start () 
	{
		camera = GetComponent<Camera> ();
		// n and f are read once, so later clip-plane changes are not picked up.
		n = camera.nearClipPlane;
		f = camera.farClipPlane;
	}

	void LateUpdate ()
	{

		camera.projectionMatrix = ProjectionMatrix;

		// Width plus height over the eye-to-corner distance: PlaneSize 5 gives 10 + 10, so with
		// |va| 20 the ratio is 1 and the view is 45 degrees. Portrait aspects divide those degrees
		// by the aspect.
		if(camera.aspect >= 1)
			camera.fieldOfView = Mathf.Rad2Deg * Mathf.Atan ((((pb-pa).magnitude + (pc-pa).magnitude) / va.magnitude));
		else{
			camera.fieldOfView = Mathf.Rad2Deg / camera.aspect *Mathf.Atan ((((pb-pa).magnitude + (pc-pa).magnitude) / va.magnitude));
		}
	}
														 
}
