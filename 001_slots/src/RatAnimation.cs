/*
 * Hides the sprite, then every startTime seconds shows it and plays its clip; any animation event
 * from the clip stops and hides it and restarts the wait.
 */
using HutongGames.PlayMaker;

using UnityEngine;

public class RatAnimation : MonoBehaviour
{		
    float t = 0;
	
	tk2dAnimatedSprite rat;
	
	public float startTime = 10;
	
	// Use this for initialization
	void Start()
	{
		rat = GetComponent<tk2dAnimatedSprite>();
		
		// That event is the only path back to hidden.
		rat.animationEventDelegate = AnimationEventDelegate;
		
		this.renderer.enabled = false;
	}

	// Update is called once per frame
	void Update()
	{
		t += Time.deltaTime;
		
		if(t > startTime)
		{
			this.renderer.enabled = true;
			t = 0;		
			rat.Play();	
		}		
	}
	
	void AnimationEventDelegate (tk2dAnimatedSprite sprite, tk2dSpriteAnimationClip clip, tk2dSpriteAnimationFrame frame, int frameNum)
	{
		t = 0;
		
		rat.Stop();
		this.renderer.enabled = false;
	}
}
