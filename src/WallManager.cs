/*
 * Records where each wall block stands shortly after start, and on revive puts every block back
 * there with fixed rotations, undoing blocks moved away after a hit.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class WallManager : MonoBehaviour {
	public List<GameObject> topBlocks;
	public List<GameObject> bottomBlocks;
	public List<GameObject> leftBlocks;
	public List<GameObject> rightBlocks;
	private List<Vector3> topPositions;
	private List<Vector3> bottomPositions;
	private List<Vector3> leftPositions;
	private List<Vector3> rightPositions;

	void OnEnable() {
		GameEventManager.GameRevived += InitWalls;
	}

	void OnDisable() {
		GameEventManager.GameRevived -= InitWalls;
	}
	void Start () {
		topPositions = new List<Vector3> ();
		bottomPositions = new List<Vector3> ();
		leftPositions = new List<Vector3> ();
		rightPositions = new List<Vector3> ();
		StartCoroutine (GetInitialPositions ());
	}

	/// <summary>
	/// Positions are captured one second after Start, so a revive restores where the blocks stood
	/// at that moment. One loop over topBlocks.Count indexes all four lists, so each list needs at
	/// least that many blocks.
	/// </summary>
	IEnumerator GetInitialPositions() {
		yield return new WaitForSeconds (1f);
		for (int i = 0; i < topBlocks.Count; i++) {
			topPositions.Add(topBlocks [i].transform.position);
			bottomPositions.Add(bottomBlocks [i].transform.position);
			leftPositions.Add(leftBlocks [i].transform.position);
			rightPositions.Add(rightBlocks [i].transform.position);
		}
	}

	/// <summary>
	/// Depends on GetInitialPositions having filled the position lists first. Top and bottom blocks
	/// return to a 90° z-rotation, and side blocks return to 0°.
	/// </summary>
	void InitWalls () {
		for (int i = 0; i < topBlocks.Count; i++) {
			topBlocks [i].transform.position = topPositions[i];
			topBlocks [i].transform.localRotation = Quaternion.Euler(new Vector3(0f, 0f, 90f));
			bottomBlocks [i].transform.position = bottomPositions [i];
			bottomBlocks [i].transform.localRotation = Quaternion.Euler(new Vector3(0f, 0f, 90f));
			leftBlocks [i].transform.position = leftPositions [i];
			leftBlocks [i].transform.localRotation = Quaternion.Euler(new Vector3(0f, 0f, 0f));
			rightBlocks [i].transform.position = rightPositions [i];
			rightBlocks [i].transform.localRotation = Quaternion.Euler(new Vector3(0f, 0f, 0f));
		}
	}
}
