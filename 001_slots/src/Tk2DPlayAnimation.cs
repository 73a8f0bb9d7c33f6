/*
 * Plays the named clip on the object's tk2dAnimatedSprite and finishes at once, without waiting
 * for the clip to end.
 */
using HutongGames.PlayMaker;
using UnityEngine;

[ActionCategory("Gambling"),Tooltip ("Play Tk2D Animation")]
public class Tk2DPlayAnimation:FsmStateAction
{
    
    [RequiredField]
    [CheckForComponent(typeof(tk2dAnimatedSprite))]
	public FsmGameObject animObject;	

    [RequiredField]
	public FsmString animationName;
	
	
	public override void OnEnter()
	{	
		animObject.Value.GetComponent<tk2dAnimatedSprite>().Play(animationName.Value);
		Finish();
	}
   }
