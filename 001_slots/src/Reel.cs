using UnityEngine;

public class Reel : MonoBehaviour
{
	public tk2dAnimatedSprite[] reelBorder = new tk2dAnimatedSprite[2];
	
	public void Spin()
	{
		reelBorder[0].Play("ReelSpin");
		reelBorder[1].Play("ReelSpin");
	}
	
	public void Stop()
	{
		reelBorder[0].Play("ReelStop");
		reelBorder[1].Play("ReelStop");
	}
	
	// Use this for initialization
	void Start()
	{
	}

	// Update is called once per frame
	void Update()
	{
	
	}
}
