/*
 * Keeps the double-up game's dealt cards as children of marker. addCard creates and places one
 * card per step, playWin and playFail animate the most recently added child, and clearCards
 * removes every card before a new game.
 */
using UnityEngine;

public class DoubleCardMarker : MonoBehaviour {

    public GameObject cardPrefab;
    public Transform marker;
    public float dx = 0.2f;

	void Start () {
        
	}

    public void clearCards() {
        // Destroy takes effect at frame end, so the child count holds steady during the loop.
        // DetachChildren then empties marker immediately.
        for (int i=0; i<marker.GetChildCount(); i++){
         GameObject obj = marker.GetChild(i).gameObject;
		 GameObject.Destroy(obj);	
        }
		marker.DetachChildren();
     }

    public void playWin() {
        if (marker.GetChildCount() > 0){
            GameObject obj = marker.GetChild(marker.GetChildCount()-1).gameObject;
		    obj.gameObject.GetComponentInChildren<tk2dAnimatedSprite>().Play("Win");
			}
     }

    public void playFail() {
        if (marker.GetChildCount() > 0){

         GameObject obj = marker.GetChild(marker.GetChildCount()-1).gameObject;
         obj.gameObject.GetComponentInChildren<tk2dAnimatedSprite>().Play("Fail");
        }
     }

    public void addCard(int step,int vol) {
        
        Debug.Log("Try Instantiate card[" + step + "][" + vol +"]" );

        if (marker.GetChildCount() > 0){

            marker.GetChild(marker.GetChildCount()-1).gameObject.GetComponentInChildren<tk2dAnimatedSprite>().renderer.enabled = false;
        }

		GameObject card = (GameObject) Instantiate(cardPrefab);
		// Example: step 3 with dx 0.2 places the card 0.6 right of marker and 0.03 lower in z,
		// overlapping earlier cards.
		card.transform.position = new Vector3(marker.position.x+dx*step,marker.position.y,marker.position.z-0.01f*step);
        // A vol of 0 uses the sprite named black, and any other value uses Red.
        card.GetComponent<tk2dSprite>().spriteId = (vol == 0) ? card.GetComponent<tk2dSprite>().GetSpriteIdByName("black") : card.GetComponent<tk2dSprite>().GetSpriteIdByName("Red");
		card.transform.parent = marker;
		card.renderer.enabled = true;
    }
	
	// Update is called once per frame
	void Update () {
	
	}
}
