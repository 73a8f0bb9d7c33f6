/*
 * Shows the history of picked double-up cards as a strip of small sprites. resetCards hides them
 * all. showSelectedCard colours slot step-1 from the FSM's SelectedCardVol, and once step exceeds
 * the slot count it shifts the strip left.
 */
using UnityEngine;

public class DoubleSmallCardController : MonoBehaviour {

    public tk2dSprite[] sCard = new tk2dSprite[5];
    public PlayMakerFSM fsm;
    private int currCard = -1;

	// Use this for initialization
	void Start () {
	}
	
    public void resetCards() {
        currCard = -1;
        for (int i=0; i<sCard.Length; i++) {
            sCard[i].renderer.enabled = false;
        }
    }


    public void showSelectedCard(int step) {
        
        Debug.Log("STEP[" + step + "]");
        int vol = fsm.FsmVariables.GetFsmInt("SelectedCardVol").Value;

        
        if (step > 0 && step <= sCard.Length) {
            sCard[step - 1].spriteId = (vol==0) ? sCard[step - 1].GetSpriteIdByName("BlackSmall") : sCard[step - 1].GetSpriteIdByName("RedSmall");
            sCard[step - 1].renderer.enabled = true;
        }
       

        if (step > sCard.Length) {
           
            // With five slots at step 6, each slot takes its right neighbour's sprite and the last
            // slot gets the new colour, so the oldest card drops off.
            for (int i=0; i<sCard.Length-1; i++) {
                sCard[i].spriteId = sCard[i+1].spriteId; 
            }    

             sCard[sCard.Length - 1].spriteId = (vol==0) ? sCard[0].GetSpriteIdByName("BlackSmall") : sCard[0].GetSpriteIdByName("RedSmall");
        }
    }
	
	// Update is called once per frame
	void Update () {
	
	}
}
