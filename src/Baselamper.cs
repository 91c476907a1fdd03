/*
 * Base for lampers: each Update, while GameManager reports the player alive, Move hands off to the
 * subclass's MoveLamper. Both score values read the same distanceTraveled, and the forward speed
 * is reached through a property.
 */
using UnityEngine;

public abstract class Baselamper : ILamper {
	public GameObject CameraHolder;
	public Vector3 LamperSteering;
	public Vector3 MoveDistance;
	public float MaxVerticle = 3;
	public float WallAvoidanceDistance = 0.5f;
	public float MaxSpeed = 20;
	public float distanceTraveled;

	protected float forwardSpeed = 5;

	public float ForwardSpeed {
		get { return forwardSpeed; }
		set { forwardSpeed = value; }
	}

	public Transform LamperTransform {
		get { return transform; }
	}

	public GameManager GM {
		get { return GameManager.instance; }
	}

	public float ScoreDistance {
		get { return distanceTraveled; }
	}

	public float ScoreFinal {
		get { return distanceTraveled; }
	}

	public abstract void MoveLamper ();

	protected override void Move () {
		MoveLamper();
	}

	void Update () {
		if (GM.isAlive) {
			Move();
		}
	}
}
