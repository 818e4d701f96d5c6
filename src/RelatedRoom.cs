/*
 * One exit from a room toward the room named by roomCode. Room.isValidPath reads its link and
 * treasure requirement and triggers its narration, and found switches its description once the
 * player has entered that room.
 */
using UnityEngine;

public class RelatedRoom : MonoBehaviour {

	private bool found;
	public string roomCode;
	public GameObject foundDescription;
	public GameObject unfoundDescription;
	public bool physicallyLinked;
	/// <summary>
	/// A value outside the treasure array's range, such as -1, means no treasure is needed.
	/// </summary>
	public int treasureIndexNeeded;
	public GameObject needTreasureDescription;
	public GameObject usingThisPath;
	private bool usedPathAtLeastOnce;
	
	// Use this for initialization
	void Start () {
		found = false;
		usedPathAtLeastOnce = false;
	}
	
	public void sayDescription() {
		if (found && foundDescription != null) {
			Voice.addAudioToQueue(foundDescription);
		} else if (!found && unfoundDescription != null) {
			Voice.addAudioToQueue(unfoundDescription);
		}
	}

	public void sayTakingPath() {
		if (usingThisPath != null) {
			Voice.addAudioToQueue(usingThisPath);
			// Marked only when a clip exists; Room narrates the path only while this is false.
			usedPathAtLeastOnce = true;
		}
	}

	public void sayNeedTreasure() {
		if (needTreasureDescription != null) {
			Voice.addAudioToQueue(needTreasureDescription);
		}
	}

	public void setFoundRoom() {
		found = true;
	}

	public bool getFoundRoom() {
		return found;
	}

	public bool usedPathBefore() {
		return usedPathAtLeastOnce;
	}
}
