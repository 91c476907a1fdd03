/*
 * Copies its two inspector flags into AnalysisManager's static reporting switches when Awake runs.
 */
using UnityEngine;

public class AnalysisManagerInitialConditionController : MonoBehaviour 
{
	public bool LogAnalysisInfo = true;
	public bool DebugAnalysisInfo = true;
	
	private void Awake()
	{
		AM.AnalysisManager.DebugAnalysisInfo = DebugAnalysisInfo;
		AM.AnalysisManager.LogAnalysisInfo = LogAnalysisInfo;
	}
}
