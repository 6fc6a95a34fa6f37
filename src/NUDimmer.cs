/*
 * Keeps a single dimming overlay under the UI root, just below the topmost of a stack of open
 * dialogs, and can also fade the screen to black and back. Create builds the overlay from a prefab
 * and stores it in a static field that the other static members dereference, so it must run first.
 * Activate pushes a dialog and, on the first one, pauses game time and disables pinch input;
 * Deactivate pops it and undoes both when the stack empties. FadeOut and FadeIn set a state that
 * Update advances each frame using real time, and then the given callback is invoked.
 */
using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using UnityEngine;
using UnityEngine.UI;

public class NUDimmer : MonoBehaviour
{
	private enum State
	{
		Normal,
		FadingOut,
		Black,
		FadingIn
	}

	public const string ObjectName = "NUDimmer";

	private static NUDimmer _instance;

	private readonly List<NUDialogBase> _dialogs = new List<NUDialogBase>();

	/// <summary>
	/// Alpha change per unit of Game.RealDeltaTime; at the default 0.1, a full fade from 0 to 1
	/// needs RealDeltaTime to add up to 10.
	/// </summary>
	private float _fadeSpeed = 1f;

	private NUDimmer.State _state;

	/// <summary>
	/// Set when a fade starts on a hidden overlay, so the overlay is hidden again after the
	/// callback runs instead of staying up.
	/// </summary>
	private bool _fadeOnly;

	/// <summary>
	/// Whether the game was already paused when the first dialog opened; in that case time is
	/// neither stopped nor resumed here.
	/// </summary>
	private bool _pausedBefore;

	private bool _pauseGameTime = true;

	private Action OnFadeOut
	{
		get;
		set;
	}

	private Action OnFadeIn
	{
		get;
		set;
	}

	/// <summary>
	/// Shown once the dialog stack empties and then cleared, so it runs at most once per
	/// assignment.
	/// </summary>
	public static NUDialogBase CallWhenInactive;

	public static NUDimmer Create()
	{
		if (NUDimmer._instance != null)
		{
			return NUDimmer._instance;
		}
		GameObject dimmerObject = UnityEngine.Object.Instantiate<GameObject>(SpecialModifiersGUI.Context.PrefNUDimmer);
		if (dimmerObject != null)
		{
			dimmerObject.name = "NUDimmer";
			dimmerObject.transform.SetParent(UIManager.instance.NURoot, false);
			dimmerObject.SetActive(false);
			NUDimmer._instance = dimmerObject.GetComponent<NUDimmer>();
		}
		return NUDimmer._instance;
	}

	public static bool Activated()
	{
		return NUDimmer._instance != null && NUDimmer._instance.isActiveAndEnabled;
	}

	public bool PauseGameTime
	{
		get
		{
			return this._pauseGameTime;
		}
		set
		{
			this._pauseGameTime = value;
		}
	}

	public static void SetSiblingIndex(int index)
	{
		NUDimmer._instance.transform.SetSiblingIndex(index);
	}

	public static NUDialogBase Top()
	{
		if (NUDimmer._instance._dialogs.Count == 0)
		{
			return null;
		}
		return NUDimmer._instance._dialogs[NUDimmer._instance._dialogs.Count - 1];
	}

	public void Activate(NUDialogBase t)
	{
		// A dialog already in the stack is ignored, so pausing and layering happen once per
		// dialog.
		if (NUDimmer._instance._dialogs.Contains(t))
		{
			return;
		}
		if (NUDimmer._instance._dialogs.Count == 0)
		{
			NUDimmer._instance._pausedBefore = Game.IsPaused;
			if (this.PauseGameTime && !NUDimmer._instance._pausedBefore)
			{
				Game.StopTime();
			}
			PinchRecognizer pinchRecognizer = (!(Camera.main != null)) ? null : Camera.main.gameObject.GetComponent<PinchRecognizer>();
			if (pinchRecognizer != null)
			{
				pinchRecognizer.enabled = false;
			}
			// Opening the first dialog resets the state to Normal at half alpha, which stops any
			// fade Update was running.
			NUDimmer._instance._state = NUDimmer.State.Normal;
			Image image = NUDimmer._instance.GetComponent<Image>();
			Color color = image.color;
			color.a = 0.5f;
			image.color = color;
		}
		NUDimmer._instance._dialogs.Add(t);
		Transform nuroot = UIManager.instance.NURoot;
		NUDimmer._instance.transform.SetParent(nuroot.gameObject.transform);
		int childCount = nuroot.gameObject.transform.childCount;
		// The overlay is moved to the last slot, then the dialog to the same slot, which leaves
		// the dialog last and the overlay just below it.
		NUDimmer._instance.transform.SetSiblingIndex(childCount - 1);
		t.transform.SetSiblingIndex(childCount - 1);
		NUDimmer._instance.gameObject.SetActive(true);
		UIManager.instance.ToolTipManager.HideCurrentToolTip();
	}

	public void Deactivate(NUDialogBase t)
	{
		NUDimmer._instance._dialogs.Remove(t);
		if (NUDimmer._instance._dialogs.Count == 0)
		{
			// After a fade-out the screen stays black: Deactivate starts the fade back, which hides
			// the overlay once it is clear.
			if (this._state == NUDimmer.State.Normal)
			{
				NUDimmer._instance.gameObject.SetActive(false);
			}
			else if (this._state == NUDimmer.State.Black)
			{
				this._state = NUDimmer.State.FadingIn;
			}
			if (this.PauseGameTime && !NUDimmer._instance._pausedBefore)
			{
				Game.ResumeTime();
			}
			PinchRecognizer pinchRecognizer = (!(Camera.main != null)) ? null : Camera.main.gameObject.GetComponent<PinchRecognizer>();
			if (pinchRecognizer != null)
			{
				pinchRecognizer.enabled = true;
			}
		}
		else if (UIManager.IsAlive && UIManager.instance.NURoot != null)
		{
			// With dialogs still open, the overlay and the new top dialog are re-layered the same
			// way Activate does it.
			int childCount = UIManager.instance.NURoot.childCount;
			NUDimmer._instance.transform.SetSiblingIndex(childCount - 1);
			NUDimmer._instance._dialogs[NUDimmer._instance._dialogs.Count - 1].transform.SetSiblingIndex(childCount - 1);
		}
		if (NUDimmer.CallWhenInactive != null && NUDimmer._instance._dialogs.Count == 0)
		{
			NUDimmer.CallWhenInactive.Show(true);
			NUDimmer.CallWhenInactive = null;
		}
	}

	public static GameObject GameObject
	{
		get
		{
			return (NUDimmer._instance == null) ? null : NUDimmer._instance.gameObject;
		}
	}

	public static void FadeOut(float speed = 0.1f, Action doAfterFadeOut = null)
	{
		NUDimmer._instance._fadeSpeed = speed;
		NUDimmer._instance.OnFadeOut = doAfterFadeOut;
		// A hidden overlay starts fully transparent; an overlay that is already visible fades from
		// its current alpha.
		if (!NUDimmer.Activated())
		{
			Image image = NUDimmer._instance.GetComponent<Image>();
			Color color = image.color;
			color.a = 0f;
			image.color = color;
			NUDimmer._instance.gameObject.SetActive(true);
			NUDimmer._instance._fadeOnly = true;
		}
		NUDimmer._instance._state = NUDimmer.State.FadingOut;
	}

	public static void FadeIn(float speed = 0.1f, Action doAfterFadeIn = null)
	{
		NUDimmer._instance._fadeSpeed = speed;
		NUDimmer._instance.OnFadeIn = doAfterFadeIn;
		if (!NUDimmer.Activated())
		{
			Image image = NUDimmer._instance.GetComponent<Image>();
			Color color = image.color;
			color.a = 1f;
			image.color = color;
			NUDimmer._instance.gameObject.SetActive(true);
			NUDimmer._instance._fadeOnly = true;
		}
		NUDimmer._instance._state = NUDimmer.State.FadingIn;
	}

	[UsedImplicitly]
	private void Update()
	{
		if (this._state == NUDimmer.State.Normal || this._state == NUDimmer.State.Black)
		{
			return;
		}
		Image image = base.GetComponent<Image>();
		Color color = image.color;
		// Fading out raises alpha and any other moving state lowers it; the state only switches
		// once alpha passes 1 or 0, and then it is clamped.
		int direction = (this._state != NUDimmer.State.FadingOut) ? -1 : 1;
		color.a += Game.RealDeltaTime * direction * this._fadeSpeed;
		if (color.a > 1f)
		{
			color.a = 1f;
			this._state = NUDimmer.State.Black;
			if (this.OnFadeOut != null)
			{
				this.OnFadeOut();
				this.OnFadeOut = null;
				if (this._fadeOnly)
				{
					this._fadeOnly = false;
					NUDimmer._instance.gameObject.SetActive(false);
				}
			}
		}
		else if (color.a < 0f)
		{
			color.a = 0f;
			this._state = NUDimmer.State.Normal;
			// After fading back to clear, the overlay hides if no dialog still needs it.
			if (NUDimmer._instance._dialogs.Count == 0)
			{
				NUDimmer._instance.gameObject.SetActive(false);
			}
			if (this.OnFadeIn != null)
			{
				this.OnFadeIn();
				this.OnFadeIn = null;
				if (this._fadeOnly)
				{
					this._fadeOnly = false;
					NUDimmer._instance.gameObject.SetActive(false);
				}
			}
		}
		image.color = color;
	}

	private void OnDestroy()
	{
		NUDimmer._instance = null;
	}
}
