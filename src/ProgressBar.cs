/*
 * Base class for gaze-filled bars. Subclasses set isSelecting, and each Update grows or shrinks
 * the foreground's x scale between zero and maxFill. Reaching full calls Selected, which shows the
 * selected effect and raises a Selected notification. defaultSelected pins the bar full every
 * frame until ResetProgressBar clears it.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public abstract class ProgressBar : LogicListener {

    public GameObject selectionCollider;
    public GameObject background;
    public GameObject foreground;

    public GameObject selectingParticleEffect;
    public GameObject selectedParticleEffect;
	
	public AudioClip filling;
	public AudioClip selected;

    private float fillAmount;
    private float minFill;
    public float maxFill;

    /// <summary>
    /// Determines whether this <see cref="ProgressBar"/> is selected.
    /// </summary>
    /// <value><c>true</c> if is selected; otherwise, <c>false</c>.</value>
    protected bool isSelected;
    protected bool isSelecting;
    public bool defaultSelected;

    public float progressScaler = 1f;

    bool canFill = true;

    // Use this for initialization
    void Start()
    {
        // A zero maxFill falls back to the foreground's starting x scale.
        if (maxFill == 0)
        {
            maxFill = foreground.transform.localScale.x;
        }
    }

    protected virtual void Selected() {
        isSelected = true;

        selectedParticleEffect.SetActive(true);
        selectingParticleEffect.SetActive(false);

        //Dispatch event
        Dictionary<string, object> logicEvent = new Dictionary<string, object>();
        logicEvent["Type"] = "Notification";
        logicEvent["Notification"] = "Selected";
        logicEvent["Selected"] = gameObject;
        AsyncRaiseLogicEvent(logicEvent);
    }

    /// <summary>
    /// Increases the progress.
    /// </summary>
    void IncreaseProgress()
    {
        // Example: with maxFill 1 and progressScaler 1, each frame adds 0.001, about 1000 frames
        // to fill. Draining removes 0.01 per frame, ten times faster.
        fillAmount += ((maxFill / 100f) * (progressScaler / 10));
        selectingParticleEffect.SetActive(true);
    }

    /// <summary>
    /// Decreases the progress.
    /// </summary>
    void DecreaseProgress()
    {
        fillAmount -= ((maxFill / 100f));
        selectingParticleEffect.SetActive(false);
    }

    /// <summary>
    /// Resets the progress bar.
    /// </summary>
    protected virtual void ResetProgressBar()
    {
        isSelected = false;
        isSelecting = false;
        canFill = true;
        defaultSelected = false;
        fillAmount = 0f;

        selectedParticleEffect.SetActive(false);
        selectingParticleEffect.SetActive(false);
    }

    protected virtual void Update()
    {
        ProcessEvents();
    }

    private void ProcessEvents()
    {
        // Runs every frame, so a pre-selected bar stays full without Selected ever being called.
        if (defaultSelected == true)
        {
            canFill = false;
            isSelected = true;
            fillAmount = maxFill;
        }

        if (canFill && !isSelected) {
            if (isSelecting) {
                IncreaseProgress ();
            } else {
                DecreaseProgress ();
            }
        }

        FullOrEmptyCheck ();

        // Only the x scale follows the fill; y and z keep their current values.
        Vector3 localScale = new Vector3(fillAmount, foreground.transform.localScale.y, foreground.transform.localScale.z);
        foreground.transform.localScale = localScale;
    }

    private void FullOrEmptyCheck()
    {
        // Selected fires only on the frame the fill passes maxFill, since isSelected then blocks
        // further growth. Clamping at empty stops filling for one frame only; the next check finds
        // the fill in range and allows it again.
        if (fillAmount > maxFill)
        {
            fillAmount = maxFill;
            Selected();
            canFill = false;
        }
        else if (fillAmount < minFill)
        {
            fillAmount = minFill;
            canFill = false;
        }
        else
        {
            canFill = true;
        }
    }
}
