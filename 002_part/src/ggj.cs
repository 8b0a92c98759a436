/*
 * GUI helpers for several screens. They cover a debug-only frame-rate readout, layout and press
 * scaling for paired cloud buttons, a timed credits scroll, hiding elements by puzzle mode, and a
 * nag purchase dialog. The camera button hides the options GUI at start and shows it on a tap.
 * When the image picker returns a path, the file is loaded as a texture and fitted onto the photo
 * background to suit the device orientation. Input is then re-enabled through OnOperationComplete.
 * Mail and picker results arrive as events that Start subscribes and OnDestroy removes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DevInfoPrinter : MonoBehaviour
{
	public GameObject fpsCounterPrefab;
	public GameObject versionNumberPrefab;
	
	private GUIText fpsCounter;
	private GUIText versionNumber;
	private string versionNumberValue = "GM";
	
	private void Awake()
	{
		// Outside debug builds the object removes itself and the text prefabs are never
		// instantiated.
		if(Debug.isDebugBuild == false)
			Destroy(gameObject);
		else
		{
			fpsCounter = ((GameObject)Instantiate(fpsCounterPrefab)).GetComponent<GUIText>();
			versionNumber = ((GameObject)Instantiate(versionNumberPrefab)).GetComponent<GUIText>();			
		}
	}

	private void Update()	
	{
		if(Debug.isDebugBuild == true)
		{
			// Frame rate is the reciprocal of the smoothed frame time; for example, 0.02 s gives
			// 50.
			fpsCounter.text = string.Format("FPS: {0}", 1.0f/Time.smoothDeltaTime);			
			versionNumber.text = string.Format("v1.0, {0}", versionNumberValue);			
		}
	}
}

[ExecuteInEditMode()]
public class CloudButtonHelper : MonoBehaviour
{
	public float buttonSize;
	public float spreadOffset;
	
	private void Awake()
	{
		// Needs at least three children in the order left button, right button, right-hand text.
		GameObject leftButton = gameObject.transform.GetChild(0).gameObject;
		GameObject rightButton = gameObject.transform.GetChild(1).gameObject;
		GameObject rightText = gameObject.transform.GetChild(2).gameObject;
		BoxCollider boxCollider = gameObject.GetComponent<BoxCollider>();
		Vector3 newScale;

		newScale = rightButton.transform.localScale;
		// Each button is twice as wide as it is tall; for example, buttonSize 4 gives 4 by 2.
		newScale.x = buttonSize;
		newScale.y = buttonSize * 0.5f;
		rightButton.transform.localScale = newScale;
		
		leftButton.transform.localScale = rightButton.transform.localScale;
		
		newScale = rightButton.transform.localPosition;
		newScale.x = spreadOffset;
		rightButton.transform.localPosition = newScale;
		
		newScale = leftButton.transform.localPosition;
		// The buttons sit mirrored at plus and minus spreadOffset on x.
		newScale.x = spreadOffset * -1;
		leftButton.transform.localPosition = newScale;
		
		if(boxCollider)
		{
			// The collider is replaced rather than resized. DestroyImmediate is needed because
			// ExecuteInEditMode also runs Awake in the editor, where Destroy is not allowed.
			DestroyImmediate(boxCollider);
		}
		
		boxCollider = gameObject.AddComponent<BoxCollider>();
		
		newScale = boxCollider.size;
		// The collider width spans both buttons. With buttons 4 wide centred at ±3, they reach
		// from -5 to 5, so 4 + 2×3 = 10.
		newScale.x = leftButton.transform.localScale.x + (spreadOffset*2);
		newScale.y = leftButton.transform.localScale.y;
		boxCollider.size = newScale;
		
		newScale = rightText.transform.localScale;
		// The text scale grows with buttonSize at 0.035 per unit times the universal font scale,
		// equal on x and y. The text sits buttonSize×0.03 below the centre.
		newScale.x = buttonSize * 0.035f * Firebrand3dText.UniversalFontScale;		
		newScale.y = newScale.x;
		rightText.transform.localScale = newScale;
		
		newScale = rightText.transform.localPosition;
		newScale.y = buttonSize * -0.03f;		
		rightText.transform.localPosition = newScale;
	}
}

[AddComponentMenu("Firebrand Custom/GUI/CloudButtonPressedVisuals")]
public class CloudButtonPressedVisuals : MonoBehaviour
{	
	private const float scaleAmount = 1.2f;
	private const float scaleTime = 0.075f;
	/// <summary>
	/// Captured on the first press or release, so the resting size is whatever the scale is then.
	/// Zero marks it as not yet captured.
	/// </summary>
	private Vector3 originalButtonSize = Vector3.zero;	
	
	private void UpdateButtonPressedVisualsOn()
	{
		iTween runningTween = GetComponent<iTween>();
		// While a tween not tagged button_scale is found on the object, the press effect does
		// nothing. GetComponent returns one iTween, so only that one is checked.
		if((runningTween != null) && 
		   (runningTween._name != "button_scale"))
		   {
		   	return;
		   }
		
		if(originalButtonSize == Vector3.zero)		
			originalButtonSize = gameObject.transform.localScale;
		
		// The pressed size is 1.2 times the resting size, reached in 0.075 s; for example, a scale
		// of 1 becomes 1.2.
		PerformScale(originalButtonSize*scaleAmount);
	}
	
	private void UpdateButtonPressedVisualsOff()
	{
		iTween runningTween = GetComponent<iTween>();
		if((runningTween != null) && 
		   (runningTween._name != "button_scale"))
		   {
		   	return;
		   }	
		
		if(originalButtonSize == Vector3.zero)		
			originalButtonSize = gameObject.transform.localScale;
		
		PerformScale(originalButtonSize);
	}
	
	private void PerformScale(Vector3 targetScale)
	{		
		iTween.ScaleTo(gameObject, targetScale, scaleTime);
		// Tags the tween that was just added, the last one on this object, so the checks above can
		// tell it apart from other tweens on this object.
		iTween[] tweens = GetComponents<iTween>();
		tweens[tweens.Length - 1]._name = "button_scale";
	}
}

public class CloseCreditsInputProcessor : MonoBehaviour
{
	public void OnReceivedInput(FirebrandTouch touch)
	{
		if(touch.phase == FirebrandTouchPhase.Ended)
		{
			GameManager.SetOverlayGameScreen(GameScreenEnum.Options);
		}
	}
}

public class CreditsReel : MonoBehaviour
{	
	private SimpleCreditsFileParser creditsFile;
	private IncidentalTextManager creditsText;
	private float delayBetweenCategories = 1.0f;
	private float delayBetweenNamesInCategory = 0.4f;
	private float categoryScale = 3.0f;
	private float nameScale = 2.0f;
	
	private void Start()
	{
		StartCoroutine(ExecuteCredits());
	}
	
	private IEnumerator ExecuteCredits()
	{
		float delay = 0.0f;
		// Text starts 10% below the view. After the subtraction, topViewPort holds the vector from
		// that start to 1.5 view heights up, a span of 1.6 heights, not an absolute position.
		Vector3 bottomViewPort = Camera.mainCamera.ViewportToWorldPoint(new Vector3(0.5f, -0.1f, 0.0f));
		Vector3 topViewPort = Camera.mainCamera.ViewportToWorldPoint(new Vector3(0.5f, 1.5f, 0.0f));
		topViewPort -= bottomViewPort;
		
		creditsFile = new SimpleCreditsFileParser("Peldelin_CreditsTxt");
		creditsText = new IncidentalTextManager(GameObject.Find("GuiOverlayParent"), "Text Mesh Prefabs");
		creditsText.TextEaseType = iTween.EaseType.linear;
		
		string[] categories = creditsFile.GetCategories();
		string[] names = null;

		// With no categories nothing is scheduled and the coroutine ends without returning to the
		// options screen.
		if(categories != null)
		{
			// The timing works like this: the title shows at 0, each category shows 0.4 s before
			// its first name, names are 0.4 s apart, and categories are 1 s apart. For one
			// category with two names, the title is at 0, the category at 1.0 and the names at 1.4
			// and 1.8. The legal heading then follows at 4.2 and its subtext at 4.6.
			creditsText.AddIncidentalFloatingText("CreditsCategoryText", LocalizationManager.GetLocalizedString("GameTitle"), bottomViewPort, topViewPort, 8.0f, (nameScale+2.0f)*Firebrand3dText.UniversalFontScale, delay);
			delay += delayBetweenCategories;
			for(int i = 0; i < categories.Length; i++)
			{
				names = creditsFile.GetNamesInCategory(categories[i]);
				// Stays 0, so every name is drawn at nameScale times the universal font scale.
				float incidentalScale = 0.0f;
				creditsText.AddIncidentalFloatingText("CreditsCategoryText", 
													  LocalizationManager.GetLocalizedString(categories[i]), 
													  bottomViewPort, 
													  topViewPort, 
													  8.0f, 
													  categoryScale*Firebrand3dText.UniversalFontScale,
													  delay);					   
				delay += delayBetweenNamesInCategory;
				
				foreach(string individual in names)
				{
					creditsText.AddIncidentalFloatingText("CreditsDeveloperText", 
														  LocalizationManager.GetLocalizedString(individual), 
														  bottomViewPort, 
														  topViewPort, 
														  8.0f, 
														  (nameScale+incidentalScale)*Firebrand3dText.UniversalFontScale, 
														  delay);
					
					delay += delayBetweenNamesInCategory;
				}
				delay += delayBetweenCategories;
			}
			
			delay += delayBetweenCategories;
			
			creditsText.AddIncidentalFloatingText("CreditsCategoryText", 
													  LocalizationManager.GetLocalizedString("Credits_Legal_Heading"), 
													  bottomViewPort, 
													  topViewPort, 
													  8.0f, 
													  2.5f*Firebrand3dText.UniversalFontScale,
													  delay);					
			delay += delayBetweenNamesInCategory;
			creditsText.AddIncidentalFloatingText("CreditsDeveloperText", 
													  LocalizationManager.GetLocalizedString("Credits_Legal_Sub"), 
													  bottomViewPort, 
													  topViewPort, 
													  8.0f, 
													  1.5f*Firebrand3dText.UniversalFontScale,
													  delay);
													  
			// Waits 7.5 s past the last scheduled line, 12.1 s in the example above, before
			// returning to the options overlay.
			yield return new WaitForSeconds(delay + 7.5f);
			GameManager.SetOverlayGameScreen(GameScreenEnum.Options);
		}
	}
}

public class DialogButtonEnabler : MonoBehaviour
{
	public GameObject[] buttonObjects;
	
	private void Start()
	{
	}
	
	private void SetButtonsEnabled(bool _enabled)
	{
		foreach(GameObject buttonObj in buttonObjects)
		{
			// RequireReceiver makes Unity log an error for any object with no EnableButton
			// handler.
			buttonObj.SendMessage("EnableButton", _enabled, SendMessageOptions.RequireReceiver);
		}
	}
}

public class DisableGUIElementForGameMode : MonoBehaviour
{
	public GamePuzzleModeEnum disableOnMode;
	public string messageToBroadcast;
	public GameStageParentObjectEnum broadcastingParent;
	
	private void Start()
	{
		// In the matching mode this object and its children are deactivated and the broadcast is
		// skipped. Otherwise a non-empty message goes to the chosen stage parent, and it is no
		// error if nothing handles it.
		if(disableOnMode == Puzzle.PuzzleMode)
		{
			gameObject.SetActiveRecursively(false);
		}
		else if(string.IsNullOrEmpty(messageToBroadcast) == false)
		{
			GameManager.GetGameStageParentObject(broadcastingParent).BroadcastMessage(messageToBroadcast, SendMessageOptions.DontRequireReceiver);
		}
	}
}

public class BackButtonInputProcessor : MonoBehaviour
{
	public void ExecuteButtonAction()
	{
		// Hides the options GUI that a tap on the camera button shows.
		GameObject.Find("EditorOptionsGUIFacebook").SetActiveRecursively(false);
	}
}

public class CameraButtonInputProcessor : MonoBehaviour {
	
	
	
	
	///////  INSTANCE VARIABLES  //////
	
	// File path of the picture taken
	private string imagePath;
	
	// True if the Device is in Landscape Mode
	private bool pictureIsLandscape;
	
	private Vector3 waterMarkOriginalPosition;
	
	/// <summary>
	/// Cleared by OnOperationComplete. PostFacebookInputProcessor reads it through
	/// IsPerformingOperation to skip posting while an operation runs.
	/// </summary>
	private bool isPerformingOperation;
	///////  PUBLIC VARIABLES  //////
	
	
	
	public bool takePhoto { get; set; }
	
	public bool email;   
	
	public bool save;
	
	public bool inProcessOfTakingAPhoto;

    // The object that contains the Background picture 
    public GameObject photoBackground;
	
	// The object that shows the EditorPanel
	public GameObject editorPanel;
	
	// The object that contains the Options Menu (Restart and Back Buttons)
	public GameObject menuButton;
	
	// The object that toggles the EditorPanel on and off
	public GameObject expandButton;
	
	public GameObject waterMark;
	
	private GameObject OptionsGUI;
	
	private EditorPanelInputProcessor panel;
	
	/// <summary>
	/// Most recently started instance, used by ImagePickerChoseImageStatic; it is null until some
	/// Start has run.
	/// </summary>
	private static CameraButtonInputProcessor instance = null;
	
	public bool IsPerformingOperation
	{
		get{ return isPerformingOperation;}
		set{ isPerformingOperation = value;}
	}
	
	
	
	///////  LIFESPAN FUNCTIONS  //////
	
		
	public void Start()
	{
		instance = this;
		// GameObject.Find skips inactive objects, so the reference is taken while the GUI is still
		// active and only then hidden.
		OptionsGUI = GameObject.Find("EditorOptionsGUIFacebook");
		OptionsGUI.SetActiveRecursively(false);
		photoBackground.active = false;
		waterMark.SetActiveRecursively(false);
		waterMarkOriginalPosition = waterMark.transform.localPosition;
		
		EtceteraManager.mailComposerFinished += mailComposerFinished;
		EtceteraManager.imagePickerChoseImage += imagePickerChoseImage;
		EtceteraManager.imagePickerCancelled += imagePickerCancelled;
		
	}
	
	public void Update()
	{
		// Face-up, face-down and unknown orientations leave the flag unchanged.
		if(Input.deviceOrientation == DeviceOrientation.LandscapeLeft || Input.deviceOrientation == DeviceOrientation.LandscapeRight){
        
			if(!pictureIsLandscape){
			
				pictureIsLandscape = true;
			
				
			}

		}else if(Input.deviceOrientation == DeviceOrientation.Portrait || Input.deviceOrientation == DeviceOrientation.PortraitUpsideDown){
			if(pictureIsLandscape){
				
				pictureIsLandscape = false;
				
	
			}
		}
	}
	
	
	private void OnReceivedInput( FirebrandTouch touch )
	{
		if(panel == null)
		{
			// The panel is looked up on the first input, from the ExpandButton object.
			panel = GameObject.Find("ExpandButton").GetComponent<EditorPanelInputProcessor>();	
		}
		if( touch.phase == FirebrandTouchPhase.Ended && StickerEditor.selectedStickers.Count == 0)
		{

			// Unlike Update, a tap treats every non-landscape orientation, including face up, as
			// portrait.
			if(Input.deviceOrientation == DeviceOrientation.LandscapeLeft || Input.deviceOrientation == DeviceOrientation.LandscapeRight){
		        
				pictureIsLandscape = true;
			
			}else{

				pictureIsLandscape = false;
			}
			

              	if(panel.PanelIsOpen)
		     	{
					panel.ClosePanel();		
				}
			OptionsGUI.SetActiveRecursively(true);
		}
	}
	
	public void CustomToggleGUIVisibility(bool _isVisible)
	{		
		// Showing shifts z by -1000 and hiding shifts it by +1000. Because the shift is relative,
		// show and hide calls must pair up to return an element to its start; for example, z 0
		// becomes 1000, then 0 again.
		float zPos = (_isVisible == true) ? -1000 : 1000;
		
		editorPanel = GameObject.Find("EditorPanel");
		if(editorPanel != null)
		{
			Vector3 newPos = editorPanel.transform.localPosition;
			newPos.z += zPos;
			editorPanel.transform.localPosition = newPos;
		}
		else
		{
			Debug.Log ("EditorPanel is null");	
		}
		
		if(OptionsGUI == null)
		{
			OptionsGUI = GameObject.Find("EditorOptionsGUIFacebook");	
		}
		Vector3 newPosSync = OptionsGUI.transform.localPosition;
		newPosSync.z += zPos;
		OptionsGUI.transform.localPosition = newPosSync;
	
		if(menuButton == null)
		{
			menuButton = GameObject.Find("OptionsMenu");	
		}
		newPosSync = menuButton.transform.localPosition;
		newPosSync.z += zPos;
		menuButton.transform.localPosition = newPosSync;		

	}
	
	
	
	///////  LOADED TEXTURE CALLBACKS  //////

	public delegate void EnablePhotoTaking();

	
	public void textureLoaded( Texture2D texture )
	{
		// Put the Options Menu away
		CloseOptionsMenu();
		Quaternion devRotation = photoBackground.transform.localRotation;
		
		// Landscape photos, and every non-iPhone platform, use the background's x and y scale as
		// the photo's x and z. They rotate by (90,90,270) and move the watermark 40 units down in
		// local x. Portrait swaps the scale axes, uses (0,90,270) and restores the watermark
		// position.
		if(pictureIsLandscape || Application.platform != RuntimePlatform.IPhonePlayer){
			photoBackground.transform.localScale = new Vector3(GameObject.Find("Background").transform.localScale.x,1, GameObject.Find("Background").transform.localScale.y);
			devRotation.eulerAngles = new Vector3(90,90,270);
			waterMark.transform.localRotation = devRotation;
			waterMark.transform.localPosition = new Vector3(waterMarkOriginalPosition.x - 40,waterMarkOriginalPosition.y,waterMarkOriginalPosition.z);
			photoBackground.transform.localRotation = devRotation;
		}else{
			photoBackground.transform.localScale = new Vector3(GameObject.Find("Background").transform.localScale.y,1, GameObject.Find("Background").transform.localScale.x);
			devRotation.eulerAngles = new Vector3(0,90,270);
			waterMark.transform.localRotation = devRotation;
			waterMark.transform.localPosition = waterMarkOriginalPosition;
			photoBackground.transform.localRotation = devRotation;
		}
			
        // Put the image onto the background
        pictureIsLandscape = false;
        photoBackground.renderer.material.mainTexture = texture;
		
		photoBackground.active = true;
 		

		
		// Input is re-enabled and the operation cleared. On iPhone the GUI is also shifted back
		// into view.
		OnOperationComplete();
		if(Application.platform == RuntimePlatform.IPhonePlayer)
		{
			CustomToggleGUIVisibility(true);
		}
        
	}
	
	
	
	///////  OPERATION COMPLETE CALLBACKS/LOAD FAILURE RESOLUTION  //////
	
	private void OnDestroy()
	{
		EtceteraManager.mailComposerFinished -= mailComposerFinished;
		EtceteraManager.imagePickerChoseImage -= imagePickerChoseImage;
		EtceteraManager.imagePickerCancelled -= imagePickerCancelled;		
	}
	
	private void CloseOptionsMenu()
	{
		OptionsGUI.SetActiveRecursively(false);
	}
	
	private IEnumerator LoadingOff()
	{
		// Clears the operation after one second, whatever the load outcome.
		yield return new WaitForSeconds(1.0f);
		OnOperationComplete();
	}
	
	private void OnOperationComplete()
	{
		isPerformingOperation = false;
		InputManager.SetInputEnabled(true);	
	}
	
	public void textureLoadFailed( string error )
	{
		// Reports the failure, brings the GUI back as textureLoaded does, then unblocks input after a
		// one second delay.
		EtceteraBinding.showAlertWithTitleMessageAndButton(LocalizationManager.GetLocalizedString("GUI_EditorCamera_TextureError_Title") , error, LocalizationManager.GetLocalizedString("OK"));
		Debug.Log("textureLoadFailed: " + error );
		if(Application.platform == RuntimePlatform.IPhonePlayer)
			CustomToggleGUIVisibility(true);
		StartCoroutine(LoadingOff());
	}
	
	public void OnDisable()
	{
		// Only the picker events are removed here. Start is their only subscriber, so they stay
		// off if the component is enabled again.
		EtceteraManager.imagePickerChoseImage -= imagePickerChoseImage;
		EtceteraManager.imagePickerCancelled -= imagePickerCancelled;
	}
	
	
	
	///////  CALLBACKS FROM NATIVE UI DIALOG INPUT  //////
	
	
	public void imagePickerCancelled()
	{		
		CustomToggleGUIVisibility(true);
		StartCoroutine(LoadingOff());
	}

	/// <summary>
	/// Entry point for callers with no instance reference; it needs Start to have run.
	/// </summary>
	public static void ImagePickerChoseImageStatic(string imagePath)
	{
		instance.imagePickerChoseImage(imagePath);
	}

	public void imagePickerChoseImage( string _imagePath )
	{	
		imagePath = _imagePath;
		
		StartCoroutine(EtceteraManager.textureFromFileAtPath(("file://" + imagePath), new EtceteraManager.EceteraTextureDelegate(textureLoaded), new EtceteraManager.EceteraTextureFailedDelegate(textureLoadFailed)));
		StartCoroutine(LoadingOff());
	}

	public void mailComposerFinished( string result )
	{		
		CustomToggleGUIVisibility(true);
		EtceteraBinding.showAlertWithTitleMessageAndButton(LocalizationManager.GetLocalizedString("GUI_EditorCamera_EmailFriend_Title") , result, LocalizationManager.GetLocalizedString("OK"));
		// Only the exact result "Sent" counts. The achievement needs at least one email, which
		// holds after the increment, and a past wall post.
		if(result == "Sent")
		{
			GameSaveManager.IncrementEmailsSent();
			if(GameSaveManager.GetEmailsSentCount() > 0 && GameSaveManager.HasUserEverPostedPicToFacebook())
			{
				OpenFeintGameLogicManager.UnlockAchievement(OpenFeintAchievementEnum.SendEmailAndFacebook);	
			}
		}
	}
}

public class EditorNagScreenManager : MonoBehaviour
{
	public static bool CanShowPopup;
	GameObject NagDialogPrefab;
	void Start()
	{
		// A missing prefab is only logged here, and ShowPopup then has nothing to instantiate.
		NagDialogPrefab = Resources.Load("GUI Prefabs/NagDialog") as GameObject;
		if(NagDialogPrefab == null)
		{
			Debug.LogError("Cannot find NagDialog prefab in GUI Prefabs!");	
		}
	}

	public void ShowPopup()
	{
		GameObject nagDialog = Object.Instantiate(NagDialogPrefab) as GameObject;
		
		// Searches direct children for one named Purchase and sets its tween's oncompletetarget to
		// this object. The search stops at the first match.
		for(int i = 0; i < nagDialog.transform.childCount; ++i)
		{
			Transform child = nagDialog.transform.GetChild(i);
			if(child.gameObject.name == "Purchase")
			{
				ITweenBuddy buddy = child.GetComponent<ITweenBuddy>();
				buddy.ChangeITweenParameter("oncompletetarget", gameObject, true);
				buddy.DebugHash();
				break;
			}
		}
		nagDialog.transform.parent = GameManager.GetGameStageParentObject(GameStageParentObjectEnum.GuiOverlayParentObject).transform;
		// Parented under the GUI overlay and placed 3 units along -z in that parent's local space.
		nagDialog.transform.localPosition = Vector3.back * 3.0f;	
		
		nagDialog.GetComponent<ITweenBuddy>().CallITweenFunction();
		
		
	}

	void OnPurchasedFromDialog(GameObject _closedObj)
	{
		// The closed dialog is destroyed before the unlock purchase starts.
		Destroy(_closedObj);
		PeldelinGameUnlockPurchaseManager.AttemptGameUnlockPurchase();
	}
}
