/*
 * Sets the enabled state of several tk2dFSMButton objects on entering a state. gameObjects and
 * bottonStates are paired by index, so bottonStates needs at least as many entries. Toggle flips
 * each button according to its buttonDisable flag.
 */
using HutongGames.PlayMaker;
using UnityEngine;

namespace HutongGames.PlayMaker.Actions {
	[ActionCategory("Gambling"),Tooltip("Обработчик тк2dСпрайта")]
	public class Tk2DButtonAction : FsmStateAction {
		
		public enum tk2dButtonStates  
		{
			Enable = 1,
			Disable = 0,
			NotChange = 99,
			Toggle = 3,	
		}

		[RequiredField]
		[CheckForComponent(typeof(tk2dSprite))]
		public FsmGameObject[] gameObjects;

		[RequiredField]
		[CheckForComponent(typeof(tk2dButtonStates[]))]
		public tk2dButtonStates[] bottonStates;

		public override void OnEnter() {


			for (int i=0; i<gameObjects.Length; i++) {
				tk2dFSMButton t = gameObjects[i].Value.GetComponent<tk2dFSMButton>();
				
				// NotChange matches no case, so that button is left as it is.
				switch (bottonStates[i]) {
					case tk2dButtonStates.Disable: 
					{
						t.Disable();
					}
						break;

					case tk2dButtonStates.Enable: 
					{
						t.Enable();
					}
						break;

					case tk2dButtonStates.Toggle: 
					{
						if (!t.buttonDisable) {
							t.Disable();
						} else {
							t.Enable();
						}
					}
						break;
				}
			}
			
			Finish();
		}

		void Update ()
		{
		}
	}
}
