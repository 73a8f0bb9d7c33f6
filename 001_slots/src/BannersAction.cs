/*
 * Shows or hides each listed transform and every descendant by toggling their renderers, taking
 * the choice from states at the same index, and finishes at once.
 */
using System;
using HutongGames.PlayMaker;
using UnityEngine;
using slots;

[ActionCategory("Gambling")]
[HutongGames.PlayMaker.Tooltip("Banners Action")]
public class BannersAction : FsmStateAction
{
	[RequiredField]
	public Transform[] transforms;
	
	public enum BannerStates
	{
		Show = 1,
		Hide = 0
	}

	[RequiredField]
	public BannerStates[] states;
			
	void Show(Transform go)
	{
		// An object without a renderer throws here; the empty catch lets the walk still reach its
		// children.
		try
		{
			go.renderer.enabled = true;
		}catch
		{
			
		}
		for(int i = 0; i < go.GetChildCount(); i ++)
		{
			Show(go.GetChild(i));
		}
	}
	
	void Hide(Transform go)
	{
		try
		{
			go.renderer.enabled = false;
		}catch
		{
			
		}
		for(int i = 0; i < go.GetChildCount(); i ++)
		{
			Hide(go.GetChild(i));
		}
	}
	
	public override void OnEnter()
	{
		// states needs at least as many entries as transforms.
		for(int i = 0; i < transforms.Length;i ++)
		{
			if(states[i] == BannerStates.Hide)
			{
				Hide(transforms[i]);
			}
			else
			{
				Show(transforms[i]);
			}
		}
		Finish();
	}
	
	public override void OnUpdate()
	{
		base.OnUpdate();
	}
}
