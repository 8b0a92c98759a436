/*
 * Keeps this object's TextMesh, and the first child's TextMesh when one is found, showing the
 * localized "Audio" label followed by "On" or "Off" from AudioManager.Muted, rebuilding the string
 * in Awake and again every frame.
 */
using UnityEngine;

public class AudioTextHandler : MonoBehaviour
{
    private TextMesh textMesh;
    private TextMesh dropShadowTextMesh;

	private void Awake()
	{
		this.textMesh = this.gameObject.GetComponent<TextMesh>();
		if (this.gameObject.transform.GetChild(0) != null)
        {
			this.dropShadowTextMesh = this.gameObject.transform.GetChild(0).gameObject.GetComponent<TextMesh>();
        }
        this.UpdateText();
	}
	
	private void Update()
    {
		this.UpdateText();
	}

    
    private void UpdateText()
    {
        string text = string.Format("{0} {1}", LocalizationManager.GetLocalizedString("Audio"), 
			AudioManager.Muted ? LocalizationManager.GetLocalizedString("Off") : LocalizationManager.GetLocalizedString("On"));
        this.textMesh.text = text;
		if (this.dropShadowTextMesh)
		{
        	this.dropShadowTextMesh.text = text;
		}
    }
}
