// The host's part for the tests: a new scene for each test, objects, the game's actions run in a
// state of a real PlayMakerFSM, and frames of the stand-in's loop.
using System;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using HutongGames.PlayMaker;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class SceneTest
{
	protected const float Frame = 1 / 30f;

	protected SceneTest() { Loop.Clear(); }

	protected static T Add<T>(string name = "Object", float x = 0, float y = 0, float z = 0) where T : Component, new()
	{
		GameObject go = new GameObject(name);
		go.transform.position = new Vector3(x, y, z);
		return go.AddComponent<T>();
	}

	// Two frames at 10 fps; the second triggers eventInfo when one is given.
	protected static tk2dSpriteAnimationClip Clip(string name, bool once = true, string eventInfo = null)
	{
		tk2dSpriteAnimationFrame last = new tk2dSpriteAnimationFrame { triggerEvent = eventInfo != null, eventInfo = eventInfo };
		return new tk2dSpriteAnimationClip { name = name, fps = 10, frames = new[] { new tk2dSpriteAnimationFrame(), last },
			wrapMode = once ? tk2dSpriteAnimationClip.WrapMode.Once : tk2dSpriteAnimationClip.WrapMode.Loop };
	}

	protected static tk2dAnimatedSprite Animated(string name, params tk2dSpriteAnimationClip[] clips)
	{
		tk2dAnimatedSprite sprite = Add<tk2dAnimatedSprite>(name);
		sprite.library = clips;
		return sprite;
	}

	// A machine whose state "Run" holds the actions: FINISHED leads to "Done", each named event to
	// a state of its name, and "Again" from any of those back to "Run". It starts on the next frame.
	protected static PlayMakerFSM Machine(FsmStateAction[] actions, params string[] events)
	{
		PlayMakerFSM fsm = Add<PlayMakerFSM>("Machine");
		FsmState run = fsm.Fsm.AddState("Run", actions).AddTransition("FINISHED", "Done");
		fsm.Fsm.AddState("Done").AddTransition("Again", "Run");
		foreach (string e in events)
		{
			run.AddTransition(e, e);
			fsm.Fsm.AddState(e).AddTransition("Again", "Run");
		}
		return fsm;
	}

	protected static PlayMakerFSM Run(FsmStateAction action, params string[] events)
	{
		PlayMakerFSM fsm = Machine(new[] { action }, events);
		Loop.Frame(Frame);
		return fsm;
	}

	// A machine that goes from "Idle" to the state named by each of the events.
	protected static PlayMakerFSM Listener(params string[] events)
	{
		PlayMakerFSM fsm = Add<PlayMakerFSM>("Listener");
		FsmState idle = fsm.Fsm.AddState("Idle");
		foreach (string e in events)
		{
			idle.AddTransition(e, e);
			fsm.Fsm.AddState(e);
		}
		return fsm;
	}

	protected static FsmGameObject[] Objects(params Component[] components)
	{
		return components.Select(c => (FsmGameObject)c.gameObject).ToArray();
	}

	protected static string State(PlayMakerFSM fsm) { return fsm.Fsm.ActiveState.Name; }

	protected static bool Shown(Component c) { return c.renderer.enabled; }

	protected static bool Shows(tk2dBaseSprite sprite, string name) { return sprite.spriteId == sprite.GetSpriteIdByName(name); }

	[DllImport("libc.so.6")] static extern int dup(int fd);
	[DllImport("libc.so.6")] static extern int dup2(int fd, int to);
	[DllImport("libc.so.6")] static extern int open(string path, int flags);
	[DllImport("libc.so.6")] static extern int close(int fd);

	// What the native bridge prints to standard output while the step runs.
	protected static string NativeOutput(Action step)
	{
		string path = Path.GetTempFileName();
		int saved = dup(1), file = open(path, 1);
		dup2(file, 1);
		close(file);
		try { step(); }
		finally
		{
			dup2(saved, 1);
			close(saved);
		}
		return File.ReadAllText(path);
	}
}
