/*
 * Runs an ending scene that starts in the vault. A valid "F" key is a treasure pickup, because F
 * is a treasure code and not a room code; it plays a finale that depends on the jewels, and the
 * closing text appears once narration ends. Any other valid key that leaves the player in room R
 * loads "EndingDead".
 */
using UnityEngine;

public class EndGameAlive : MonoBehaviour {

	public GUIText backgroundText;
	public GameObject roomsList;
	private Rooms rooms;
	public static Voice voice;
	public GameObject finale_audio;
	public GameObject finale_audio_jewels;
	public GameObject finale_audio_nojewels;
	public GameObject wrong_button_audio;
	private bool finishGameNow;

	// Use this for initialization
	void Start () {
		finishGameNow = false;
		backgroundText.text = "You are playing Imogen's Mansion by Rowan Ashby.\nwww.rowanashby.example\n\n\nPress \"i\" for information.\n";
		rooms = (Rooms) roomsList.GetComponent("Rooms");
		rooms.setStartingRoom("V"); //V = vault
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.inputString != null && Input.inputString != string.Empty) {
			Voice.stopAllAudio();
			string newInputString = Input.inputString.ToUpper();
			if (rooms.isValidLink(newInputString)) {
				if ("F".Equals(newInputString)) {
					// The flag is written by Rooms.isValidLink when treasure J is picked up;
					// GetInt returns 0 when it was never set.
					if (PlayerPrefs.GetInt("Have jewels") == 1) {
						Voice.addAudioToQueue(finale_audio_jewels);
					} else {
						Voice.addAudioToQueue(finale_audio_nojewels);
					}
					Voice.addAudioToQueue(finale_audio);
					finishGameNow = true;
				} else if ("R".Equals(rooms.getCurrRoomString())) {
					Application.LoadLevel ("EndingDead");
				}
			} else if (!"V".Equals(rooms.getCurrRoomString())) {
				Voice.addAudioToQueue(wrong_button_audio);
				rooms.sayRoomDescription();
			}
		} else {
			if (finishGameNow) {
				if (Voice.stillTalking() == false) {
					backgroundText.text = "Congratulations!\nYou finished Imogen's Mansion by Rowan Ashby.\nFeedback is welcome.\nwww.rowanashby.example\n";
				}
			}
		}
	}
}
