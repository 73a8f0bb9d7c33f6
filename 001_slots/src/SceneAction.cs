/*
 * Shows or hides scene roots by moving them. Show puts a transform at (0,1,0), and Hide puts it at
 * (1000,1,0), far along x. scenes and scenesState are paired by index, and null entries are
 * skipped.
 */
#region Using Statements
using HutongGames.PlayMaker;
using UnityEngine;
#endregion

    [ActionCategory("Gambling"),Tooltip("SceneController")]
	public class SceneAction : FsmStateAction
	{
        public enum ScenesStates {
            Show = 1,
            Hide = 0
        }

        [RequiredField]
        public Transform[] scenes;

        [RequiredField]
        public ScenesStates[] scenesState;

		private void Show(Transform scene) {
			if (scene != null) {
				scene.position = new Vector3(0,1f,0);
			}
		}

		private void Hide(Transform scene) {
			if (scene != null) {
				scene.position = new Vector3(1000f,1f,0);
			}
		} 
		
		public override void OnEnter()
		{
			for (int i=0; i<scenes.Length; i++) {
				if (scenes[i] != null) {
					if (scenesState[i] == ScenesStates.Hide) {				
						Hide(scenes[i]);
					} else {
						Show(scenes[i]);
					}
				}
			}
		}
	}
