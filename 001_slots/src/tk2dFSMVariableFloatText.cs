/*
 * Shows a PlayMaker float, from the given FSM or else the globals, in the tk2d text mesh on the
 * same object, committing only when its string form changes.
 */
using HutongGames.PlayMaker;

using UnityEngine;

public class tk2dFSMVariableFloatText : MonoBehaviour
{
	tk2dTextMesh textMesh;
	FsmFloat variable;
	public PlayMakerFSM fsm;
	string cacheText = string.Empty;
	public string variableName = string.Empty;
	
	void Start()
	{
		textMesh = this.GetComponent<tk2dTextMesh>();
		if(fsm != null)
		{
			variable = fsm.FsmVariables.GetFsmFloat(variableName);
		} else
		{
			variable = PlayMakerGlobals.Instance.Variables.GetFsmFloat(variableName);
		}
	}
	void Update()
	{
		if(variable.Value.ToString() !=  cacheText)
		{
			cacheText = variable.Value.ToString();
			textMesh.text = cacheText;
			textMesh.Commit();
		}
	}
}
