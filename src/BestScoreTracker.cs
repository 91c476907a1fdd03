/*
 * Shows the stored best score and records a new one. Start compares the final score with the best
 * kept in PlayerPrefs, saves it when strictly higher, and always inserts the truncated score into
 * ScoreManager.
 */
using UnityEngine;
using System.Collections.Generic;

[RequireComponent(typeof(Text))]
public class BestScoreTracker : LogicListener {

	private bool tracked = false;
	private bool newBest = false;

	private Animator bestScoreAnimator;
	private DefaultLamper lamper;
	private Text text;
	
	private string BestScoreKey = "BestScore";

	private Animator BestScoreAnimator {
		get {
			if(bestScoreAnimator == null)
				bestScoreAnimator = GetComponent<Animator>();
			return bestScoreAnimator;
		}
	}

	private string Score
	{
		get { return ((int)lamper.ScoreDistance).ToString (); }
	}

	private Text Text
	{
		get
		{
			if(text == null)
				text = GetComponent<Text>();
			return text;
		}
	}

	void Start () {
		lamper = GameManager.instance.player.GetComponent<DefaultLamper>();

		float currentScore = lamper.ScoreFinal;
		float bestScore = PlayerPrefs.GetFloat (BestScoreKey);

		// A new best waits for the "UpdateScore" action, which plays the trigger and shows it; an
		// equal or lower score shows the stored best at once.
		if(bestScore < currentScore)
		{
			bestScore = currentScore;
			PlayerPrefs.SetFloat (BestScoreKey, bestScore);
			newBest = true;
		}
		else
			UpdateContext();

		ScoreManager.instance.InsertScore ((int)currentScore);
	}

	private void UpdateContext()
	{
		// tracked lets this run once; a final 123.7 over a stored 100 is saved as 123.7 and shown
		// as "123".
		if(!tracked)
		{
			if(newBest)
				BestScoreAnimator.SetTrigger ("Wowweeee");

			float bestScore = PlayerPrefs.GetFloat (BestScoreKey);
			Text.Content = ((int)bestScore).ToString();
			tracked = true;
		}
	}

	public override void LogicEventHandler (Dictionary<string, object> logicEvent)
	{
		if(logicEvent.ContainsKey ("Type") && (string)logicEvent["Type"] == "Action" && (string)logicEvent["Action"] == "UpdateScore")
		{
			UpdateContext();
		}
	}


}
