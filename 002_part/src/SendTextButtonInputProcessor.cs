/*
 * Start and the finished-touch handler both have empty bodies, so presses here do nothing.
 */
using UnityEngine;

public class SendTextButtonInputProcessor : MonoBehaviour
{
    public void Start()
    {

    }

    public void OnReceivedInput(FirebrandTouch touch)
    {
        if (touch.phase == FirebrandTouchPhase.Ended)
        {

        }
    }
}
