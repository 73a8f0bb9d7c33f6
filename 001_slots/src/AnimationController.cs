/*
 * Plays the bonus-round rock and angel animations. showRocks and hideRocks toggle and start the
 * rock sprites, playRockFail starts a clip whose end triggers the angel clip, and stopRockFail
 * stops and hides both. Frame events on the angel clip are passed to the FSM as event names.
 */
using UnityEngine;

public class AnimationController : MonoBehaviour {
    
    public tk2dAnimatedSprite rockFail;
    public tk2dAnimatedSprite angel;
    public tk2dAnimatedSprite[] Rocks = new tk2dAnimatedSprite[5];

    public PlayMakerFSM fsm;
	// Use this for initialization
	void Start () {
        rockFail.animationCompleteDelegate = AnimationCompleteDelegate;
        angel.animationEventDelegate = AnimationEventDelegate;
        angel.animationCompleteDelegate = AnimationCompleteDelegate;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void showRocks(){
       for (int i=0; i<Rocks.Length; i++){
           Rocks[i].renderer.enabled = true;
           Rocks[i].Play();
       }
    }

    public void hideRocks(){

       for (int i=0; i<Rocks.Length; i++){
           Rocks[i].renderer.enabled = false;
       }
    }

    public  void playRockFail() {
        rockFail.renderer.enabled = true;
        rockFail.Play();
        
     }

    public void stopRockFail() {

        rockFail.Stop();
        angel.Stop();
        rockFail.renderer.enabled = false;
        angel.renderer.enabled = false;
    }

    /// <summary>
    /// Shared by both sprites and told apart by GameObject name: when RockFail ends, Angel is shown
    /// and played, and when Angel ends it is hidden. Any other sprite name is ignored.
    /// </summary>
    private void AnimationCompleteDelegate(tk2dAnimatedSprite sprite, int clipId) {
        if (sprite.name == "RockFail") {
            angel.renderer.enabled = true;
            angel.Play();
        }

        if (sprite.name == "Angel") {
            angel.renderer.enabled = false;
        }
    }

    private void AnimationEventDelegate(tk2dAnimatedSprite sprite, tk2dSpriteAnimationClip clip, tk2dSpriteAnimationFrame frame, int frameNum) {
        // The frame's eventInfo string is sent unchanged as the FSM event name.
        fsm.SendEvent(frame.eventInfo);
    }
}
