using UnityEngine;

/// <summary>
/// These instance methods are reached by name as tween completion callbacks. VisuallySwirlTiles
/// adds this component so "DestroyMyGameObject" has a receiver.
/// </summary>
public class CallbackHelper : MonoBehaviour
{
    /// <summary>
    /// Shows with the sound, used by the end of 
    /// GUIStateGamePlay.CreateNewLevel. This is a little hackish, so don't use it unless you 
    /// have a purpose for it!
    /// </summary>
    /// <param name="_clipToPlay">_clip to play.</param>
    public void ShowWithSound( AudioClipEnum _clipToPlay ) 
    {
        gameObject.renderer.enabled = true;
        AudioManager.PlaySFX( _clipToPlay );
    }

    /// <summary>
    /// Destroys my game object on callback
    /// </summary>
    public void DestroyMyGameObject()
    {
        DestroyObject( gameObject );
    }

    /// <summary>
    /// Disables my game object on callback
    /// </summary>
    public void DisableMyGameObject()
    {
        gameObject.SetActiveRecursively( false );
    }

    /// <summary>
    /// This only disables the hazard timer on the given object, which is used on tile copies. An
    /// object without that component is left unchanged.
    /// </summary>
    public static void DestroyGameplayComponent( GameObject _gameObject )
    {
        GameTileHazardExecutionTimer bvt = _gameObject.GetComponent< GameTileHazardExecutionTimer >(  );
        if ( bvt != null )
        {
            bvt.enabled = false;
        }
    }
}
