/*
 * Runs the losing ending scene from the vault. Only a successful "F" pickup, checked by Rooms
 * against the current room's treasures, queues the finale, and after narration ends the text is
 * replaced with the closing message.
 */
using UnityEngine;

public class EndGameDead : MonoBehaviour {

	public GUIText backgroundText;
	public GameObject roomsList;
	private Rooms rooms;
	public static Voice voice;
	public GameObject finale_audio;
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
			// isValidLink runs first, so other room keys still move the player and narrate, but
			// only F reaches the finale.
			if (rooms.isValidLink(newInputString) && "F".Equals(newInputString)) {
				Voice.addAudioToQueue(finale_audio);
				finishGameNow = true;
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
