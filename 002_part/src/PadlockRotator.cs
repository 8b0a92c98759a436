/*
 * Animates a level's padlock opening and falling away. Start lifts the lock slightly and finds its
 * shackle and body child pivots. PlayUnlock is a coroutine: it disables input through the owning
 * scene's LevelSelectInformation, twists both pivots, then drops the lock. After 2.25 s it runs
 * PlayPoofAndScaleupLevelNum, which re-enables input when its scale tween completes. When the fall
 * ends, iTween calls DisableMyGameObjectParent. Both later steps act only while not every Story
 * level is unlocked and the unlock-all animation is not pending.
 */
using UnityEngine;
using System.Collections;

public class PadlockRotator : MonoBehaviour {

    GameObject shackleRotatorObj;
    GameObject bodyRotatorObj;
    public GameObject OwningSceneObject;

    void Start()
    {
        Vector3 locPos = transform.localPosition;
        // Raises the lock 0.24 local units above where it was placed.
        locPos.y += 0.24f;
        transform.localPosition = locPos;
        shackleRotatorObj = transform.FindChild("ShackleRotator").gameObject;

        if (shackleRotatorObj == null)
        {
            Debug.LogError("PadlockRotator: Could not find shackle rotator");
        }

        bodyRotatorObj = transform.FindChild("BodyRotator").gameObject;

        if (bodyRotatorObj == null)
        {
            Debug.LogError("PadlockRotator: Could not find body rotator");
        }
    }

    public IEnumerator PlayUnlock()
    {
        if (OwningSceneObject != null)
        {
            OwningSceneObject.GetComponent<LevelSelectInformation>().EnableInput(false);
        }

        float unlockTime = 1.5f;
        float fallTime = 1.7f;

        AudioManager.PlaySFX(AudioClipEnum.SFX_level_unlock);

        // Pushes the lock 2000 units along negative local z for the duration of the animation.
        transform.localPosition += new Vector3(0.0f, 0.0f, -2000.0f);
        

        iTween.RotateTo(shackleRotatorObj, iTween.Hash(
            "rotation", new Vector3(0,0,20),
            "time", unlockTime,
            "easetype", iTween.EaseType.easeOutBounce
            ));

        iTween.RotateTo(bodyRotatorObj, iTween.Hash(
            "rotation", new Vector3(0, 0, -15),
            "time", unlockTime,
            "easetype", iTween.EaseType.easeOutBounce
            ));

        // The fall begins only after the 1.5 s twist and lasts 1.7 s, so DisableMyGameObjectParent
        // is called on this object about 3.2 s after the unlock starts.
        iTween.MoveBy(gameObject, iTween.Hash(
            "amount", new Vector3(0,-500,0),
            "time", fallTime,
            "delay", unlockTime,
            "easetype", iTween.EaseType.easeInCubic,
            "oncomplete", "DisableMyGameObjectParent"));

        // The wait is 1.5 + 0.75 = 2.25 s, before the fall ends at 3.2 s, so the parent still
        // exists when the poof reads its position.
        yield return new WaitForSeconds(unlockTime+0.75f);

        PlayPoofAndScaleupLevelNum(); 
    }

    public void PlayPoofAndScaleupLevelNum()
    {
        //only do animated unlock if not all unlocked
        if (!GameSaveManager.AreAllLevelsUnlocked(GamePuzzleModeEnum.Story) && 
            !GameSaveManager.PlayUnlockAllLevelAnimation(GamePuzzleModeEnum.Story))
        {
            GameObject poofObj = Instantiate(PrefabLibrary.GetParticlePrefab(EffectEnum.GoodSpecialCollide)) as GameObject;
            poofObj.transform.position = gameObject.transform.parent.position;

            Vector3 scaleTo = new Vector3(0.85f, 0.85f, 0.85f);
            // The grandparent's first child shrinks to 0.85 after 0.5 s, over 0.25 s, and its
            // completion calls EnableInput(true) on OwningSceneObject.
            iTween.ScaleTo(gameObject.transform.parent.parent.GetChild(0).gameObject,
                    iTween.Hash("scale", scaleTo,
                                "delay", 0.5f,
                                "time", 0.25f,
                                "easetype", iTween.EaseType.linear,
                                 "oncompletetarget", OwningSceneObject,
                                "oncomplete", "EnableInput",
                                "oncompleteparams", true
                                ));

            // The poof is shifted 5 left, 2 down and 100 along negative z from the parent
            // position.
            poofObj.transform.position = new Vector3(poofObj.transform.position.x - 5.0f,
                                                    poofObj.transform.position.y - 2.0f,
                                                    poofObj.transform.position.z - 100.0f);

            // Any listener on the grandparent receives LockHasFallen; there is no error if none
            // exists.
            transform.parent.parent.SendMessage("LockHasFallen", SendMessageOptions.DontRequireReceiver);
        }
    }

    public void DisableMyGameObjectParent()
    {
        //only allow the parent object to disappear if the chain was locked
        if (!GameSaveManager.AreAllLevelsUnlocked(GamePuzzleModeEnum.Story) && 
            !GameSaveManager.PlayUnlockAllLevelAnimation(GamePuzzleModeEnum.Story))
        {
            // Destroying the parent also removes this padlock, which is its child.
            Destroy(gameObject.transform.parent.gameObject);
        }
    }
}
