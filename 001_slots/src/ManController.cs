/*
 * Walks the man sprite between fixed x positions in the first bonus game. StartMove picks the
 * neighbouring position, bouncing at the ends, and plays the walk clip for that direction. Update
 * then slides him there over moveTime seconds and sends onStay to the FSM when time is up.
 * StopMove and moveTo snap him onto a position and play Stay.
 */
using UnityEngine;

public class ManController : MonoBehaviour {

    public float[] xPos = new float[5];
    public PlayMakerFSM fsm;
    public tk2dAnimatedSprite man;
    public bool enable;
    public float moveTime;
    private int currentPos;
    private int vector = 1;
    private float currentX;
    private float nextX;

    private float pdTime;
	// Use this for initialization
	void Start () {
        man.animationEventDelegate = AnimationEventDelegate;
        enable = false;

        man.transform.position = new Vector3(xPos[0],man.transform.position.y , man.transform.position.z);
        man.renderer.enabled = true;
	}

    public void StartMove() {
        man.renderer.enabled = true;
        enable = true;
        currentX = xPos[currentPos];
        nextX = nextPos();

        if (vector == 1) {
            man.Play("WalkRight");
        }else {
            man.Play("WalkLeft");
        } 
    }

    public void StopMove() {
        enable = false;
        man.transform.position = new Vector3(xPos[currentPos], man.transform.position.y, man.transform.position.z);
        man.Play("Stay");
    }

    public float getPos(int xIndex){
        return xPos[xIndex];
    }

    public void moveTo(int xIndex) {
        enable = false;
        currentPos = xIndex;
        StopMove();
    }

    /// <summary>
    /// Direction flips at index 0 and index 4, so currentPos runs 0,1,2,3,4,3,2 and so on.
    /// </summary>
    private float nextPos() {
        if (currentPos == 0 ) {
            vector = 1;
        }
        if (currentPos == 4 ) {
            vector = -1;
        }
        currentPos += vector;
        return xPos[currentPos];
    }
	
	// Update is called once per frame
	void Update () {
        if (enable) {
            float x = man.transform.position.x;
           
            pdTime += Time.deltaTime;

            if (pdTime <= moveTime) {    
                    // Adds the gap times deltaTime/moveTime each frame, so the walk is linear.
                    // pdTime is reset when the move ends, so the next walk is timed from zero.
                    x += ((nextX - currentX) * Time.deltaTime) / moveTime;
                    man.transform.position = new Vector3(x, man.transform.position.y, man.transform.position.z);
            }else {
                pdTime = 0;
                enable = false;
                fsm.SendEvent("onStay");
            }
        }
	}

    private void AnimationEventDelegate(tk2dAnimatedSprite sprite, tk2dSpriteAnimationClip clip, tk2dSpriteAnimationFrame frame, int frameNum) {
        fsm.SendEvent(frame.eventInfo);
    }


    public void takeRock(){
        man.Play("TakeRock");
    }

    public void hideMan() {
        man.renderer.enabled = false; 
    }
}
