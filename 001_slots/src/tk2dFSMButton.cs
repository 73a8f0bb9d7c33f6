using HutongGames.PlayMaker;

using UnityEngine;

[AddComponentMenu("2D Toolkit/GUI/tk2dFSMButton")]
public class tk2dFSMButton : MonoBehaviour
{
	public Camera viewCamera;
	public AudioClip buttonDownSound;
	public AudioClip buttonUpSound;
	public bool buttonDisable;
	bool buttonPressed;
	tk2dBaseSprite sprite;
	public string buttonDownSprite = "down";
	public string buttonUpSprite = "up";
	public string buttonDisabledSprite = "disable";
	public PlayMakerFSM[] fsms = new PlayMakerFSM[0];
	public string eventName = string.Empty;
	int buttonDownSpriteId = -1;
	int buttonUpSpriteId = -1;
	int buttonDisabledSpriteId = -1;
	
	// Use this for initialization
	void Start()
	{
		if (viewCamera == null) // If not set, traverse through our hierarchy to find a camera (works for ortho cameras)
		{
			Transform t = this.transform;
			while (t && t.camera == null) t = t.parent;
			if (t && t.camera != null) { viewCamera = t.camera; }
			if (viewCamera == null && tk2dCamera.inst) { viewCamera = tk2dCamera.inst.mainCamera; }
			if (viewCamera == null) { viewCamera = Camera.main; }
		}
		sprite = this.GetComponent<tk2dBaseSprite>();
		
		if (sprite)
		{
			if (buttonDownSprite.Length > 0) buttonDownSpriteId = sprite.GetSpriteIdByName(buttonDownSprite);
			if (buttonUpSprite.Length > 0) buttonUpSpriteId = sprite.GetSpriteIdByName(buttonUpSprite);
			if (buttonDisabledSprite.Length > 0) buttonDisabledSpriteId = sprite.GetSpriteIdByName(buttonDisabledSprite);
		}
		
		if (this.collider == null) // couldn't find any collider, add one in
		{
			BoxCollider boxCollider = gameObject.AddComponent<BoxCollider>();
			var ext = boxCollider.extents;
			ext.z = 0.2f;  // set nominal thickness
			boxCollider.extents = ext;
		}
	}

	public void Disable()
	{
		buttonDisable = true;
		if(buttonDisabledSpriteId != -1)
			sprite.spriteId = buttonDisabledSpriteId;
	}
	
	public void Enable()
	{
		if(buttonDisable)
		{
			buttonDisable = false;
			if(buttonUpSpriteId != -1)
				sprite.spriteId = buttonUpSpriteId;
		}
	}
	
	// Button down handling
	void Down()
	{
		if (buttonDownSpriteId != -1) sprite.spriteId = buttonDownSpriteId;
		PlaySound(buttonDownSound);
		
		if(!buttonDisable)
		{
			if(fsms.Length > 0)
			{
				foreach(var fsm in fsms)
				{
					fsm.SendEvent(eventName);
				}
			} else
			{
				PlayMakerFSM.BroadcastEvent(eventName);
			}
		}
		buttonPressed = true;
	}

	// Button up handling
	void Up()
	{
		if (buttonUpSpriteId != -1) sprite.spriteId = buttonUpSpriteId;
		PlaySound(buttonUpSound);
		
		buttonPressed = false;
	}

	// Play a sound
	void PlaySound(AudioClip source)
	{
		if (audio && source)
		{
			audio.PlayOneShot(source);
		}
	}

	// Update is called once per frame
	void Update()
	{
		if (!buttonDisable)
		{
			// Simple mouse handling
			if (!buttonPressed && Input.GetMouseButtonDown(0))
			{
				Ray ray = viewCamera.ScreenPointToRay(Input.mousePosition);
				RaycastHit hit;
				if (collider.Raycast(ray, out hit, 100000000.0f))
				{
					// Layering is fine, but if something is on top of the sprite, ignore the click
					if (!Physics.Raycast(ray, hit.distance - 0.01f))
						Down();
				}
			}

			if (!Input.GetMouseButton(0) && buttonPressed)
			{
				Up();
			}
		}
		
		else if(buttonDisabledSpriteId != -1 && sprite.spriteId != buttonDisabledSpriteId)
		{
				sprite.spriteId = buttonDisabledSpriteId ;
		}
	}
}
