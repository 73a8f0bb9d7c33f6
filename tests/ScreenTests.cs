/*
 * Checks the screen helpers: clicks on buttons reach machines unless blocked, button state
 * actions, text meshes tied to variables, banners and scenes shown or hidden, tk2d animation
 * actions, blinking, the rat animation and mixing transforms. Button makes a sprite with up, down
 * and disable names and adds the button; Press and Release move the mouse to a world x as seen by
 * a camera at (0, 0, -10) and run a frame. Each step runs frames of 1/30 s, which the timing
 * checks count on.
 */
using System.Linq;
using HutongGames.PlayMaker;
using HutongGames.PlayMaker.Actions;
using UnityEngine;
using Xunit;

public class ScreenTests : SceneTest
{
	static T Button<T>(float x) where T : MonoBehaviour, new()
	{
		tk2dSprite sprite = Add<tk2dSprite>("Button", x);
		sprite.spriteNames.AddRange(new[] { "up", "down", "disable" });
		return sprite.gameObject.AddComponent<T>();
	}

	// Presses the mouse over a point of the world, seen by a camera at (0, 0, -10).
	static void Press(float x)
	{
		// The mapping takes one world unit to a tenth of the screen height, counted from the
		// screen centre.
		Input.mousePosition = new Vector3(Screen.width / 2f + x * Screen.height / 10f, Screen.height / 2f, 0);
		Input.mouseButton = true;
		Loop.Frame(Frame);
	}

	static void Release()
	{
		Input.mouseButton = false;
		Loop.Frame(Frame);
	}

	[Fact]
	public void AClickOnTheButtonSendsItsEventUnlessCoveredOrDisabled()
	{
		Add<Camera>("Camera", 0, 0, -10);
		tk2dFSMButton button = Button<tk2dFSMButton>(-2);
		PlayMakerFSM fsm = Listener("Press");
		button.fsms = new[] { fsm };
		button.eventName = "Press";
		Loop.Frame(Frame);
		tk2dSprite sprite = button.GetComponent<tk2dSprite>();

		// A press at -3 misses the button at -2, so nothing is sent.
		Press(-3);
		Release();
		Assert.Equal("Idle", State(fsm));
		Press(-2);
		Assert.Equal("Press", State(fsm));
		// While pressed the sprite shows "down", and "up" again after release.
		Assert.True(Shows(sprite, "down"));
		Release();
		Assert.True(Shows(sprite, "up"));

		PlayMakerFSM other = Listener("Press");
		button.fsms = new PlayMakerFSM[0];
		// With fsms empty and the button disabled, a press reaches no machine.
		button.Disable();
		Assert.True(Shows(sprite, "disable"));
		Press(-2);
		Release();
		Assert.Equal("Idle", State(other));
		button.Enable();
		// A collider between camera and button takes the press, so the button stays silent.
		Add<BoxCollider>("Cover", -2, 0, -1);
		Press(-2);
		Release();
		Assert.Equal("Idle", State(other));

		tk2dFSMButton far = Button<tk2dFSMButton>(18);
		// The far button looks through its own camera at x 20, so a press at -2 on the main view
		// falls on it at 18; with no fsms set, the event reaches the other listener.
		far.viewCamera = Add<Camera>("Side", 20, 0, -10);
		far.eventName = "Press";
		Loop.Frame(Frame);
		Press(-2);
		Assert.Equal("Press", State(other));
	}

	[Fact]
	public void TheSimpleButtonSendsToEveryMachineWhenItHasNone()
	{
		Add<Camera>("Camera", 0, 0, -10);
		tk2dFSMSimpleButton button = Button<tk2dFSMSimpleButton>(2);
		button.eventName = "Press";
		PlayMakerFSM[] machines = { Listener("Press"), Listener("Press") };
		Loop.Frame(Frame);
		// While disabled the button sends nothing to either machine.
		button.Disable();
		Press(2);
		Release();
		Assert.All(machines, m => Assert.Equal("Idle", State(m)));
		button.Enable();
		Press(2);
		Assert.All(machines, m => Assert.Equal("Press", State(m)));

		Release();
		tk2dFSMSimpleButton far = Button<tk2dFSMSimpleButton>(22);
		// A button under a camera is seen through that camera, so a press at 2 hits it at 22 and
		// only its own listener hears.
		far.transform.parent = Add<Camera>("Side", 20, 0, -10).transform;
		PlayMakerFSM farListener = Listener("Far");
		far.fsms = new[] { farListener };
		far.eventName = "Far";
		Loop.Frame(Frame);
		Press(2);
		Assert.Equal("Far", State(farListener));
	}

	[Fact]
	public void ButtonStatesEnableDisableToggleOrKeepEachButton()
	{
		tk2dFSMButton[] buttons = Enumerable.Range(0, 5).Select(i => Button<tk2dFSMButton>(i)).ToArray();
		bool[] disabled = { true, false, true, false, true };
		// Starting disabled true, false, true, false, true, the states Enable, Disable, Toggle,
		// Toggle, NotChange give false, true, false, true, true.
		for (int i = 0; i < 5; i++) buttons[i].buttonDisable = disabled[i];
		Loop.Frame(Frame);
		Run(new Tk2DButtonAction { gameObjects = Objects(buttons), bottonStates = new[] { Tk2DButtonAction.tk2dButtonStates.Enable,
			Tk2DButtonAction.tk2dButtonStates.Disable, Tk2DButtonAction.tk2dButtonStates.Toggle, Tk2DButtonAction.tk2dButtonStates.Toggle,
			Tk2DButtonAction.tk2dButtonStates.NotChange } });
		Assert.Equal(new[] { false, true, false, true, true }, buttons.Select(b => b.buttonDisable));
		Assert.True(Shows(buttons[3].GetComponent<tk2dSprite>(), "disable"));
		// The sprite follows the new state: "disable" for the fourth button, "up" for the third.
		Assert.True(Shows(buttons[2].GetComponent<tk2dSprite>(), "up"));
	}

	[Fact]
	public void TextMeshesShowTheVariablesAndFollowTheirChanges()
	{
		PlayMakerFSM fsm = Add<PlayMakerFSM>("Machine");
		fsm.FsmVariables.GetFsmInt("Credits").Value = 500;
		PlayMakerGlobals.Instance.Variables.GetFsmFloat("Speed").Value = 1.5f;
		PlayMakerGlobals.Instance.Variables.GetFsmString("Name").Value = "Ann";
		tk2dFSMVariableIntText credits = Add<tk2dTextMesh>("Credits").gameObject.AddComponent<tk2dFSMVariableIntText>();
		credits.fsm = fsm;
		credits.variableName = "Credits";
		// With no fsm set, these two read the global variables.
		Add<tk2dTextMesh>("Speed").gameObject.AddComponent<tk2dFSMVariableFloatText>().variableName = "Speed";
		Add<tk2dTextMesh>("Name").gameObject.AddComponent<tk2dFSMVariableStringText>().variableName = "Name";
		Loop.Frame(Frame);
		Assert.Equal(new[] { "500", "1.5", "Ann" }, Object.FindObjectsOfType<tk2dTextMesh>().Select(t => t.shownText));
		fsm.FsmVariables.GetFsmInt("Credits").Value = 600;
		// Each frame the text follows the variable's new value.
		Loop.Frame(Frame);
		Assert.Equal("600", credits.GetComponent<tk2dTextMesh>().shownText);
	}

	[Fact]
	public void BannersShowOrHideATransformWithAllItsChildren()
	{
		Transform banner = Add<tk2dSprite>("Banner").transform;
		Transform group = Add<Transform>("Group").transform;
		group.parent = banner;
		tk2dSprite child = Add<tk2dSprite>("Child");
		child.transform.parent = group;
		// Hiding reaches the child through the group, and showing brings both back.
		Run(new BannersAction { transforms = new[] { banner }, states = new[] { BannersAction.BannerStates.Hide } });
		Assert.False(Shown(banner) || Shown(child));
		Run(new BannersAction { transforms = new[] { banner }, states = new[] { BannersAction.BannerStates.Show } });
		Assert.True(Shown(banner) && Shown(child));
	}

	[Fact]
	public void ScenesAreShownAtTheOriginAndHiddenFarAway()
	{
		Transform shown = Add<Transform>("Main", 5, 5).transform, hidden = Add<Transform>("Bonus").transform;
		Run(new SceneAction { scenes = new[] { shown, hidden }, scenesState = new[] { SceneAction.ScenesStates.Show, SceneAction.ScenesStates.Hide } });
		// Show puts a scene at (0, 1, 0) wherever it was; hide sends it to (1000, 1, 0).
		Assert.Equal(new Vector3(0, 1, 0), shown.position);
		Assert.Equal(new Vector3(1000, 1, 0), hidden.position);
	}

	[Fact]
	public void PlayAnimationPlaysTheNamedClip()
	{
		tk2dAnimatedSprite sprite = Animated("Sprite", Clip("Idle"), Clip("Jump"));
		Run(new Tk2DPlayAnimation { animObject = sprite.gameObject, animationName = "Jump" });
		Assert.True(sprite.Playing && sprite.CurrentClip.name == "Jump");
	}

	[Fact]
	public void AnimationEventsReachTheStateWhileItIsActive()
	{
		tk2dAnimatedSprite sprite = Animated("Sprite", Clip("Walk"), Clip("Jump", true, "land"), Clip("Fall"));
		PlayMakerFSM fsm = Run(new Tk2DAnimationEvent { animatedSprite = sprite.gameObject, animationNames = "Walk,Jump",
			finishEvent = new FsmEvent("Ended"), triggerEvent = new FsmEvent("Landed") }, "Ended", "Landed");
		// Fall is not in the list, so its end sends nothing.
		sprite.Play("Fall");
		Loop.Frame(Frame, 10);
		Assert.Equal("Run", State(fsm));
		sprite.Play("Walk");
		Loop.Frame(Frame, 10);
		Assert.Equal("Ended", State(fsm));
		fsm.SendEvent("Again");
		sprite.Play("Jump");
		// Jump reaches its second frame, which raises "land", after 0.1 s, within these four
		// frames.
		Loop.Frame(Frame, 4);
		Assert.Equal("Landed", State(fsm));
		fsm.SendEvent("Again");
		// The machine leaves "Run" again at once, so Walk ending afterwards sends nothing.
		fsm.SendEvent("Landed");
		sprite.Play("Walk");
		Loop.Frame(Frame, 10);
		Assert.Equal("Landed", State(fsm));
	}

	[Fact]
	public void SpriteControllerBlinksEachFrameAndStopsHidden()
	{
		SpriteController controller = Add<tk2dSprite>("Sprite").gameObject.AddComponent<SpriteController>();
		controller.startVisible = false;
		Loop.Frame(Frame);
		// Blink toggles the sprite each frame: shown, then hidden.
		controller.Blink();
		Loop.Frame(Frame);
		Assert.True(Shown(controller));
		Loop.Frame(Frame);
		Assert.False(Shown(controller));
		Loop.Frame(Frame);
		// Stopping leaves the sprite hidden.
		controller.StopBlink();
		Loop.Frame(Frame);
		Assert.False(Shown(controller));
		controller.Show();
		Assert.True(Shown(controller));
		controller.Hide();
		Assert.False(Shown(controller));
	}

	[Fact]
	public void TheRatComesOutEveryStartTimeAndHidesOnItsEventFrame()
	{
		tk2dAnimatedSprite sprite = Animated("Rat", Clip("Run", false, "hide"));
		RatAnimation rat = sprite.gameObject.AddComponent<RatAnimation>();
		rat.startTime = 0.5f;
		// Fifteen frames reach 0.5 s, still not shown; the next frame brings the rat out.
		Loop.Frame(Frame, 15);
		Assert.False(Shown(rat));
		Loop.Frame(Frame);
		Assert.True(Shown(rat) && sprite.Playing);
		// Three frames reach the Run clip's second frame, whose "hide" event hides and stops the
		// rat.
		Loop.Frame(Frame, 3);
		Assert.False(Shown(rat) || sprite.Playing);
	}

	[Fact]
	public void MixingTransformIsAddedToTheNamedClip()
	{
		Animation animation = Add<Animation>("Body");
		animation.AddClip(new AnimationClip(), "Wave");
		Transform arm = Add<Transform>("arm").transform;
		arm.parent = Add<Transform>("root").transform;
		arm.parent.parent = animation.transform;
		PlayMakerFSM fsm = Machine(new[] { new AddMixingTransform { gameObject = new FsmOwnerDefault { OwnerOption = OwnerDefaultOption.SpecifyGameObject,
			GameObject = animation.gameObject }, animationName = "Wave", transform = "root/arm", recursive = false } });
		Loop.Frame(Frame);
		Assert.False(animation["Wave"].mixingTransforms[arm]);

		AddMixingTransform none = new AddMixingTransform();
		// After Reset the action has no object and still finishes.
		none.Reset();
		Assert.Equal("Done", State(Run(none)));
		// The machine's own object has no Animation, and the action still finishes.
		Assert.Equal("Done", State(Run(new AddMixingTransform { gameObject = new FsmOwnerDefault(), animationName = "Wave", transform = "root" })));
	}
}
