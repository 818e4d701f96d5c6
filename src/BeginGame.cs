/*
 * Runs the main exploration scene. Each frame with a keypress stops narration and hands the key to
 * Rooms, which moves the player, picks up treasure or rejects the key. Rejected keys escalate
 * through three warning tiers, and the third sends the player back to the entrance. In the
 * entrance, and in room C before it is first left, basic warnings play instead. Frames with no key
 * and no narration count toward idle talk, and once room V has been entered and narration ends,
 * the "EndingAlive" scene loads.
 */
using UnityEngine;

public class BeginGame : MonoBehaviour {

	public GUIText backgroundText;
	public GameObject roomsList;
	public GameObject introduction;
	public GameObject instructions;
	public GameObject[] firstWarnings;
	public GameObject[] secondWarnings;
	public GameObject[] finalWarnings;
	public GameObject[] basicWarnings;
	public GameObject[] waitingTalk;

	private int badKeyPresses;
	private Rooms rooms;
	public static Voice voice;
	/// <summary>
	/// Each tier's count indexes its clip array, and the last clip repeats once the count passes
	/// the end: with two first warnings, the third first-tier warning replays firstWarnings[1].
	/// </summary>
	private int num1Warnings;
	private int num2Warnings;
	private int num3Warnings;
	private int numBasicWarnings;
	private int timeWithoutInput;
	private static int MAX_WAIT_TIME = 1000; //counted in frames while nothing is being said
	private int numWaitTalks;
	private bool loadEndingNext;

	// Use this for initialization
	void Start () {
		badKeyPresses = 0;
		num1Warnings = 0;
		num2Warnings = 0;
		num3Warnings = 0;
		numBasicWarnings = 0;
		numWaitTalks = 0;
		timeWithoutInput = 0;
		loadEndingNext = false;

		backgroundText.text = "You are playing Imogen's Mansion by Rowan Ashby.\nwww.rowanashby.example\n\n\nPress \"i\" for information.\n";
		// Queued before setStartingRoom so they play ahead of the entrance narration.
		Voice.addAudioToQueue(introduction);
		Voice.addAudioToQueue(instructions);

		rooms = (Rooms) roomsList.GetComponent("Rooms");
		rooms.setStartingRoom("E"); //E = entrance
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.inputString != null && Input.inputString != string.Empty) {
			Voice.stopAllAudio();
			timeWithoutInput = 0;

			string newInputString = Input.inputString.ToUpper();

			if ("I".Equals(newInputString)) {
				Voice.addAudioToQueue(instructions);
			} else {
				//Test room change
				string previousRoom = rooms.getCurrRoomString();
				// Also true for pickups, for re-entering the current room and for paths blocked by
				// a missing treasure; only an actual room change clears the miss count.
				if (rooms.isValidLink(newInputString)) {
					string currRoom = rooms.getCurrRoomString();
					if (!previousRoom.Equals(currRoom)) {
						badKeyPresses = 0;
						loadEndingNext = false;
						if ("V".Equals(currRoom))
						{
							loadEndingNext = true;
						}
					}
				} else if (!"E".Equals(rooms.getCurrRoomString()) &&
				           !("C".Equals(rooms.getCurrRoomString()) && rooms.isFirstTimeIn())) {
					badKeyPresses++;
					if (badKeyPresses == 1) {
						if (num1Warnings < firstWarnings.Length &&
						    firstWarnings[num1Warnings] != null) {
							Voice.addAudioToQueue(firstWarnings[num1Warnings]);
						} else if (firstWarnings[firstWarnings.Length - 1] != null) {
							Voice.addAudioToQueue(firstWarnings[firstWarnings.Length - 1]);
						}
						num1Warnings++;
					} else if (badKeyPresses == 2) {
						if (num2Warnings < secondWarnings.Length &&
						    secondWarnings[num2Warnings] != null) {
							Voice.addAudioToQueue(secondWarnings[num2Warnings]);
						} else if (secondWarnings[secondWarnings.Length - 1] != null) {
							Voice.addAudioToQueue(secondWarnings[secondWarnings.Length - 1]);
						}
						num2Warnings++;
					} else if (badKeyPresses >= 3) {
						if (num3Warnings < finalWarnings.Length &&
						    finalWarnings[num3Warnings] != null) {
							Voice.addAudioToQueue(finalWarnings[num3Warnings]);
						} else if (finalWarnings[finalWarnings.Length - 1] != null) {
							Voice.addAudioToQueue (finalWarnings[finalWarnings.Length - 1]);
						}
						num3Warnings++;
						rooms.returnToEntrance();
						badKeyPresses = 0;
						loadEndingNext = false;
					}
				} else if ("E".Equals(rooms.getCurrRoomString()) ||
				           ("C".Equals(rooms.getCurrRoomString()) && rooms.isFirstTimeIn())) {
					if (numBasicWarnings < basicWarnings.Length &&
					    basicWarnings[numBasicWarnings] != null) {
						Voice.addAudioToQueue(basicWarnings[numBasicWarnings]);
					} else if (basicWarnings[basicWarnings.Length - 1] != null) {
						Voice.addAudioToQueue(basicWarnings[basicWarnings.Length - 1]);
					}
					numBasicWarnings++;
				}
			}
		} else if (timeWithoutInput > MAX_WAIT_TIME) {
			if (numWaitTalks < waitingTalk.Length &&
			    waitingTalk[numWaitTalks] != null) {
				Voice.addAudioToQueue(waitingTalk[numWaitTalks]);
			} else if (waitingTalk.Length > 0 && waitingTalk[waitingTalk.Length - 1] != null) {
				Voice.addAudioToQueue(waitingTalk[waitingTalk.Length - 1]);
			}
			numWaitTalks++;
			timeWithoutInput = 0;
		} else {
			// Waiting for silence lets the vault narration finish before the ending scene loads.
			if (!Voice.stillTalking()) {
				if (loadEndingNext) {
					Application.LoadLevel("EndingAlive");
				} else {
					timeWithoutInput++;
				}
			}
		}
	}
}
