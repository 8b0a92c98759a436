/*
 * Writes the current level number into this object's text mesh once at start.
 */
using UnityEngine;

public class LevelFontUpdater : MonoBehaviour {
	void Start() {
		gameObject.GetComponent<TextMesh>().text = "Level " + Puzzle.CurrentLevel;
	}
}
