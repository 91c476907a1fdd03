using UnityEngine;

/// <summary>
/// Chases "LamperTarget" on the toggled axes and keeps the chase within radiusLimit of the tunnel
/// axis (x=0, y=0). It also pushes forward along z and tilts toward the motion.
/// </summary>
public class FollowPosition : MonoBehaviour 
{
	//determines speed accelertion up and down
	public float moveYZSpeed = 1.0f;
	//determines speed accelertion left and right, 
	public float moveXSpeed = 5.0f; 					

	public float radiusLimit = 1.5f;            		//radius limit as a circle
	
	public bool x, y, z; 								// toggle flags for which axis to follow


	private Transform followObject;	
	private Vector3 idealEuler = Vector3.zero; 		// object rotation degree current
	private Vector3 correctRotation = Vector3.zero;	//the object rotate degree vector
	private Vector3 directionVector = Vector3.zero;	//direction vector
	private Vector3 newPosition = Vector3.zero; 		//new graph  vector
	private Vector3 oldPosition = Vector3.zero;		//old graph vector
	
	//3D Vector3(0, 0, transform.Position.z) center point of circle.
	private Vector3 centerPoint = Vector3.zero; 	//center point of circle vector
	
	
	//following variables serve for basic movement
	
	
	private FollowCamera MainCamera;
	private float angleX = 0;
	private float angleZ = 0 ;
	
	
	
	private float vectorMag = 0;							//vector magnitude
	private float minD = 0;  			// the minimum distance				
	private float dirVecMag = 0;                   //directionVector.magintutde the next move dirction vector


	void Start(){	

		// Needs objects tagged "MainCamera" and "LamperTarget". If either is missing, the lookup
		// yields null and Start throws.
		MainCamera = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<FollowCamera>();
		// try and find player and get transform
		followObject = (GameObject.FindGameObjectWithTag("LamperTarget")).transform;
		
		
	}
	
	 void Update () 
	{	
	if (GameManager.instance.isAlive == true){
		// Runs only while GameManager reports the player alive. Otherwise nothing moves, speeds up
		// or rotates.
		oldPosition = this.gameObject.transform.position;
		
		// new X value based on toggle
		newPosition.x = x ? followObject.position.x : transform.position.x;
		newPosition.y = y ? followObject.position.y : transform.position.y;
		newPosition.z = z ? followObject.position.z : transform.position.z;
		
		
		//get the new vector 
		directionVector = new Vector3(newPosition.x-oldPosition.x,newPosition.y-oldPosition.y,-(newPosition.z-oldPosition.z));
		dirVecMag = directionVector.magnitude;
		
		//initialize the cirlce center point, 0, 0, z; only use z
		centerPoint = new Vector3(0, 0,  this.transform.position.z);
		
		//move direction = newposition - centerPoint
		Vector3 vect = newPosition - centerPoint;
		
		// the move vector
		vectorMag = vect.magnitude;
		
		
		// clamp the distance
		float d = moveYZSpeed * Time.deltaTime;
		// Per-frame step limit. At moveYZSpeed 1 and 60 fps this is about 0.017 units.
		minD = d;
		
		
		// An out-of-range target is pulled onto the rim at its own z, then moved at most d back
		// toward the real target. With radiusLimit 1.5 and the target at 3, it lands at 1.5 plus
		// d.
		if (vect.magnitude > radiusLimit){
			Vector3 circleCurve = centerPoint + vect.normalized*radiusLimit;
			circleCurve.z = newPosition.z;
			newPosition = Vector3.MoveTowards(circleCurve, newPosition, d);
			
		}
		
		//set the new position to the object. moveTowards
		transform.position = Vector3.MoveTowards(transform.position, newPosition, d);
		
		

		// Forward push is skipped while caught in a web, but the speed below still grows.
		if(!GameManager.instance.caughtInWeb){
		//move the character forward at fixed speed on z axis
		Vector3 characterPosition = transform.position;
		characterPosition.z += moveXSpeed*Time.deltaTime;
		transform.position  = characterPosition;
		}
		
		// Grows by 1/40 per second until it passes 20.
		if(moveXSpeed <= 20){
			moveXSpeed += Time.deltaTime/40;
		}
		
		CalculateRotation();

		}
		
		
	}
	
	/*Rotate the character toward the moving direction .
	 * The ideal is moving up, pitch up. Moving down pitch down.
	 * But the max value control must be set according to the scene
	 */
	private void CalculateRotation(){
		
		//move up and down pitching 
		if (directionVector.z >= 0.1f) {
			// vectorMag is the distance from the tunnel axis, giving 100 degrees of tilt per unit
			// off-axis. 0.2 units gives 20°, and 0.35 reaches the 35° cap.
			angleZ = 5 * (vectorMag*20);
			if(angleZ>35){
				angleZ = 35;
			}
			
			
		} 
		else if(directionVector.z < -0.1f){
			angleZ = -5 * (vectorMag*20);
			if(angleZ<-35){
				angleZ = -35;
			}
			
		}
		else{
			// Changes under 0.1 on an axis level that tilt to 0.
			angleZ = 0;}
		
		//left and right side pitching
		if (directionVector.x >= 0.1f) {
			angleX = -5 * (vectorMag*20);
			if(angleX < -35){
				angleX = -35;
			}	

		} 
		else if(directionVector.x < -0.1f){
			angleX = 5 * (vectorMag*20);
			if(angleX>35){
				angleX = 35;
			}	
			
		}
		else{
			angleX = 0;}
		
		//the ideal rotation degree vector
		correctRotation = new Vector3(angleX,-90 , angleZ);
		
		idealEuler.x = correctRotation.x;
		idealEuler.z = correctRotation.z;
		idealEuler.y = correctRotation.y;
		
		//generate the new rotation magnitude for display
		Quaternion r = Quaternion.Euler(idealEuler);
		// Eases toward the target rotation at 3·deltaTime, about 5% per frame at 60 fps. Yaw is
		// always -90.
		this.gameObject.transform.rotation = Quaternion.Lerp(this.gameObject.transform.rotation,r, Time.deltaTime*3);
		
	}
	
}
