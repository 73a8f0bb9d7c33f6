/*
 * Shows or hides the object's renderer; while blink is set, Update flips visibility each frame,
 * and StopBlink ends the flicker with the sprite hidden.
 */
using UnityEngine;

public class SpriteController : MonoBehaviour {
    public bool blink=false;
    public bool startVisible = true;

	void Start () {
		this.renderer.enabled = startVisible;
	}
	
	// Update is called once per frame
	void Update () {
		// One toggle per frame, so the blink rate follows the frame rate.
		if (blink)
        {
            if (!renderer.enabled)
            {
                renderer.enabled = true;
            }
            else
            {
                renderer.enabled = false;
            }
        }
	}

    public void Blink()
    {
        blink = true;
    }

    public void StopBlink()
    {
        blink = false;
        Hide();
    }
    public void Show()
    {
        renderer.enabled=true;
    }

    public void Hide()
    {
        renderer.enabled = false;
    }
}
