/*
 * Slides the editor panel sideways with half-second tweens, and a finished touch toggles it open
 * or closed. The load-effect callback must run before any move, because it records the resting x
 * that both the open and close targets are computed from.
 */
using UnityEngine;

public class EditorPanelInputProcessor : MonoBehaviour 
{	
	private GameObject panel;
	private float originalXpos;
    private float offsetAmount = 100;
    public bool PanelIsOpen;
	
    public void Start()
	{
        panel = GameObject.Find("EditorPanel");
	}
	
	public void OnReceivedInput( FirebrandTouch touch )
	{
        if (touch.phase == FirebrandTouchPhase.Ended)
		{
			if(!PanelIsOpen){

				OpenPanel();
			}else{

				ClosePanel();
			}
		}
	}
	
	public void OnLoadEffectComplete()
	{
        originalXpos = panel.transform.position.x;   
        OpenPanel();
	}
	
    public void OpenPanel()
    {
        if (!PanelIsOpen)
        {
            // Opening aims 100 units left of the recorded x. For example, a resting x of 300 gives
            // 200. The flag is set even when the panel is already open, so repeated calls start no
            // new tween.
            iTween.MoveTo(panel.gameObject, iTween.Hash("position", new Vector3(originalXpos - offsetAmount, panel.transform.position.y, panel.transform.position.z),
					  										"time", .5f));	
        }

        PanelIsOpen = true;
    }

    public void ClosePanel()
    {
        if (PanelIsOpen)
        {
		    iTween.MoveTo(panel.gameObject, iTween.Hash("position", new Vector3(originalXpos, panel.transform.position.y, panel.transform.position.z),
					  		     						"time", .5f));	
        }

        PanelIsOpen = false;
    }
	
	
}
