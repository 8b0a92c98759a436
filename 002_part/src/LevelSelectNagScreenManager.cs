using UnityEngine;
#if UNITY_EDITOR
#endif


public class LevelSelectNagScreenManager : MonoBehaviour
{
    bool isPopupDeferred;

    GameObject NagDialogPrefab;

    public static bool CanShowPopup = false;

    void Start()
    {
        NagDialogPrefab = (GameObject)Resources.Load("GUI Prefabs/NagDialog");
        if (NagDialogPrefab == null)
        {
            Debug.LogError("Cannot find NagDialog prefab in GUI Prefabs!");
        }
    }

    public void OnLoadEffectComplete()
    {
        int highestLevel = GameSaveManager.WhatIsHighestLevel(GamePuzzleModeEnum.Story);
        isPopupDeferred = GameSaveManager.ShouldPlayUnlockAnimation(GamePuzzleModeEnum.Story);
        // Level at index 1 is "New!" so show nag on next swipe
        if ((highestLevel > 1 && !isPopupDeferred && CanShowPopup) || (highestLevel > 3 && CanShowPopup))
        {
            ShowPopup();
        }
        else if (highestLevel > 2 && isPopupDeferred && CanShowPopup)
        {
            string levelString = string.Format("Level_{0}", highestLevel);

            GameObject levelObject = GameObject.Find(levelString);

            if (levelObject != null)
            {
                levelObject.GetComponent<LevelInputProcessor>().LockFallCompleted += ShowPopupDelayed;
            }
        }

        CanShowPopup = false;
    }

    void OnPurchasedFromDialog(GameObject _closedObj)
    {
        Destroy(_closedObj);
        PeldelinGameUnlockPurchaseManager.AttemptGameUnlockPurchase();
    }

    public void ShowPopup()
    {
        GameObject sampleInstance = (GameObject)Instantiate(NagDialogPrefab);
        sampleInstance.transform.parent = GameManager.GetGameStageParentObject(GameStageParentObjectEnum.GuiOverlayParentObject).transform;
        sampleInstance.transform.localPosition = Vector3.back * 3.0f;
        sampleInstance.GetComponent<ITweenBuddy>().CallITweenFunction();
    }

    public void ShowPopupDelayed()
    {
        GameObject sampleInstance = (GameObject)Instantiate(NagDialogPrefab);
        sampleInstance.transform.parent = GameManager.GetGameStageParentObject(GameStageParentObjectEnum.GuiOverlayParentObject).transform;
        sampleInstance.transform.localPosition = Vector3.back * 3.0f;
        sampleInstance.GetComponent<ITweenBuddy>().ChangeITweenParameter("delay", 0.8f);
        sampleInstance.GetComponent<ITweenBuddy>().CallITweenFunction();
    }
}
