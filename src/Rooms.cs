/*
 * Tracks the current room and the treasures collected, and turns each key from the scene scripts
 * into a move or a pickup. Room letters index roomsList through the roomIndex enum, so roomsList
 * must be ordered E, H, C, B, D, L, A, O, K, V, G, R. A move asks the current Room for a
 * PathOptions result. It then narrates a door, the new room and its exits, and marks the new room
 * as found in every room's exits.
 */
using UnityEngine;
using System;

public class Rooms : MonoBehaviour
{
	public GameObject[] roomsList;
	public GameObject door_opening;
	private Room currRoom;
	private int currRoomNum;
	/// <summary>
	/// Indexed by Treasure.treasureIndex, which must therefore be below MAX_NUM_TREASURES.
	/// </summary>
	private bool[] treasuresFound;
	private int MAX_NUM_TREASURES = 5;
	private string treasureCodes = "SPJTF";
	private string roomCodes = "EHCBDLAOKVGR";
	private enum roomIndex {E,H,C,B,D,L,A,O,K,V,G,R};

	public enum PathOptions {Impossible,NotValidCurrently,Valid}

	void Start() {
		treasuresFound = new bool[MAX_NUM_TREASURES];
		for (int i = 0; i < treasuresFound.Length; ++i) {
			treasuresFound[i] = false;
		}
	}

	public void setStartingRoom(string roomLetter) {
		currRoomNum = getRoomIndexNum(roomLetter);
		currRoom = (Room) roomsList[currRoomNum].GetComponent("Room");
		sayRoomInfo();
	}

	public void sayRoomInfo() {
		currRoom.sayYourein();
		currRoom.sayDescription();
		currRoom.sayTreasures();
		for (int i = 0; i < currRoom.relatedRooms.Length; i++) {
			RelatedRoom next = (RelatedRoom) currRoom.relatedRooms[i].GetComponent("RelatedRoom");
			next.sayDescription();
		}
	}

	public void sayRoomDescription() {
		currRoom.sayDescription();
	}

	/// <summary>
	/// Returns true for a same-room key, a valid move, a path blocked by a missing treasure and a
	/// successful pickup. It returns false for an impossible move, a treasure not in this room or
	/// an unknown key.
	/// </summary>
	public bool isValidLink(string newInputString) {
		//Test room change
		if (roomCodes.Contains(newInputString)) {
			return moveToNewRoom(newInputString);
		} else if (treasureCodes.Contains(newInputString)) {
			int foundIndex = currRoom.pickUpTreasure(newInputString);
			if (foundIndex >= 0) {
				treasuresFound[foundIndex] = true;
				if ("J".Equals(newInputString)) {
					// Persists the jewels flag so the EndingAlive scene can choose its finale.
					PlayerPrefs.SetInt("Have jewels", 1);
				}
				return true;
			}
		}
		return false;
	}
	
	private bool moveToNewRoom(string newRoomCode) {
		//Same room
		if (currRoom.roomCode.Equals(newRoomCode)) {
			sayRoomInfo();
			return true;
		}
		int pathState = currRoom.isValidPath(newRoomCode, treasuresFound);
		if (pathState == (int) PathOptions.Valid) {
			// Counted on the room being left, before currRoom changes, which ends that room's
			// first-time state.
			currRoom.visitedRoom();
			// Queued before sayRoomInfo so the door sound plays ahead of the new room's narration.
			Voice.addAudioToQueue(door_opening);
			int newRoomIndex = getRoomIndexNum(newRoomCode);
			currRoom = (Room) roomsList[newRoomIndex].GetComponent("Room");
			currRoomNum = newRoomIndex;
			sayRoomInfo();
			for (int i = 0; i < roomsList.Length; ++i) {
				Room next = (Room) roomsList[i].GetComponent("Room");
				next.setFoundRoom(newRoomCode);
			}
		} else if (pathState == (int) PathOptions.Impossible) {
			return false;
		}
		return true;
	}

	public void returnToEntrance() {
		currRoom = (Room) roomsList[(int) roomIndex.E].GetComponent("Room");
		currRoomNum = (int) roomIndex.E;
		sayRoomInfo();
	}

	/// <summary>
	/// Unknown letters fall back to the entrance index.
	/// </summary>
	private int getRoomIndexNum(string roomString) {
		if ("E".Equals(roomString)) {return (int) roomIndex.E;}
		else if ("H".Equals(roomString)) {return (int) roomIndex.H;}
		else if ("C".Equals(roomString)) {return (int) roomIndex.C;}
		else if ("B".Equals(roomString)) {return (int) roomIndex.B;}
		else if ("D".Equals(roomString)) {return (int) roomIndex.D;}
		else if ("L".Equals(roomString)) {return (int) roomIndex.L;}
		else if ("A".Equals(roomString)) {return (int) roomIndex.A;}
		else if ("O".Equals(roomString)) {return (int) roomIndex.O;}
		else if ("K".Equals(roomString)) {return (int) roomIndex.K;}
		else if ("V".Equals(roomString)) {return (int) roomIndex.V;}
		else if ("G".Equals(roomString)) {return (int) roomIndex.G;}
		else if ("R".Equals(roomString)) {return (int) roomIndex.R;}
		else {return (int) roomIndex.E;}
	}

	public string getCurrRoomString() {
		return currRoom.roomCode;
	}

	public bool haveTreasure(string treasureCodeName) {
		for (int i = 0; i < roomsList.Length; i++) {
			Room currRoom = (Room) roomsList[i].GetComponent("Room");
			for (int j = 0; j < currRoom.treasures.Length; ++j) {
				Treasure next = (Treasure) currRoom.treasures[j].GetComponent("Treasure");
				if (next.codeName.Equals(treasureCodeName)) {
					return next.foundTreasure();
				}
			}
		}
		return false;
	}

	public bool isFirstTimeIn() {
		return (currRoom.numVisits < 1);
	}

}
