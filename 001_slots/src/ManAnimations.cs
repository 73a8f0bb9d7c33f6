using HutongGames.PlayMaker;

using UnityEngine;

public class ManAnimations : MonoBehaviour
{
	// Use this for initialization
	void Start()
	{
	}

	// Update is called once per frame
	void Update()
	{
	
	}
}
