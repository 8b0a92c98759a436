/*
 * Moves the object every frame, in the editor as well, along velocity's direction at speed units
 * per second. When its x position passes ±loopThreshold, the object wraps to the other side.
 */
using UnityEngine;

[ExecuteInEditMode]
public class CloudScroller : MonoBehaviour
{
    public Vector3 velocity;
    public float speed;

    public float loopThreshold;

    void Start()
    {
        // Normalizing means speed alone sets the rate and velocity only gives the direction.
        velocity.Normalize();
    }

	// Update is called once per frame
	void Update () 
    {
        Vector3 movePos = gameObject.transform.localPosition;
        movePos += velocity * Time.deltaTime * speed;

        if (Mathf.Abs(movePos.x) > loopThreshold)
        {
            // Example: with a threshold of 100, x = 101 becomes -99.99, just inside the far edge
            // so it does not flip back on the next frame.
            movePos.x *= -0.99f;
        }

        gameObject.transform.localPosition = movePos;
	}
}
