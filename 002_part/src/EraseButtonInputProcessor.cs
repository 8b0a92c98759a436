/*
 * Touch and button handlers for the sticker editor screen. The erase, move and rotate handlers
 * call StickerEditor.SetCurrentMode on a finished touch. They then swap the selected and
 * unselected animations on the mode buttons, which are found by scene name. Move, rotate and the
 * index arrows act only when no sticker is selected. The options menu slides out while a sticker
 * is being manipulated, and the input blocker slides it back after deselecting. Other classes keep
 * the index arrows in place only for large sticker pools, start a wall post unless the camera
 * button is busy, and close a dialog through its tween helper.
 */
using UnityEngine;

public class EraseButtonInputProcessor : MonoBehaviour
{
	public void OnReceivedInput( FirebrandTouch touch )
	{		
		if( touch.phase == FirebrandTouchPhase.Ended)
		{		 
			// Erase mode is set even while stickers are selected, unlike the move and rotate
			// buttons.
			StickerEditor.SetCurrentMode(StickerEditorModeEnum.Erase);
			
			//set this button's graphic
			gameObject.GetComponent<PackedSprite>().PlayAnim("EraseSelected");
			
			//set all the other button's gfx
			GameObject.Find( "ScaleButton" ).GetComponent<PackedSprite>().PlayAnim("ScaleUnselected");
			
			GameObject.Find( "RotateButton" ).GetComponent<PackedSprite>().PlayAnim("RotateUnselected");
			
			GameObject.Find( "MoveButton" ).GetComponent<PackedSprite>().PlayAnim("MoveUnselected");
		}
	}
}

public class InputBlockerPanelFix : MonoBehaviour
{
	/// <summary>
	/// A finished touch deselects just the first selected sticker and slides the options menu back
	/// to its resting height. With nothing selected it does nothing.
	/// </summary>
	public void OnReceivedInput(FirebrandTouch touch)
	{
		if(touch.phase == FirebrandTouchPhase.Ended && StickerEditor.selectedStickers.Count != 0)
		{
			StickerEditor.RemoveFromSelection(StickerEditor.selectedStickers[0]);
			// Requires an active object named OptionsMenu that carries
			// OptionsButtonInputProcessor.
			GameObject.Find("OptionsMenu").GetComponent<OptionsButtonInputProcessor>().MoveIntoScene();
			return;
		}	
	}
}

public class MoveButtonInputProcessor : UnityEngine.MonoBehaviour
{
	public void OnReceivedInput( FirebrandTouch touch )
	{
		if( touch.phase == FirebrandTouchPhase.Ended && StickerEditor.selectedStickers.Count == 0)
		{
			StickerEditor.SetCurrentMode(StickerEditorModeEnum.Move);

			SetCurrentIcon();
		}
	}
	
	/// <summary>
	/// Shows this button as selected and the scale, rotate and erase buttons as unselected, each
	/// looked up by scene name on every call.
	/// </summary>
	public void SetCurrentIcon()
	{
		//set this button's graphic
		gameObject.GetComponent<PackedSprite>().PlayAnim("MoveSelected");
			
		//set all the other button's gfx
		UnityEngine.GameObject.Find( "ScaleButton" ).GetComponent<PackedSprite>().PlayAnim("ScaleUnselected");
		
		UnityEngine.GameObject.Find( "RotateButton" ).GetComponent<PackedSprite>().PlayAnim("RotateUnselected");
		
		UnityEngine.GameObject.Find( "EraseButton" ).GetComponent<PackedSprite>().PlayAnim("EraseUnselected");
	}
}

public class NextStickerButtonInputProcessor : MonoBehaviour
{
	
	public void Update()
	{
		// Runs every frame. It sets z to -9 when the pool holds more than five stickers and to 999
		// when it holds five or fewer. The z checks stop it rewriting a position that is already
		// right. For example, a pool of 6 gives -9 and a pool of 5 gives 999.
		if(gameObject.transform.localPosition.z != -9 && StickerEditor.stickerPool.Count > 5){
			gameObject.transform.localPosition = new Vector3(gameObject.transform.localPosition.x,
																		gameObject.transform.localPosition.y,
																		-9);
		}else if(gameObject.transform.localPosition.z != 999  && StickerEditor.stickerPool.Count < 6){
			gameObject.transform.localPosition = new Vector3(gameObject.transform.localPosition.x,
																		gameObject.transform.localPosition.y,
																		999);
		}        
	}
	
	
	public void OnReceivedInput( FirebrandTouch touch )
	{
		if(touch.phase == FirebrandTouchPhase.Ended  && StickerEditor.selectedStickers.Count == 0)
		{
			StickerEditor.SetCurrentMode(StickerEditorModeEnum.Sorting);
			
			// The object's name picks the direction: IndexDown scrolls down, and any other name
			// scrolls up.
			if(transform.name == "IndexDown")
			{
				//move the viewable index list by going down one index
				StickerEditor.UpdateStickerList(DirectionEnum.Down);
    		}
			else
			{
				//move the viewable index list by going up one index
				StickerEditor.UpdateStickerList(DirectionEnum.Up);
    		}
		}
	}
}

public class OptionsButtonInputProcessor : MonoBehaviour
{	
	/// <summary>
	/// Screen to return to, chosen in Start from the last screen. It keeps the enum's default value
	/// when that screen is neither the main menu nor puzzle complete.
	/// </summary>
	private GameScreenEnum goBackHere;
	
	private void Start()
	{
		switch(GameManager.LastGameScreen)
		{
			case GameScreenEnum.MainMenu:
			{
				goBackHere = GameScreenEnum.MainMenu;
			}
			break;
			
			case GameScreenEnum.PuzzleComplete:
			{
				goBackHere = Globals.GetProperLevelSelectScreen();
			}
			break;
		}
	}
	
	public void OnReceivedInput( FirebrandTouch touch )
	{		
		// The slide-out happens in any touch phase while stickers are selected and one is being
		// manipulated. Separately, a touch that begins saves the stickers currently on the field.
		if(StickerEditor.selectedStickers.Count != 0 && StickerInputManager.isManipulatingSticker)
		{
			MoveOutOfScene();
		}
		
		if(touch.phase == FirebrandTouchPhase.Began)
			StickerEditor.SaveStickersCurrentlyOnField();
	}
	
	public void ExecuteButtonAction()
	{
		StickerEditor.selectedStickers.Clear();
		GameManager.SetPrimaryGameScreen(goBackHere);
	}
	
	public void MoveOutOfScene()
	{
		// The target is 50 units below the current local y, at 950 units per second. MoveIntoScene
		// instead returns to the fixed local y of -88.
		iTween.MoveTo(gameObject, iTween.Hash("position", new Vector3(gameObject.transform.localPosition.x, gameObject.transform.localPosition.y - 50, gameObject.transform.localPosition.z),
											  "speed", 950f,
											  "easetype", iTween.EaseType.linear,
											  "islocal", true));
	}
	
	public void MoveIntoScene()
	{
		iTween.MoveTo(gameObject, iTween.Hash("position", new Vector3(gameObject.transform.localPosition.x, -88, gameObject.transform.localPosition.z),
											  "speed", 950f,
											  "easetype", iTween.EaseType.linear,
											  "islocal", true));
	}
}

public class PostFacebookInputProcessor : MonoBehaviour
{
	/// <summary>
	/// Used only to read whether the camera button has an operation in progress, which blocks
	/// posting.
	/// </summary>
	private CameraButtonInputProcessor etceteraObject;
	private FacebookIntegration peldelinFBIntegration;
	private WWW oauth;
	
	private void Start()
	{
		GameObject launchManager = GameObject.Find("GameLaunchManager");
		etceteraObject= GameObject.Find("CameraButton").GetComponent<CameraButtonInputProcessor>();		

		// If GameLaunchManager is missing, the integration stays null and the dialog callbacks are
		// not subscribed.
		if(launchManager != null)
		{			
			peldelinFBIntegration = launchManager.GetComponent<FacebookIntegration>();
			if(peldelinFBIntegration == null)
			{	
				enabled = false;	
				Debug.Log("Could not find FacebookIntegration script on GameLaunchManager!");
			}
			else
			{
				FacebookCallbacks.fbOnDialogDidComplete += DialogDComplete;
				FacebookCallbacks.fbOnDialogDidNotComplete += DialogDNComplete;
				FacebookCallbacks.fbOnDialogDidFail += DialogDFail;
			}
		}
	}
	/// <summary>
	/// Removing a handler that was never added has no effect on a C# event, so this is harmless
	/// when Start skipped the subscriptions.
	/// </summary>
	private void OnDestroy()
	{
		FacebookCallbacks.fbOnDialogDidComplete -= DialogDComplete;
		FacebookCallbacks.fbOnDialogDidNotComplete -= DialogDNComplete;
		FacebookCallbacks.fbOnDialogDidFail -= DialogDFail;
	}
	public void ExecuteButtonAction()
	{
		if(!etceteraObject.IsPerformingOperation)
		{
			// Off iPhone this posts straight to the wall. On iPhone it shows the wall dialog,
			// logging in first when needed.
			if(Application.platform != RuntimePlatform.IPhonePlayer)
			{
				peldelinFBIntegration.PostToFacebookWall();
			}
			else
			{
				if(peldelinFBIntegration.IsLoggedIntoFacebook)
				{
					peldelinFBIntegration.CreateAndShowPostToWallDialog();
				}
				else
				{
					//Logging in is needed!
					FacebookInterface.LoginFacebook(true);
					// The handler is added after login starts, and each such press adds another
					// copy.
					FacebookCallbacks.fbOnLogin += PostFacebookOnFacebookLogin;
				}		
			}
		}
	}
	
	public void PostFacebookOnFacebookLogin()
	{
		peldelinFBIntegration.CreateAndShowPostToWallDialog();
	}
	
	public void DialogDComplete()
	{
	}
	public void DialogDNComplete()
	{
	}	
	
	public void DialogDFail()
	{
	}
}

public class PostToAlbumDialogInputProcessor : MonoBehaviour
{
	public bool isYesButton;
	public GameObject OwningDialog;
	
	private void Start()
	{
		// Without an owning dialog the component disables itself and logs the object's name.
		if(OwningDialog == null)
		{
			Debug.Log("WTF were you thinking?  " + this.gameObject.name + " doesn't have an owner!");
			enabled = false;
		}
	}
	
	/// <summary>
	/// Both buttons run the same zoom-out, so isYesButton changes nothing here.
	/// </summary>
	public void ExecuteButtonAction()
	{
		if(isYesButton)
		{
		}
		
		ZoomOut();
	}
	
	private void ZoomOut()
	{
		// Plays whatever tween this object's ITweenBuddy holds. With no ITweenBuddy, nothing
		// happens.
		ITweenBuddy buddy = GetComponent<ITweenBuddy>();
		if(buddy != null)
		{
			buddy.CallITweenFunction();
		}
	}
	
	public void DestroyOwningDialog()
	{
		Destroy(OwningDialog);	
	}
}

public class RotateButtonInputProcessor : UnityEngine.MonoBehaviour {
	
	public void OnReceivedInput( FirebrandTouch touch )
	{
		if( touch.phase == FirebrandTouchPhase.Ended && StickerEditor.selectedStickers.Count == 0)
		{			
			StickerEditor.SetCurrentMode(StickerEditorModeEnum.Rotate);
			
			//set this button's graphic
			gameObject.GetComponent<PackedSprite>().PlayAnim("RotateSelected");
			
			//set all the other button's gfx
			UnityEngine.GameObject.Find( "ScaleButton" ).GetComponent<PackedSprite>().PlayAnim("ScaleUnselected");
			
			UnityEngine.GameObject.Find( "MoveButton" ).GetComponent<PackedSprite>().PlayAnim("MoveUnselected");
			
			UnityEngine.GameObject.Find( "EraseButton" ).GetComponent<PackedSprite>().PlayAnim("EraseUnselected");
		}
	}
}
