/*
 * Drives a high-score scroll that opens when it becomes the gaze target and closes when anything
 * else does. Opening plays a sound, sets the child animator's open flag and eases the scroll
 * toward MoveToOffset with its roll removed, then fades the text in. Closing clears the flag,
 * fades the text out and eases back to the start pose saved in Start. The isUnRolled flag lets
 * each movement coroutine stop as soon as the opposite one is requested, and FadeText does the
 * same for the fade coroutines.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class HighScoreScroll : LogicListener {


	/// <summary>
	/// True while the scroll should be open. Roll and Unroll check it after every frame and abandon
	/// a movement that has been reversed.
	/// </summary>
	private bool isUnRolled;
	private bool isCoroutineActive;
	/// <summary>
	/// False while text should fade in, true while it should fade out. Each fade loop exits once
	/// the flag flips.
	/// </summary>
	private bool FadeText = true;

    public AudioClip UnrollSound;

    private Animator animator;
    private TextMesh[] text;

    private string triggerName = "open";

    public Vector3 MoveToOffset;
    private Quaternion StartRotation;
    private Quaternion ToRotation;
    private Vector3 StartPosition;

    public override void LogicEventHandler(Dictionary<string, object> logicEvent)
    {
        if(logicEvent.ContainsKey("Type")){
            string type = (string)logicEvent["Type"];
            switch (type) {
                case "Notification":
                    HandleNotification(logicEvent);
                    break;
                default:
                    break;
            }
        }
    }

    private void HandleNotification(Dictionary<string, object> logicEvent){
        string notification = (string)logicEvent["Notification"];
        switch (notification) {
            case "Target":
                HandleSelect(logicEvent);
            break;
            default:
            break;
        }
    }    

    private void HandleSelect(Dictionary<string, object> logicEvent){

        GameObject target = (GameObject)logicEvent["Target"];
        if(target == gameObject){
			isUnRolled = true;
            StartCoroutine (Unroll ());                
        } else {
			StartCoroutine (Roll ());
			isUnRolled = false;
        }
    }

    void Start () {
        StartRotation = transform.rotation;
        // The open pose keeps the starting pitch and yaw but sets the roll to zero.
        ToRotation = Quaternion.Euler(transform.eulerAngles.x, transform.eulerAngles.y, 0f);
        StartPosition = transform.position;
        animator = GetComponentInChildren<Animator>();
        text = GetComponentsInChildren<TextMesh>();
        foreach (TextMesh tMesh in text) {
            // Text starts fully transparent and only appears once unrolling completes.
            tMesh.color = Color.clear;
        }
    }

	void Update () {

  	if(Input.GetKey(KeyCode.A) ){
            GetComponent<Animator>().SetTrigger("openScroll");
        }
	}

	IEnumerator Unroll ()
	{

        if (audio != null)
        {
            audio.PlayOneShot(UnrollSound);
        }
        if (animator != null)
        {
            animator.SetBool (triggerName, true);
        }
        FadeText = false;
		// Each frame covers 10% of the remaining distance, so motion slows as it nears the target.
		// It ends once within 0.1 units.
		while (Vector3.Distance (transform.position, MoveToOffset) > 0.1f) {
			transform.position = Vector3.Lerp (transform.position, MoveToOffset, 0.1f);
			transform.rotation = Quaternion.Lerp (transform.rotation, ToRotation, 0.1f);
			yield return null;		
			if(isUnRolled == false) {
				isCoroutineActive = false;	
				yield break;
			}
		} 
        {
            // Reached only when the loop ends normally, not after an early break. It snaps to the
            // exact open pose and starts one fade per text mesh.
            isUnRolled = true;
            transform.position = MoveToOffset;
            transform.rotation = ToRotation;
            isCoroutineActive = false;
            foreach (TextMesh tMesh in text) {
                StartCoroutine(FadeInText(tMesh));
            }
		}
	}

	IEnumerator Roll ()
	{
        animator.SetBool(triggerName, false);
        FadeText = true;
        foreach (TextMesh tMesh in text)
        {
            StartCoroutine(FadeOutText(tMesh));
        }

		// Closing uses a tighter 0.01 threshold before snapping back to the start pose.
		while (Vector3.Distance (transform.position, StartPosition) > 0.01f ) {
            transform.position = Vector3.Lerp (transform.position, StartPosition, 0.1f);
			transform.rotation = Quaternion.Lerp (transform.rotation, StartRotation, 0.1f);
			yield return null;		
			if(isUnRolled) {
				isCoroutineActive = false;	
				yield break;
			}
		}
		isUnRolled = false;
		transform.position = StartPosition;
		transform.rotation = StartRotation;
		isCoroutineActive = false;
    }

    IEnumerator FadeInText(TextMesh tMesh)
    {
			while (FadeText == false && tMesh.color.a < 1) 
			{
				Color color = tMesh.color;

				// Alpha rises by 0.01 per step, so going from clear to opaque takes about 100
				// steps, each at least 0.01 s apart.
				float alpha = Mathf.MoveTowards (color.a, 1f, 0.01f);
				tMesh.color = new Color (color.r,color.g,color.b,alpha);
				yield return new WaitForSeconds(0.01f);			
			}
    }
    IEnumerator FadeOutText(TextMesh tMesh)
    {
			while (FadeText == true && tMesh.color.a > 0) 
			{
				Color color = tMesh.color;
				// Fading out steps by 0.1, so it takes about 10 steps, ten times fewer than fading
				// in.
				float alpha = Mathf.MoveTowards (color.a, 0f,0.1f);
				tMesh.color = new Color (color.r,color.g,color.b,alpha);
				yield return new WaitForSeconds(0.01f);			
			}
    }

    void OnDrawGizmos(){
        Gizmos.color = new Color(0,1,1,0.5f);
        Gizmos.DrawLine(transform.position, MoveToOffset);
        Gizmos.DrawSphere(MoveToOffset, 0.3f);
    }
}
