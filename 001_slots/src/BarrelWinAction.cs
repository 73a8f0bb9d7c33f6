/*
 * Resolves one barrel pick in the second bonus game. A random roll against the current step
 * decides the outcome. A loss plays the barrel's Bow clip and fires loseEvent. A win hides the
 * barrel, advances step, pays a multiplier times totalBet and fires winEvent.
 */
using System;
using HutongGames.PlayMaker;
using UnityEngine;


    [ActionCategory("Gambling"),Tooltip ("Bonus2 Win Action")]
    public class BarrelWinAction : FsmStateAction
    {
       
        [CheckForComponent(typeof(tk2dAnimatedSprite))]
        [RequiredField]
        public FsmGameObject barrel;
        
        [RequiredField]
        public FsmInt step;

        [RequiredField]
        public FsmInt totalBet;

        [RequiredField]
        public FsmInt bonusWin;

        [RequiredField]
        public FsmInt win;

        public FsmEvent winEvent;

        public FsmEvent loseEvent;

       //step 1 
       private int[] step1 = new int[]{1,2,2,3,3,4,4,5};
        
       //step 2
       private int[] step2 = new int[]{2,2,3,3,5,5,5,6};  
       //step3
       private int[] step3 = new int[]{ 5,5,5,5,10,10,10,20};
       //step4
       private int[] step4 = new int[]{5,10,10,20,20,30,30,50};
       //step5
       private int[] step5 = new int[]{50,50,50,50,100,100,100,100};
       //step6
       private int[] step6 = new int[]{50,50,50,50,100,100,100,100};
     
       
     public BarrelWinAction() {

     }

     /// <summary>
     /// Returns a uniform entry of the current step's table, so repeated values weight the draw
     /// (step 3 gives 5 half the time). Any other step value uses the step-6 table.
     /// </summary>
     private int GetRandomValue() {
         switch(step.Value) {
            case 1:
                return step1[UnityEngine.Random.Range(0,step1.Length)];
            case 2:                 
                return step2[UnityEngine.Random.Range(0,step2.Length)];
            case 3: 
                return step3[UnityEngine.Random.Range(0,step3.Length)];
            case 4:
                return step4[UnityEngine.Random.Range(0,step4.Length)];                
            case 5: 
                return step5[UnityEngine.Random.Range(0,step5.Length)];                
            case 6: 
                return step6[UnityEngine.Random.Range(0,step6.Length)]; 
            default:
                return step6[UnityEngine.Random.Range(0,step6.Length)]; 
         }
     }

     private void CalculateWinEvent()
     {
        // The payout overwrites bonusWin but is added to the running total in win.
        int val = GetRandomValue() * totalBet.Value;
        bonusWin.Value = val;
        win.Value += val;
     }

     
       
     public override void OnEnter()
     {
          // Loses when Range(0,70), which yields 0 to 69, falls below step*10. Step 1 loses 10
          // times in 70, and step 7 or higher always loses.
          if (UnityEngine.Random.Range(0,70) < step.Value*10)
          {
            barrel.Value.GetComponent<tk2dAnimatedSprite>().Play("Bow");
            Fsm.Event(loseEvent);
          }
          else
          {
            barrel.Value.renderer.enabled = false;
            // Raised before the payout is drawn, so a win at step 1 draws from the step-2 table.
            step.Value++;
             
             CalculateWinEvent();

              Fsm.Event(winEvent); 
          }
     }
    }
