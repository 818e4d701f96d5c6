/*
 * One item the player can pick up: pickUpTreasure plays its clip and sets found, and Room stops
 * describing it once found. treasureIndex selects its slot in Rooms.treasuresFound.
 */
using UnityEngine;

public class Treasure : MonoBehaviour {

	private bool found;
	public int treasureIndex;
	public string codeName;
	public string fullName;
	public GameObject description;
	public GameObject pickUpAudio;

	// Use this for initialization
	void Start () {
		found = false;
	}

	public void sayTreasureDescription() {
		if (description != null) {
			Voice.addAudioToQueue(description);
		}
	}

	public void pickUpTreasure() {
		if (pickUpAudio != null) {
			Voice.addAudioToQueue(pickUpAudio);
		}
		found = true;
	}

	public bool foundTreasure() {
		return found;
	}
}
