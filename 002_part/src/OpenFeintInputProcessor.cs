/*
 * Button action that opens the dashboard through OpenFeintGameLogicManager.
 */
using UnityEngine;

public class OpenFeintInputProcessor : MonoBehaviour
{
	public void ExecuteButtonAction()
	{
		OpenFeintGameLogicManager.LaunchDashboard();
	}
}
