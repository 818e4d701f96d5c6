/*
 * Holds one room's narration clips, treasures and exits, and answers Rooms about moves and
 * pickups. The "you're in" and description clips are chosen by numVisits, which counts departures,
 * and the last clip repeats once they run out. isValidPath decides a move from the first exit that
 * matches the target code, and narrates the path or the missing treasure as it does so.
 */
using UnityEngine;

public class Room : MonoBehaviour
{
	public string roomCode;
	public string roomName;
	public GameObject[] description;
	public GameObject[] youreIn;
	public GameObject[] relatedRooms;
	public GameObject[] treasures;
	/// <summary>
	/// Incremented by visitedRoom when Rooms moves the player out, so it stays 0 for the whole
	/// first stay; Rooms.isFirstTimeIn relies on this.
	/// </summary>
	public int numVisits;

	void Start() {
		numVisits = 0;
	}

	public void sayYourein() {
		// Example: with three clips and numVisits 5, youreIn[2] is used.
		if (numVisits < youreIn.Length && youreIn[numVisits] != null) {
			Voice.addAudioToQueue(youreIn[numVisits]);
		} else if (youreIn.Length != 0 && youreIn[youreIn.Length - 1] != null) {
			Voice.addAudioToQueue(youreIn[youreIn.Length - 1]);
		}
	}

	public void sayDescription() {
		if (numVisits < description.Length && description[numVisits] != null) {
			Voice.addAudioToQueue(description[numVisits]);
		} else if (description.Length != 0 && description[description.Length - 1] != null) {
			Voice.addAudioToQueue(description[description.Length - 1]);
		}
	}

	public void sayTreasures() {
		for (int i = 0; i < treasures.Length; i++) {
			Treasure treasure = (Treasure) treasures[i].GetComponent("Treasure");
			if (treasure.foundTreasure() == false) {
				treasure.sayTreasureDescription();
			}
		}
	}

	public int isValidPath(string toRoom, bool[] treasuresFound) {
		for (int i = 0; i < relatedRooms.Length; i++) {
			RelatedRoom next = (RelatedRoom) relatedRooms[i].GetComponent("RelatedRoom");
			if (next.roomCode.Equals(toRoom)) //Found what you're looking for
			{
				if (next.physicallyLinked == true) { //Possible
					// A treasureIndexNeeded outside treasuresFound, e.g. -1, makes this a path
					// that needs no treasure.
					if (next.treasureIndexNeeded >= 0 &&
					    next.treasureIndexNeeded < treasuresFound.Length) { //Possible, is there treasure?
						if (treasuresFound[next.treasureIndexNeeded] == true) { //Valid
							if (!next.usedPathBefore())
								next.sayTakingPath();
							return (int) Rooms.PathOptions.Valid;
						} else { //Not valid currently
							next.sayNeedTreasure();
							return (int) Rooms.PathOptions.NotValidCurrently;
						}
					} else { //Valid, no treasure
						if (!next.usedPathBefore())
							next.sayTakingPath();
						return (int) Rooms.PathOptions.Valid;
					}
				} else
					return (int) Rooms.PathOptions.Impossible;
			}
		}
		return (int) Rooms.PathOptions.Impossible;
	}
	
	public int pickUpTreasure(string itemCode) {
		int foundIndex = -1;
		// Matches by code whether or not the treasure was already found, so a repeated pickup
		// replays its clip. Returns that treasure's index, or -1 if none matches.
		for (int i = 0; i < treasures.Length && foundIndex < 0; i++) {
			Treasure currTreasure = (Treasure) treasures[i].GetComponent("Treasure");
			if (currTreasure.codeName.Equals(itemCode)) {
				currTreasure.pickUpTreasure();
				foundIndex = currTreasure.treasureIndex;
			}
		}
		return foundIndex;
	}

	public void visitedRoom() {
		numVisits++;
	}

	public void setFoundRoom(string foundRoomCode) {
		for (int i = 0; i < relatedRooms.Length; i++) {
			RelatedRoom next = (RelatedRoom) relatedRooms[i].GetComponent("RelatedRoom");
			if (next.roomCode.Equals(foundRoomCode)) {
				next.setFoundRoom();
			}
		}
	}
}
