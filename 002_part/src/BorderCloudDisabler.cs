/*
 * Keeps each border cloud active, with its children, only if its grid position matches a trapdoor
 * listed for the current level in the design config. This check runs once at start.
 */
using UnityEngine;

public class BorderCloudDisabler : MonoBehaviour {
	[System.Serializable]
	public class CloudData {
		public GameObject cloudObj;
		public int trapdoorLocationX;
		public int trapdoorLocationY;
	}
	
	public CloudData[] cloudList;
		
	void Start() {
		Vector2[] trapdoors = (Vector2[])DesignConfigValues.levelConfigValuesDictionary["TrapdoorLocations" + Puzzle.CurrentLevelAsString];

		bool active;
		Vector2 newVec2;
		foreach(CloudData curItem in cloudList) {
			active = false;
			foreach(Vector2 item in trapdoors) {
				newVec2.x = curItem.trapdoorLocationX;
				newVec2.y = curItem.trapdoorLocationY;
				
				// The trapdoor positions are compared as Vector2 values, so the integer cloud
				// coordinates must equal the configured ones.
				if(newVec2 == item) {
					active = true;
					break;
				}
			}
			
			// A cloud with no matching trapdoor stays false and is hidden, so an empty trapdoor
			// list hides every cloud.
			curItem.cloudObj.SetActiveRecursively(active);
		}
	}
}
