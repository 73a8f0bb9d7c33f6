// Stand-in for the PlayMaker state machine add-on, written from what the game's actions call: named
// states with ordered actions and transitions, events, FINISHED, and FSM and global variables.
using System;
using System.Collections.Generic;
using HutongGames.PlayMaker;
using UnityEngine;

namespace HutongGames.PlayMaker
{
	public enum ActionCategory
	{
		Animation
	}

	public class ActionCategoryAttribute : Attribute
	{
		public ActionCategoryAttribute(string category) { }
		public ActionCategoryAttribute(ActionCategory category) { }
	}

	public class TooltipAttribute : Attribute
	{
		public TooltipAttribute(string text) { }
	}

	public class RequiredFieldAttribute : Attribute { }

	public class CheckForComponentAttribute : Attribute
	{
		public CheckForComponentAttribute(Type type) { }
	}

	public class ObjectTypeAttribute : Attribute
	{
		public ObjectTypeAttribute(Type type) { }
	}

	public class NamedVariable
	{
		public string Name = string.Empty;
	}

	public class FsmInt : NamedVariable
	{
		public int Value;
		public static implicit operator FsmInt(int value) { return new FsmInt { Value = value }; }
	}

	public class FsmFloat : NamedVariable
	{
		public float Value;
		public static implicit operator FsmFloat(float value) { return new FsmFloat { Value = value }; }
	}

	public class FsmBool : NamedVariable
	{
		public bool Value;
		public static implicit operator FsmBool(bool value) { return new FsmBool { Value = value }; }
	}

	public class FsmString : NamedVariable
	{
		public string Value = string.Empty;
		public static implicit operator FsmString(string value) { return new FsmString { Value = value }; }
		public override string ToString() { return Value; }
	}

	public class FsmGameObject : NamedVariable
	{
		public GameObject Value;
		public static implicit operator FsmGameObject(GameObject value) { return new FsmGameObject { Value = value }; }
	}

	public class FsmObject : NamedVariable
	{
		public UnityEngine.Object Value;
	}

	public enum OwnerDefaultOption
	{
		UseOwner,
		SpecifyGameObject
	}

	public class FsmOwnerDefault
	{
		public OwnerDefaultOption OwnerOption;
		public FsmGameObject GameObject = new FsmGameObject();
	}

	public class FsmEvent
	{
		public string Name;

		public FsmEvent(string name) { Name = name; }
	}

	public class FsmVariables
	{
		Dictionary<string, NamedVariable> variables = new Dictionary<string, NamedVariable>();

		// Gives the variable of that name, made on first use.
		T Get<T>(string name) where T : NamedVariable, new()
		{
			NamedVariable v;
			if (!variables.TryGetValue(name, out v)) variables[name] = v = new T { Name = name };
			return (T)v;
		}

		public FsmInt GetFsmInt(string name) { return Get<FsmInt>(name); }
		public FsmFloat GetFsmFloat(string name) { return Get<FsmFloat>(name); }
		public FsmBool GetFsmBool(string name) { return Get<FsmBool>(name); }
		public FsmString GetFsmString(string name) { return Get<FsmString>(name); }
		public FsmGameObject GetFsmGameObject(string name) { return Get<FsmGameObject>(name); }
	}

	public abstract class FsmStateAction
	{
		public Fsm Fsm { get; internal set; }
		public GameObject Owner { get { return Fsm.Owner; } }
		public bool Finished { get; internal set; }

		public virtual void Reset() { }
		public virtual void OnEnter() { }
		public virtual void OnUpdate() { }
		public virtual void OnExit() { }

		public void Finish() { Finished = true; }
	}

	public class FsmState
	{
		public string Name;
		public FsmStateAction[] Actions;
		internal Dictionary<string, string> transitions = new Dictionary<string, string>();

		public FsmState AddTransition(string eventName, string toState)
		{
			transitions[eventName] = toState;
			return this;
		}
	}

	public class Fsm
	{
		Dictionary<string, FsmState> states = new Dictionary<string, FsmState>();
		int entries;

		public GameObject Owner;
		public FsmVariables Variables = new FsmVariables();
		public string StartState;
		public FsmState ActiveState { get; private set; }

		public FsmState AddState(string name, params FsmStateAction[] actions)
		{
			if (StartState == null) StartState = name;
			return states[name] = new FsmState { Name = name, Actions = actions };
		}

		public FsmInt GetFsmInt(string name) { return Variables.GetFsmInt(name); }
		public FsmGameObject GetFsmGameObject(string name) { return Variables.GetFsmGameObject(name); }

		public FsmEvent GetEvent(string name) { return new FsmEvent(name); }

		public GameObject GetOwnerDefaultTarget(FsmOwnerDefault ownerDefault)
		{
			if (ownerDefault == null) return null;
			return ownerDefault.OwnerOption == OwnerDefaultOption.UseOwner ? Owner : ownerDefault.GameObject.Value;
		}

		// An event the active state has no transition for is ignored, and so is a null event.
		public void Event(FsmEvent fsmEvent)
		{
			if (fsmEvent != null) Event(fsmEvent.Name);
		}

		public void Event(string eventName)
		{
			string target;
			// Only the active state's own transitions are searched. PlayMaker also has global
			// transitions, which this stub lacks, so an event with no transition here is dropped.
			if (ActiveState != null && eventName != null && ActiveState.transitions.TryGetValue(eventName, out target))
				Enter(states[target]);
		}

		internal void Start()
		{
			if (StartState != null) Enter(states[StartState]);
		}

		void Enter(FsmState state)
		{
			if (ActiveState != null)
				foreach (FsmStateAction action in ActiveState.Actions) action.OnExit();
			ActiveState = state;
			int entry = ++entries;
			foreach (FsmStateAction action in state.Actions)
			{
				action.Fsm = this;
				action.Finished = false;
			}
			foreach (FsmStateAction action in state.Actions)
			{
				action.OnEnter();
				if (entry != entries) return;
			}
			SendFinished();
		}

		internal void Update()
		{
			if (ActiveState == null) return;
			int entry = entries;
			foreach (FsmStateAction action in ActiveState.Actions)
			{
				if (action.Finished) continue;
				action.OnUpdate();
				if (entry != entries) return;
			}
			SendFinished();
		}

		void SendFinished()
		{
			if (Array.TrueForAll(ActiveState.Actions, a => a.Finished)) Event("FINISHED");
		}
	}
}

public class PlayMakerFSM : MonoBehaviour
{
	Fsm fsm = new Fsm();

	public Fsm Fsm { get { return fsm; } }
	public FsmVariables FsmVariables { get { return fsm.Variables; } }

	public void SendEvent(string eventName) { fsm.Event(eventName); }

	public static void BroadcastEvent(string eventName)
	{
		foreach (PlayMakerFSM f in FindObjectsOfType<PlayMakerFSM>()) f.SendEvent(eventName);
	}

	internal override void Added() { fsm.Owner = gameObject; }

	void Start() { fsm.Start(); }

	void Update() { fsm.Update(); }
}

public class PlayMakerGlobals
{
	public static PlayMakerGlobals Instance { get; } = new PlayMakerGlobals();

	public FsmVariables Variables { get; } = new FsmVariables();
}
