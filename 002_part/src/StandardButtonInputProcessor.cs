using UnityEngine;

[AddComponentMenu("Peltaria Custom/GUI/StandardButtonInputProcessor")]
/// <summary>
/// Button input processor - this script can be attached to a sprite, or a container with
/// sprites, etc to create a standard button.  Please read the following in order to properly
/// use this component.
/// 1) Create your button sprite - Perhaps the text or image button visual UI element(s).  This
///         button can be multiple sprites/colliders/box triggers/etc.
/// 2) Attach this StandardButtonInputProcessor.cs to the game object.  This component should be
///         on the same game object as any collider component, or any game object that is involved with
///         sending OnReceivedInput Messages.
/// 3) Add a BoxCollider2D to the gameobject indicating where a button press should be recognized.
/// 4) When the button is released, an ExecuteButtonAction message is sent to this game object,
///         which a script on the same game object must handle.
/// </summary>
public class StandardButtonInputProcessor : MonoBehaviour
{
	/// <summary>
	/// This button's input pressed or not.
	/// </summary>
	private bool thisButtonPressed = false;
	/// <summary>
	/// The this button enabled.
	/// </summary>
	private bool thisButtonEnabled = true;
	/// <summary>
	/// The button SFX.
	/// </summary>
	private AudioClipEnum buttonSFX = AudioClipEnum.None;
	
	/// <summary>
	/// Gets or sets a value indicating whether this <see cref="StandardButtonInputProcessor"/> is button pressed.
	/// Sends messages to any listeners when the button is pressed/unpressed so that they can act as they see fit.
	/// </summary>
	/// <value>
	/// <c>true</c> if button pressed; otherwise, <c>false</c>.
	/// </value>
	private static bool anyButtonPressed = false;
	/// <summary>
	/// The static flag is shared by every button, so only one button across the scene can be held
	/// at a time.
	/// </summary>
	private bool ButtonPressed
	{
		set
		{
			StandardButtonInputProcessor.anyButtonPressed = value;
			this.thisButtonPressed = value;
			if (thisButtonPressed)
			{
				// DontRequireReceiver lets the button work without any visual-update script
				// present.
				this.SendMessage("UpdateButtonPressedVisualsOn", SendMessageOptions.DontRequireReceiver);
			}
			else
			{
				this.SendMessage("UpdateButtonPressedVisualsOff", SendMessageOptions.DontRequireReceiver);
			}
		}
	}
	
	void OnApplicationPause(bool pause)
	{
		if (pause == true)
		{
			// Clears the press when the app pauses so the shared flag is not left stuck and
			// blocking other buttons.
			ButtonPressed = false;
		}
	}
	
	/// <summary>
	/// Called when an OnReceivedInput arrives.  Please use OnReceivedInput if you'd like
	/// to create a button which can be pressed on this gameobject.  Much of the work is
	/// done for you.  If you really must do something special with the input, you still
	/// can, but try using OnReceivedInput first.
	/// </summary>
	/// <param name='touch'>
	/// Touch.
	/// </param>
	void OnReceivedInput(FirebrandTouch touch)
	{
		// Don't continue if the button is disabled.
		if (thisButtonEnabled)
		{
			// MouseButtonDown of some kind
			if (touch.phase == FirebrandTouchPhase.Began &&
				StandardButtonInputProcessor.anyButtonPressed == false)
			{
				ButtonPressed = true;
			}
			// OnMouseUp - execute call
			else if(touch.phase == FirebrandTouchPhase.Ended &&
				thisButtonPressed)
			{
				if (buttonSFX != AudioClipEnum.None)
				{
					AudioManager.PlaySFX(buttonSFX);	
				}
				// The press is cleared before the action message so the action may itself start
				// another button press.
				ButtonPressed = false;
					// SendMessage here requires a receiver; a missing ExecuteButtonAction handler
					// logs an error.
					this.SendMessage("ExecuteButtonAction");
			}
			// OnMouseExit
			else if (touch.phase == FirebrandTouchPhase.Exited &&
				thisButtonPressed)
			{
				ButtonPressed = false;
			}
		}
	}
	
	/// <summary>
	/// Enables the button.  OnReceivedInput won't result in the messages being sent.
	/// </summary>
	/// <param name='_enabled'>
	/// _enabled.  If false, disables the button temporarily.
	/// </param>
	public void EnableButton(bool _enabled)
	{
		// Disabling while pressed lets go of the press, so the other buttons answer again.
		if (!_enabled && thisButtonPressed)
		{
			ButtonPressed = false;
		}
		thisButtonEnabled = _enabled;
	}
	
	void OnDestroy()
	{
		// A button destroyed while pressed lets go of the press for the other buttons.
		if (thisButtonPressed)
		{
			StandardButtonInputProcessor.anyButtonPressed = false;
		}
	}
}
