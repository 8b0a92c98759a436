using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Routes pointer input to scene objects by raycasting through each camera and sending them
/// OnReceivedInput messages, tracking per finger which objects are held so they also get Entered
/// and Exited phases.
/// </summary>
public class InputManager : MonoBehaviour
{
    // The name of the method that the inputProcessingManager looks for when it sends input messages.
    private const string inputReceiverMethodName = "OnReceivedInput";
    // The cameras the input manager should use to cast rays to determine what is being selected.
    public Camera[] cameraArray;
    // Should we interpret Mouse input as if it were touch input?
    private static readonly bool usingMouseInput;
    // A static dictionary that keeps track of what game objects are currently being interacted with by finger id.
    private static Dictionary<int, List<GameObject>> activeInputObjects = new Dictionary<int, List<GameObject>>();
    // Used to determine mouse deltas when Mouse input is being emulated
    private static Vector2 lastFrameMousePosition;
    // Does this component ignore all inputs made to it?
    private static bool inputEnabled;
    private bool showActiveInputObjectWarnings;

    static InputManager()
    {
        lastFrameMousePosition = Vector2.zero;
        inputEnabled = true;
        // Mouse emulation is fixed on here and the field is readonly, so the touch branch in
        // Update is never taken.
        usingMouseInput = true;
    }

    private void Awake()
    {
        // With multitouch off, at most one finger is tracked, so activeInputObjects stays small.
        Input.multiTouchEnabled = false;
    }

    // Update is called once per frame
    private void Update()
    {
        if (inputEnabled)
        {
            if (usingMouseInput)
            {
                FirebrandTouch mouseTouch = null;
                if (Input.GetMouseButtonDown(0))
                {
                    mouseTouch = new FirebrandTouch(FirebrandTouchPhase.Began, lastFrameMousePosition, Input.mousePosition);
                }
                else if (Input.GetMouseButtonUp(0))
                {
                    mouseTouch = new FirebrandTouch(FirebrandTouchPhase.Ended, lastFrameMousePosition, Input.mousePosition);
                }
                else if (Input.GetMouseButton(0))
                {
                    // A held button with an identical position to last frame counts as Stationary,
                    // any movement as Moved.
                    mouseTouch = new FirebrandTouch(((lastFrameMousePosition.x == Input.mousePosition.x) && (lastFrameMousePosition.y == Input.mousePosition.y) ? FirebrandTouchPhase.Stationary : FirebrandTouchPhase.Moved), lastFrameMousePosition, Input.mousePosition);
                }

                if (mouseTouch != null)
                {
                    ProcessTouch(mouseTouch);
                }
                // Stored after processing so the next frame's delta is measured from this frame's
                // position.
                lastFrameMousePosition = Input.mousePosition;
            }
            else
            {
                foreach (var touch in Input.touches)
                {
                    ProcessTouch(touch);
                }
            }
        }
    }

    private void ProcessTouch(Touch touch)
    {
        ProcessTouch(new FirebrandTouch(touch));
    }

    private void ProcessTouch(FirebrandTouch touch)
    {
        List<GameObject> hitGameObjects = new List<GameObject>();
        List<GameObject> allHitGameObjects = new List<GameObject>();
        bool inputBlockerHit = false;
        foreach (Camera currentCamera in cameraArray)
        {
            hitGameObjects.Clear();
            inputBlockerHit = false;
            // Each camera is cast against independently; lists are reset per camera so hits never
            // carry over between cameras.
            RaycastHit[] hitResult = Physics.RaycastAll(currentCamera.ScreenPointToRay(new Vector3(touch.position.x, touch.position.y, 0f)), Mathf.Infinity, ~(1 << LayerMask.NameToLayer("Ignore Raycast")));
            foreach (RaycastHit hit in hitResult)
            {
                hitGameObjects.Add(hit.transform.gameObject);
            }


            // Sorting is skipped for zero or one hit since order cannot change.
            if (hitGameObjects.Count > 1)
            {
                hitGameObjects = SortGameObjectsByDistanceFromCamera(hitGameObjects, currentCamera);
            }

            // Everything behind the nearest InputBlocker is dropped, but the blocker itself stays
            // in the list and still receives input.
            for (int i = 0; i < hitGameObjects.Count; ++i)
            {
                if (hitGameObjects[i].GetComponent<InputBlocker>() != null)
                {
                    inputBlockerHit = true;
                    for (int j = hitGameObjects.Count - 1; j > i; j--)
                    {
                        hitGameObjects.RemoveAt(j);
                    }
                    break;
                }
            }

            // Send out any required on-touch notifications.
            foreach (GameObject inputObj in hitGameObjects)
            {
                if (inputObj != null)
                {
                    FirebrandTouch individualTouch = ProcessTouchForActiveInputObjects(touch, inputObj);
                    StartCoroutine(SendInputMessage(inputObj, individualTouch));
                }
            }
            allHitGameObjects.AddRange(hitGameObjects);

            // Break out so we don't get inputs going through the GUI into the UI.
            if (inputBlockerHit && currentCamera.GetComponent<InputBlocker>() != null)
            {
                break;
            }
        }

        // Send out off-touch notifications to any inputObjects that the user may have slid away from within the currentFingerId
        List<GameObject> exitedInputObjects;
        // Objects held by this finger but not hit through any camera this frame get an Exited
        // message; iterating backwards keeps indices valid while RemoveActiveInputObject shrinks
        // the list.
        if (activeInputObjects.TryGetValue(touch.fingerId, out exitedInputObjects))
        {
            for (int i = exitedInputObjects.Count - 1; i >= 0; --i)
            {
                GameObject exitedInputObject = exitedInputObjects[i];
                if (!allHitGameObjects.Contains(exitedInputObject))
                {
                    // Destroyed objects compare equal to null in Unity, so they are left in
                    // the list rather than messaged.
                    if (exitedInputObject != null)
                    {
                        RemoveActiveInputObject(touch.fingerId, exitedInputObject);
                        FirebrandTouch exitedInputObjectOldTouchTemplate = new FirebrandTouch(touch);
                        exitedInputObjectOldTouchTemplate.phase = FirebrandTouchPhase.Exited;
                        StartCoroutine(SendInputMessage(exitedInputObject, exitedInputObjectOldTouchTemplate));
                    }
                }
            }
        }
    }

    /// <summary>
    /// Returns a copy so changing the phase to Entered affects only this object's message, not the
    /// touch shared with other hits.
    /// </summary>
    private FirebrandTouch ProcessTouchForActiveInputObjects(FirebrandTouch touch, GameObject inputObject)
    {
        FirebrandTouch individualTouch = new FirebrandTouch(touch);
        switch (touch.phase)
        {
            case FirebrandTouchPhase.Began:
                AddActiveInputObject(touch.fingerId, inputObject);
                break;

            case FirebrandTouchPhase.Ended:
            case FirebrandTouchPhase.Canceled:
                RemoveActiveInputObject(touch.fingerId, inputObject);
                break;

            case FirebrandTouchPhase.Moved:
            case FirebrandTouchPhase.Stationary:
                List<GameObject> currentActiveObjectsWithFingerId;
                // A finger that slides onto an object without a Began there is registered now and
                // reported as Entered, so later frames report Moved or Stationary.
                if ((!activeInputObjects.TryGetValue(touch.fingerId, out currentActiveObjectsWithFingerId)) || !currentActiveObjectsWithFingerId.Contains(inputObject))
                {
                    // The touch didn't officially "begin" here, set its phase to "entered".
                    AddActiveInputObject(touch.fingerId, inputObject);
                    individualTouch.phase = FirebrandTouchPhase.Entered;
                }
                break;
        }
        return individualTouch;
    }

    private void AddActiveInputObject(int fingerId, GameObject activeInputObj)
    {
        List<GameObject> currentActiveObjectsWithFingerId;
        if (!activeInputObjects.TryGetValue(fingerId, out currentActiveObjectsWithFingerId))
        {
            currentActiveObjectsWithFingerId = new List<GameObject>();
            activeInputObjects.Add(fingerId, currentActiveObjectsWithFingerId);
        }
        if (!currentActiveObjectsWithFingerId.Contains(activeInputObj))
        {
            currentActiveObjectsWithFingerId.Add(activeInputObj);
        }
        // We shouldn't score the same touch two nearly concurrent times.
        else if (showActiveInputObjectWarnings)
        {
            Debug.LogWarning("Attempted to AddActiveInputObject a touch/object combination that was already contained in activeInputObjects");
        }
    }

    private void RemoveActiveInputObject(int fingerId, GameObject activeInputObj)
    {
        List<GameObject> currentActiveObjectsWithFingerId;
        if (activeInputObjects.TryGetValue(fingerId, out currentActiveObjectsWithFingerId) && currentActiveObjectsWithFingerId.Contains(activeInputObj))
        {
            currentActiveObjectsWithFingerId.Remove(activeInputObj);
            // Empty lists are removed so a finger with no held objects has no dictionary entry.
            if (currentActiveObjectsWithFingerId.Count == 0)
            {
                activeInputObjects.Remove(fingerId);
            }
        }
        // We shouldn't have expected the object to already not be a part of the finger's activeObject list.
        else if (showActiveInputObjectWarnings)
        {
            Debug.LogWarning("Attempted to RemoveActiveInputObject a touch/object combination that was not contained in activeInputObjects");
        }
    }

    /// <summary>
    /// Insertion sort by absolute z distance only, ignoring x and y; ties keep their hit order
    /// because insertion happens before the first strictly farther object.
    /// </summary>
    private List<GameObject> SortGameObjectsByDistanceFromCamera(List<GameObject> gameObjectList, Camera camera)
    {
        List<GameObject> sortedGameObjects = new List<GameObject>();

        foreach (GameObject currentGameObject in gameObjectList)
        {
            int orderIndex = sortedGameObjects.Count;
            float currentDistanceFromCamera = Mathf.Abs(currentGameObject.transform.position.z - camera.transform.position.z);
            // Insert the valued in numerical order.
            for (int i = 0; i < sortedGameObjects.Count; ++i)
            {
                if (currentDistanceFromCamera < Mathf.Abs(sortedGameObjects[i].transform.position.z - camera.transform.position.z))
                {
                    orderIndex = i;
                    break;
                }
            }
            sortedGameObjects.Insert(orderIndex, currentGameObject);
        }
        return sortedGameObjects;
    }


    /// <summary>
    /// Each message is delayed to the end of the frame, so a Began and Ended in one frame are
    /// delivered after the frame's other processing.
    /// </summary>
    private IEnumerator SendInputMessage(GameObject inputObject, FirebrandTouch touch)
    {
        // Added a wait for a frame because the Level Editor cant do its processing quickly enough to support two inputs within one
        // frame update, and currently the only two inputs that we need are a mouse LeftDown and LeftUp that occur within one frame.
        // It would actually be quite dangerous if they were in any way processed occur within the same update.
        yield return new WaitForEndOfFrame();

        if (inputObject != null)
        {
            inputObject.SendMessage(inputReceiverMethodName, touch, SendMessageOptions.DontRequireReceiver);
        }
    }

    /// <summary>
    /// Takes effect from the next Update; messages already queued by SendInputMessage are still
    /// delivered.
    /// </summary>
    public static void SetInputEnabled(bool _inputEnabled)
    {
        inputEnabled = _inputEnabled;
    }
}


public class FirebrandTouch
{
    public int fingerId;
    public Vector2 position;
    public Vector2 deltaPosition;
    public float deltaTime;
    public int tapCount;
    public FirebrandTouchPhase phase;

    public FirebrandTouch() { }

    public FirebrandTouch(Touch touch)
    {
        fingerId = touch.fingerId;
        position = touch.position;
        deltaPosition = touch.deltaPosition;
        deltaTime = touch.deltaTime;
        tapCount = touch.tapCount;
        phase = (FirebrandTouchPhase)touch.phase;
    }

    public FirebrandTouch(FirebrandTouch touch)
    {
        fingerId = touch.fingerId;
        position = touch.position;
        deltaPosition = touch.deltaPosition;
        deltaTime = touch.deltaTime;
        tapCount = touch.tapCount;
        phase = touch.phase;
    }

    /// <summary>
    /// deltaTime and tapCount stay at zero for mouse touches.
    /// </summary>
    public FirebrandTouch(FirebrandTouchPhase mousePhase, Vector2 lastMousePos, Vector2 curMousePos)
    {
        fingerId = -1; // Unity's reserved -1 fingerId for mouse.
        position = curMousePos;
        deltaPosition = (curMousePos - lastMousePos);
        phase = mousePhase;
    }
}
