/*
 * Stacks the active buttons downward from topButton's position, 30 units apart.
 */
using UnityEngine;
public class OptionsButtonMover : MonoBehaviour
{
	public GameObject topButton;
	public GameObject[] buttonsToMove;
	
	void Start()
	{
		Vector3 newPlacement = topButton.transform.position;
		int numOnScreen = 0;
		
		foreach (GameObject button in buttonsToMove)
		{
			if (button.active) numOnScreen++;
		}
		
		if (numOnScreen > 3)
		{
			// With 4 active buttons, they land at topButton's y plus 15, -15, -45 and -75.
			newPlacement.y += 15;
		}

		foreach (GameObject button in buttonsToMove)
		{
			if (button.active)
			{
				button.transform.position = newPlacement;
				newPlacement.y -= 30;
			}
		}
	}
}
