/*
 * Runs the main menu's button entrance. On the first open in the process, the buttons start
 * collapsed and pop in when the load effect completes, while later opens hide the loading text.
 * The static hasOpenedBefore flag carries that state between menu loads. The stickerbook button,
 * found by the name Editor, appears only once the save says a sticker is unlocked or it has shown
 * before.
 */
using UnityEngine;

public class MainMenuStartup : MonoBehaviour {
	public static bool hasOpenedBefore = false;
	public bool exitGUIisPrompted { get; set; }
	GameObject stickerbookBtn;
	GameObject transitoryLoadingImg;
	GameObject[] menuButtons;

	#region UNITY_METHODS

	void Awake() {
		// you dont want Exit on ipad!
		if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android
		    || Application.platform == RuntimePlatform.OSXWebPlayer || Application.platform == RuntimePlatform.WindowsWebPlayer)
			GameObject.Find("ExitButton").SetActiveRecursively(false);
		// Awake expects an object tagged GUI Buttons and named Editor; without one, stickerbookBtn
		// stays null.
		menuButtons = GameObject.FindGameObjectsWithTag("GUI Buttons");
		transitoryLoadingImg = GameObject.Find("TransitoryLoadingText");
		if (transitoryLoadingImg == null) {
			Debug.LogError("Did not find transitory loading image");
		}
		foreach (GameObject guiButton in menuButtons) {
			if (guiButton.name == "Editor") {
				stickerbookBtn = guiButton;
			}
		}
		if (hasOpenedBefore)
			transitoryLoadingImg.SetActiveRecursively(false);
		else {
			foreach (GameObject gui in menuButtons) {
				// Vector3.forward is (0,0,1), which flattens each button in x and y until it
				// appears.
				gui.transform.localScale = Vector3.forward;
			}
		}
		if (!GameSaveManager.HasStickerbookButtonAppeared()) {
			stickerbookBtn.transform.localScale = Vector3.forward;
		}
		else {
			stickerbookBtn.GetComponent<ButtonAppearer>().ShouldAppear(hasOpenedBefore);
		}
	}
	
	// Use this for initialization
	void Start () {
	}

	#endregion

	void OnLoadEffectComplete() {
		MakeButtonsAppear();
		if (!hasOpenedBefore) {
			hasOpenedBefore = true;
		}
	}

	#region MENU_BUBBLE_METHODS

	void MakeButtonsAppear() {
		foreach (GameObject guiButton in menuButtons) {
			if (guiButton != stickerbookBtn) {
				// This runs before hasOpenedBefore is set, so the first open passes true and later
				// opens pass false.
				guiButton.GetComponent<ButtonAppearer>().SetIsAppeared(!hasOpenedBefore);
			}
		}
		CheckForStickerbookFirstAppear();
	}

	// Checks if doing level implies that stickerbook button needs to be visible
	private void CheckForStickerbookFirstAppear() {
		bool ans = GameSaveManager.HasFirstStickerBeenUnlocked() || GameSaveManager.HasStickerbookButtonAppeared();
		if (ans) {
			if (!GameSaveManager.HasStickerbookButtonAppeared()) {
				// The particle plays only on the stickerbook button's first appearance.
				GameObject particle = (GameObject)Instantiate(PrefabLibrary.GetParticlePrefab(EffectEnum.GoodSpecialCollide));
				particle.transform.position = stickerbookBtn.transform.position;
			}
			GameSaveManager.StickerbookEnabled();
		}
		stickerbookBtn.GetComponent<ButtonAppearer>().SetIsAppeared(ans);
	}

	#endregion
}
