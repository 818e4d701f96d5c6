/*
 * Plays narration clips one at a time through a static first-in first-out queue of up to 20
 * GameObjects, each with an audio component. addAudioToQueue plays a clip at once when idle with
 * nothing pending, and otherwise appends it. Update notices that a clip has finished, then on a
 * later frame plays the queue head and shifts the rest down.
 */
using UnityEngine;
using System.Collections;

public class Voice : MonoBehaviour {

	private static int MAX_CLIPS = 20;
	private static GameObject[] audioQueue;
	/// <summary>
	/// Index of the last queued clip; -1 means the queue is empty.
	/// </summary>
	private static int end_of_queue;
	private static bool playingSomething;
	private static GameObject playingThisClip;

	// Use this for initialization
	void Start () {
		audioQueue = new GameObject[MAX_CLIPS];
		audioQueue[0] = null;
		end_of_queue = -1;
		playingSomething = false;
		playingThisClip = null;
	}
	
	// Update is called once per frame
	void Update () {
		if (playingSomething == true && playingThisClip.audio.isPlaying == false) {
			playingSomething = false;
			playingThisClip = null;
		} else if (playingSomething == false && end_of_queue >= 0) {
			sayAudio(audioQueue[0]);
			moveClipsInQueue();
		}
	}

	public static void addAudioToQueue(GameObject clipToAdd) {
		if (playingSomething == false && end_of_queue < 0) {
			sayAudio(clipToAdd);
		} else if (end_of_queue == MAX_CLIPS - 1) {
			Debug.Log("ERROR: Unable to add another clip to the queue, at maximum.\n");
		} else {
			end_of_queue++;
			audioQueue[end_of_queue] = clipToAdd;
		}
	}

	private static void sayAudio(GameObject audioToPlay) {
		playingSomething = true;
		playingThisClip = audioToPlay;
		playingThisClip.audio.Play();
	}

	public static void stopAllAudio() {
		audioQueue[0] = null; //Queue is now empty
		end_of_queue = -1;
		if (playingSomething == true) {
			playingThisClip.audio.Stop();
			playingThisClip = null;
			playingSomething = false;
		}
	}

	public static bool stillTalking() {
		return (playingSomething || end_of_queue >= 0);
	}

	private void moveClipsInQueue() {
		// Example: with end_of_queue 2, slots 1 and 2 shift to 0 and 1, slot 2 is cleared and
		// end_of_queue becomes 1.
		for (int i = 0; i < end_of_queue && i < MAX_CLIPS - 1; i++) {
			audioQueue[i] = audioQueue[i+1];
		}
		audioQueue[end_of_queue] = null;
		end_of_queue--;
	}
}
