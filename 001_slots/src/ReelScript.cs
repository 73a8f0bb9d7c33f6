/*
 * Runs one reel column: Start clones the template into tailCount stacked tiles, each playing a
 * symbol clip from MainSceneEnv.symbols. Spin resets the column, reshuffles it and slides it down
 * over frames until the top three tiles sit where the bottom three began. Those three become
 * lastThree, which CheckWin reads via LastThree. Spining tells ReelsAction when the column has
 * stopped.
 */
using System;
using System.Collections.Generic;
using HutongGames.PlayMaker;

using UnityEngine;

public class ReelScript : MonoBehaviour
{
	List<tk2dAnimatedSprite> tiles = new List<tk2dAnimatedSprite>();
	
	public tk2dAnimatedSprite tile;
	
	public int tailCount = 7;	
	public Transform reelBackground;
	Reel reel;
	
	bool spining;
	
	Vector3 start_position;
	Vector3 end_position;
	
	float height;
	float t;
	
	System.Random rng;
	
	float smoothKf = 12;
	
	/// <summary>
	/// Kept bottom row first, as GetCurrentSymbols reads the tiles; LastThree reverses it so
	/// callers get the top row first.
	/// </summary>
	string[] lastThree = new string[]{"S1","S1","S1"};
	public string[] LastThree
	{
		get
		{
			return new string[]{ lastThree[2], lastThree[1], lastThree[0]};
		}
	}
	
	public string[] Shuffle(string[] symbols)
	{
		var symbolsList = new List<string>(symbols);
		
		int n = symbolsList.Count;
		// Fisher–Yates shuffle on a copy, leaving the input array untouched.
		while (n > 1)
		{
			n--;
			int k = rng.Next(n + 1);
			string value = symbolsList[k];
			symbolsList[k] = symbolsList[n];
			symbolsList[n] = value;
		}
		
		return symbolsList.ToArray();
	}
	
	public string[] GetCurrentSymbols()
	{
		return new string[]{ tiles[tailCount - 3].CurrentClip.name, tiles[tailCount - 2].CurrentClip.name, tiles[tailCount - 1].CurrentClip.name};
	}
	
	
	public bool Spining
	{
		get
		{
			return this.spining;
		}
	}

	public void Shuffle(bool fillLastThree)
	{
		var syms = Shuffle(MainSceneEnv.symbols);
		
		for(int i = 0; i < tiles.Count; i++)
		{
			
			tiles[i].Play(syms[i]);
			
			if(fillLastThree)
			{
				// The bottom three tiles repeat the last stop, so the column starts from what was
				// on screen.
				if(i < 3)
				{
					tiles[i].Play(lastThree[i]);
				}
			}
		}
	}
	
	public void PlaySymbol(string symName)
	{
		foreach(var t in tiles)
		{
			if(t.CurrentClip.name == symName)
				t.Play(symName + "_Anim");
		}
	}
	

	public void Shuffle()
	{
		Shuffle(true);
	}

	// Use this for initialization
	void Start()
	{
		reel = reelBackground.GetComponent<Reel>();
		
		height = tile.GetBounds().size.y * tile.transform.lossyScale.y;
		
		for(var i = 0; i < tailCount; i++)
		{
			var newTile = (tk2dAnimatedSprite)GameObject.Instantiate(tile);
			newTile.transform.parent = this.transform;
			newTile.transform.position = new Vector3(tile.transform.position.x, tile.transform.position.y + i * height, tile.transform.position.z);
			newTile.transform.localScale = tile.transform.localScale;
			tiles.Add(newTile);
		}
		smoothKf = PlayMakerGlobals.Instance.Variables.GetFsmFloat("ReelSpiningSmooth").Value;
		GameObject.Destroy(tile.gameObject);
		
		
		start_position = transform.position;
		// Moving down tailCount - 3 heights, e.g. 4 for 7 tiles, brings the top three tiles into
		// the bottom three's place.
		end_position = new Vector3(transform.position.x, transform.position.y - height * (tailCount - 3), transform.position.z);
		
		rng = new System.Random(UnityEngine.Random.Range(0, int.MaxValue));
		
		Shuffle(false);
		
		// Start also runs one slide, so the reel settles into place at launch.
		spining = true;
		
		lastThree = GetCurrentSymbols();		
	}
	
	public void Spin()
	{
		transform.position = start_position;
			
		Shuffle();
			
		spining = true;
		
		t = 0;
	
		reel.Spin();
	}

	// Update is called once per frame
	void Update()
	{	
			if(Input.GetKey(KeyCode.Return))
			{
				if(!spining)
				{	
					Spin();
				}				
			}
			
			if(spining)
			{			
				// With tailCount 7 and smoothKf 12, t grows by 12/7 per second, so a spin takes
				// about 0.58 s.
				t += (Time.deltaTime/tailCount) * smoothKf;
				
				// Clamping makes the exact t == 1 test below reachable.
				if(t > 1f)
				{
					t = 1;
				}
				transform.position = Vector3.Lerp(start_position, end_position, t);
				
				if(t == 1)
				{
					lastThree = GetCurrentSymbols();
					spining = false;
					audio.Play();	
					
					reel.Stop();
				}
			}
	}
}
