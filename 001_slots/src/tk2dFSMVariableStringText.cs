/*
 * Shows a PlayMaker string, from the given FSM or else the globals, in the tk2d text mesh on the
 * same object, committing only when the value changes.
 */
using HutongGames.PlayMaker;

using UnityEngine;

public class tk2dFSMVariableStringText : MonoBehaviour
{
	tk2dTextMesh textMesh;
	FsmString variable;
	public PlayMakerFSM fsm;
	string cacheText = string.Empty;
	public string variableName = string.Empty;
	
	void Start()
	{
		textMesh = this.GetComponent<tk2dTextMesh>();
		if(fsm != null)
		{
			variable = fsm.FsmVariables.GetFsmString(variableName);
		} else
		{
			variable = PlayMakerGlobals.Instance.Variables.GetFsmString(variableName);
		}
	}
	
	void Update()
	{
		if(variable.Value !=  cacheText)
		{
			textMesh.text = variable.Value;
			cacheText = variable.Value;
			textMesh.Commit();
		}
	}
}
