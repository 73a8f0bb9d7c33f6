/*
 * Playmaker state action that, on entering its state, limits one named clip of the target's
 * Animation component to a part of its hierarchy found by path, then finishes at once. Nothing is
 * done when the object, its Animation component or the named clip is missing.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory(ActionCategory.Animation)]
	[Tooltip("Play an animation on a subset of the hierarchy. E.g., A waving animation on the upper body.")]
	public class AddMixingTransform : FsmStateAction
	{
		[RequiredField]
		[CheckForComponent(typeof(Animation))]
		[Tooltip("The GameObject playing the animation.")]
		public FsmOwnerDefault gameObject;
		
		[RequiredField]
		[Tooltip("The name of the animation to mix. NOTE: The animation should already be added to the Animation Component on the GameObject.")]
		public FsmString animationName;
		
		[RequiredField]
		[Tooltip("The mixing transform. E.g., root/upper_body/left_shoulder")]
		public FsmString transform;
		
		[Tooltip("If recursive is true all children of the mix transform will also be animated.")]
		public FsmBool recursive;


		public override void Reset()
		{
			gameObject = null;
			animationName = "";
			transform  = "";
			recursive = true;
		}

		public override void OnEnter()
		{
			DoAddMixingTransform();
			
			// Finish runs even when nothing was applied, so the state never waits on this action.
			Finish();
		}
		
		void DoAddMixingTransform()
		{
			// get the game object
			var go = Fsm.GetOwnerDefaultTarget(gameObject);
			if (go == null || go.animation == null)
				return;

			var state = go.animation[animationName.Value];
			if(state == null)
				return;
	
			// The path is resolved relative to the target's own transform, so a value such as
			// root/upper_body names a descendant of it, not a scene-wide object.
			var mixTransform = go.transform.Find(transform.Value);
			
			state.AddMixingTransform(mixTransform, recursive.Value);
		}
	}
}
