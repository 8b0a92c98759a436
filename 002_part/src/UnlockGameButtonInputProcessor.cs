/*
 * Starts the game unlock purchase when the button action runs.
 */
using UnityEngine;

public class UnlockGameButtonInputProcessor : MonoBehaviour 
{
    void ExecuteButtonAction()
    {
        PeldelinGameUnlockPurchaseManager.AttemptGameUnlockPurchase();
    }
}
