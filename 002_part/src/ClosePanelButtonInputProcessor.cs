/*
 * Toggles the level-select information panel when a touch ends on this button: it opens the panel
 * if it is closed and closes it if it is open, through the LevelSelectInformation component.
 */
using UnityEngine;

public class ClosePanelButtonInputProcessor : MonoBehaviour {

    GameObject LevelSelectBackground;
	// Use this for initialization
	void Start ()
    {
        // Found once by name in Start, so every later touch reuses this reference.
        LevelSelectBackground = GameObject.Find("LevelSelectBackground");
	}

    public void OnReceivedInput(FirebrandTouch touch)
    {
        if (touch.phase == FirebrandTouchPhase.Ended)
        {
            if (LevelSelectBackground.GetComponent<LevelSelectInformation>().PanelIsOpen == false)
            {
                LevelSelectBackground.GetComponent<LevelSelectInformation>().OpenPanel();
            }
            else
            {
                LevelSelectBackground.GetComponent<LevelSelectInformation>().ClosePanel();
            }
        }
    }
}
