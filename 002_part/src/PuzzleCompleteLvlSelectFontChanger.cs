/*
 * Once ChangeText(true) is called, rewrites this object's text each frame with the localized
 * string for newText. The first child's text is rewritten too when that child has a TextMesh.
 */
using UnityEngine;

public class PuzzleCompleteLvlSelectFontChanger : MonoBehaviour {
	public string newText;
	public bool changeText;
	
	TextMesh textMesh;
	TextMesh dropShadowTextMesh;
	
	void Start() {
		textMesh = gameObject.GetComponent<TextMesh>();
		
		if(gameObject.transform.GetChild(0) != null) {
			dropShadowTextMesh = gameObject.transform.GetChild(0).gameObject.GetComponent<TextMesh>();
		}
	}
	
	public void ChangeText(bool _change) { changeText = _change; }
	
	void Update() {
		if(changeText) {
			string textToReturn = string.Format("{0}",LocalizationManager.GetLocalizedString(newText));
			textMesh.text = textToReturn;
			
			// A missing component tests false here, so a child without a TextMesh is skipped.
			if(dropShadowTextMesh) {
				dropShadowTextMesh.text = textToReturn;
			}
		}
	}
}
