/*
 * Scores the rock the player checked in the first bonus game. It asks RocksController for a
 * multiplier at the FSM's CurrentChecked index, stores multiplier times tBet in prize and adds it
 * to bonusWon. It then fires doFail for a zero multiplier and doWin otherwise.
 */
using HutongGames.PlayMaker;
using UnityEngine;

[ActionCategory("Gambling"),Tooltip ("Bonus1 Check Win")]
public class Bonus1CheckWin: FsmStateAction
{
    

    [RequiredField]
	[CheckForComponent(typeof(int))]
	public FsmInt prize;

    [RequiredField]
	[CheckForComponent(typeof(int))]
	public FsmInt bonusWon;

    [RequiredField]
	[CheckForComponent(typeof(int))]
	public FsmInt tBet;

    [CheckForComponent(typeof(RocksController))]
    [RequiredField]
    public FsmGameObject rocks;

	
	public override void OnEnter()
	{
        int cIndex = Fsm.GetFsmInt("CurrentChecked").Value;
        // Zero comes back for a rock that the last reset marked empty.
        int win = rocks.Value.GetComponent<RocksController>().getWin(cIndex);
        Debug.Log("checkedIndex[" + Fsm.GetFsmInt("CurrentChecked").Value  + "] mult[" + win + "]");
        prize.Value = tBet.Value * win;
        bonusWon.Value += prize.Value;

        if (win == 0) {
            Fsm.Event(Fsm.GetEvent("doFail"));
        }else{
            Fsm.Event(Fsm.GetEvent("doWin"));
        }

        Finish();
	}
	
	void Update ()
	{
	}
}
