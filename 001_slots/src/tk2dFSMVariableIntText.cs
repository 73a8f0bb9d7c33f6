/*
 * Shows a PlayMaker int, from the given FSM or else the globals, in the tk2d text mesh on the same
 * object, committing only when its string form changes.
 */
using HutongGames.PlayMaker;

using UnityEngine;

public class tk2dFSMVariableIntText : MonoBehaviour
{
	tk2dTextMesh textMesh;
	FsmInt variable;
	public PlayMakerFSM fsm;
	string cacheText = string.Empty;
	public string variableName = string.Empty;
	
	void Start()
	{
		textMesh = this.GetComponent<tk2dTextMesh>();
		if(fsm != null)
		{
			variable = fsm.FsmVariables.GetFsmInt(variableName);
		} else
		{
			variable = PlayMakerGlobals.Instance.Variables.GetFsmInt(variableName);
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
