/*
 * Shows a one-off reward when the player keeps dragging a finger. OnReceivedInput counts Moved
 * touches and resets the count on Began or Ended. Update checks that count each frame. Past 20
 * moves, it spawns a particle effect and a SantaOnBalloons object under the menu GUI, and unlocks
 * an achievement. FinishedMoving(true) destroys that object so the reward can appear again.
 */
using UnityEngine;

public class BuntyInputProcessor : MonoBehaviour
{
    bool santaVisible = false;
    int moveCalls = 0;
    GameObject tempSanta;

    void Update()
    {
        // Example: a single drag that reports 21 Moved phases raises moveCalls to 21, so the
        // reward triggers on the next frame.
        if (moveCalls > 20)
        {
            if (!santaVisible)
            {
                // Set first so later frames don't spawn a second Santa while this one exists.
                santaVisible = true;

                GameObject effObj = Instantiate(PrefabLibrary.GetParticlePrefab(EffectEnum.GoodSpecialCollide)) as GameObject;
                effObj.transform.localPosition = new Vector3(0, -60, 200);

                tempSanta = Instantiate(Resources.Load("GUI Prefabs/SantaOnBalloons")) as GameObject;
                tempSanta.transform.parent = GameObject.Find("MenuGUI(Clone)").transform;
                // Santa is placed 2 units below the effect's world position, with a fixed local z
                // of -50.
                tempSanta.transform.localPosition = new Vector3(effObj.transform.position.x, effObj.transform.position.y - 2, -50);

                OpenFeintGameLogicManager.UnlockAchievement(OpenFeintAchievementEnum.StrokeTheBunty);
            }

            // The counter resets even while Santa is already visible, so a new 21-move drag is
            // needed after each trigger.
            moveCalls = 0;
        }
    }

    public void OnReceivedInput(FirebrandTouch touch)
    {
        if (touch.phase == FirebrandTouchPhase.Began)
        {
            moveCalls = 0;
        }
        else if (touch.phase == FirebrandTouchPhase.Moved)
        {
            moveCalls++;
        }
        else if (touch.phase == FirebrandTouchPhase.Ended)
        {
            moveCalls = 0;
        }
    }

    public void FinishedMoving(bool _isDone)
    {
        if (_isDone)
        {
            // This is the only place santaVisible is cleared, so no new Santa can appear until
            // this is called with true.
            Destroy(tempSanta);
            santaVisible = false;
        }
    }
}
