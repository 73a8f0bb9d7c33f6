using HutongGames.PlayMaker;

using UnityEngine;

[AddComponentMenu("2D Toolkit/GUI/tk2dFSMSimpleButton")]
public class tk2dFSMSimpleButton : MonoBehaviour
{
	public bool buttonDisable;
	bool buttonPressed;
	tk2dBaseSprite sprite;
	public Camera viewCamera;
	public PlayMakerFSM[] fsms = new PlayMakerFSM[0];
	public string eventName = string.Empty;
	
	// Use this for initialization
	void Start()
	{
		sprite = this.GetComponent<tk2dBaseSprite>();
		if (viewCamera == null) // If not set, traverse through our hierarchy to find a camera (works for ortho cameras)
		{
			Transform t = this.transform;
			while (t && t.camera == null) t = t.parent;
			if (t && t.camera != null) { viewCamera = t.camera; }
			if (viewCamera == null && tk2dCamera.inst) { viewCamera = tk2dCamera.inst.mainCamera; }
			if (viewCamera == null) { viewCamera = Camera.main; }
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
	}
	
	public void Enable()
	{
		if(buttonDisable)
		{
			buttonDisable = false;
		}
	}
	
	// Button down handling
	void Down()
	{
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
			buttonPressed = true;
		}
	}

	// Button up handling
	void Up()
	{	
		buttonPressed = false;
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
	}
}
