// Stand-in for the 2D Toolkit add-on, written from what the game's scripts call: sprites with ids
// by name over the names the host gives them, animated sprites whose clips really advance with
// Time.deltaTime and call the event and complete delegates, and text meshes. Nothing is drawn.
using System;
using System.Collections.Generic;
using UnityEngine;

public class tk2dBaseSprite : MonoBehaviour
{
	public List<string> spriteNames = new List<string>();
	public int spriteId;

	// -1 for a name the sprite does not have.
	public int GetSpriteIdByName(string name) { return spriteNames.IndexOf(name); }

	// A unit sprite; the object's scale sizes it.
	public Bounds GetBounds() { return new Bounds(Vector3.zero, new Vector3(1, 1, 0)); }

	internal override void Added()
	{
		if (renderer == null) gameObject.AddComponent<Renderer>();
	}
}

public class tk2dSprite : tk2dBaseSprite { }

public class tk2dSpriteAnimationFrame
{
	public bool triggerEvent;
	public string eventInfo = string.Empty;
}

public class tk2dSpriteAnimationClip
{
	public enum WrapMode
	{
		Loop,
		Once
	}

	public string name = string.Empty;
	public tk2dSpriteAnimationFrame[] frames = new tk2dSpriteAnimationFrame[0];
	public float fps = 30;
	public WrapMode wrapMode;
}

public class tk2dAnimatedSprite : tk2dSprite
{
	public delegate void AnimationCompleteDelegate(tk2dAnimatedSprite sprite, int clipId);
	public delegate void AnimationEventDelegate(tk2dAnimatedSprite sprite, tk2dSpriteAnimationClip clip, tk2dSpriteAnimationFrame frame, int frameNum);

	public AnimationCompleteDelegate animationCompleteDelegate;
	public AnimationEventDelegate animationEventDelegate;

	public tk2dSpriteAnimationClip[] library = new tk2dSpriteAnimationClip[0];
	public int clipId;

	bool playing;
	float clipTime;
	int framesDone;
	int plays;

	public tk2dSpriteAnimationClip CurrentClip { get { return clipId < library.Length ? library[clipId] : null; } }

	public bool Playing { get { return playing; } }

	public void Play() { PlayFromFrame(CurrentClip.name, 0); }

	public void Play(string name) { PlayFromFrame(name, 0); }

	public void PlayFromFrame(string name, int frame)
	{
		int id = Array.FindIndex(library, c => c.name == name);
		if (id < 0) return;
		clipId = id;
		playing = true;
		clipTime = frame;
		framesDone = frame - 1;
		plays++;
	}

	public void Stop() { playing = false; }

	void Update()
	{
		if (!playing) return;
		tk2dSpriteAnimationClip clip = CurrentClip;
		int count = clip.frames.Length, play = plays;
		clipTime += Time.deltaTime * clip.fps;
		bool ended = clip.wrapMode == tk2dSpriteAnimationClip.WrapMode.Once && clipTime >= count;
		int reached = ended ? count - 1 : (int)clipTime;
		while (framesDone < reached)
		{
			int frameNum = ++framesDone % count;
			tk2dSpriteAnimationFrame frame = clip.frames[frameNum];
			if (frame.triggerEvent && animationEventDelegate != null)
			{
				animationEventDelegate(this, clip, frame, frameNum);
				if (play != plays || !playing) return;
			}
		}
		if (ended)
		{
			playing = false;
			if (animationCompleteDelegate != null) animationCompleteDelegate(this, clipId);
		}
	}
}

public class tk2dTextMesh : MonoBehaviour
{
	public string text = string.Empty;

	// What was committed is what is shown.
	public string shownText { get; private set; }

	public void Commit() { shownText = text; }
}

public class tk2dCamera : MonoBehaviour
{
	public static tk2dCamera inst;
	public Camera mainCamera;
}
