/*
 * Drives the game through Host.Frame, as Host's own loop does, and checks every line written to
 * the console: clip names from AudioSource.Play and text from GUIText. Each test loads a level,
 * plays keys, then compares only the lines printed since its last check. Play waits out speech
 * between keys; Frames runs silent frames without waiting. Host's scene, PlayerPrefs and
 * Application.levelToLoad are static and shared, so tests run one at a time and reset any stored
 * value they read.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Drives the game as the host does, one feature a test, and reads what was spoken and shown.
/// </summary>
public class GameTests {

	/// <summary>
	/// The shown lines that open BeginGame, printed before any clip is heard.
	/// </summary>
	private static string[] TITLE = {"You are playing Imogen's Mansion by Rowan Ashby.", "www.rowanashby.example",
	                                 "Press \"i\" for information."};
	/// <summary>
	/// What E speaks once it has been visited: its second clips, the H door now found, V still
	/// unfound.
	/// </summary>
	private static string[] ENTRANCE = {"E youreIn[1]", "E description[1]", "door E-H foundDescription",
	                                    "door E-V unfoundDescription"};
	private StringWriter output = new StringWriter();

	public GameTests() {
		// Xunit makes a new instance for each test, so each test collects its output in its own
		// writer.
		Console.SetOut(output);
	}

	/// <summary>
	/// One empty frame (it starts a scene just loaded), then each key in a frame of its own, each
	/// after the speech has ended.
	/// </summary>
	private string[] Play(string keys) {
		// The leading space gives one empty frame first, so a scene just loaded runs Start before
		// any key arrives; Play("h") runs frames "", then "h".
		foreach (char key in " " + keys) {
			Host.Frame(key == ' ' ? string.Empty : key.ToString());
			// The cap stops a clip that never finishes from hanging the test.
			for (int i = 0; i < 10000 && Voice.stillTalking(); i++) {
				Host.Frame(string.Empty);
			}
		}
		return Heard();
	}

	private string[] Frames(int count) {
		for (int i = 0; i < count; i++) {
			Host.Frame(string.Empty);
		}
		return Heard();
	}

	/// <summary>
	/// The lines printed since the last call.
	/// </summary>
	private string[] Heard() {
		// Drops empty pieces, such as the one after the final newline.
		string[] lines = output.ToString().Split('\n').Where(line => line.Length > 0).ToArray();
		// Clearing the buffer means the next call returns only newer lines.
		output.GetStringBuilder().Clear();
		return lines;
	}

	private string[] Begin(string level) {
		Host.LoadLevel(level);
		// The empty play runs Start and waits out the opening speech.
		return Play("");
	}

	[Fact]
	public void StartShowsTitleAndSpeaksIntroductionInstructionsAndEntrance() {
		Assert.Equal(TITLE.Concat(new[] {"BeginGame introduction", "BeginGame instructions", "E youreIn[0]",
		                                 "E description[0]", "door E-H unfoundDescription", "door E-V unfoundDescription"}),
		             Begin("BeginGame"));
	}

	[Fact]
	public void IRepeatsInstructions() {
		Begin("BeginGame");
		Assert.Equal(new[] {"BeginGame instructions"}, Play("i"));
	}

	[Fact]
	public void WalkingSpeaksFirstUseDoorAndRoomThenDoorsAreFound() {
		Begin("BeginGame");
		Assert.Equal(new[] {"door E-H usingThisPath", "Rooms door_opening", "H youreIn[0]", "H description[0]",
		                    "door H-E unfoundDescription", "door H-C unfoundDescription",
		                    "door H-B unfoundDescription", "door H-D unfoundDescription"}, Play("h"));
		Assert.Equal(new[] {"door H-E usingThisPath", "Rooms door_opening"}.Concat(ENTRANCE), Play("e"));
		Assert.Equal(new[] {"Rooms door_opening", "H youreIn[1]"}, Play("h").Take(2));
		// E has been left twice: past the end of its clips, the last repeats.
		Assert.Equal(new[] {"Rooms door_opening"}.Concat(ENTRANCE), Play("e"));
		// Pressing the key of the current room repeats its announcement with no door sound.
		Assert.Equal(ENTRANCE, Play("e"));
		Play("hdk");
		Assert.Equal(new[] {"door K-V needTreasureDescription"}, Play("v"));
	}

	[Fact]
	public void PickingUpAnItemSpeaksItStopsItsAnnouncementAndStoresJewels() {
		// PlayerPrefs outlives each test, so the value is reset before the pickup is checked.
		PlayerPrefs.SetInt("Have jewels", 0);
		Begin("BeginGame");
		Assert.Contains("item J description", Play("hca"));
		// A has no door to P, so p counts as a wrong key.
		Assert.Equal(new[] {"BeginGame firstWarnings[0]"}, Play("p"));
		Assert.Equal(new[] {"item J pickUpAudio"}, Play("j"));
		Assert.Equal(1, PlayerPrefs.GetInt("Have jewels"));
		Assert.DoesNotContain("item J description", Play("a"));
	}

	[Fact]
	public void WrongKeysEscalateAndReturnToTheEntrance() {
		Begin("BeginGame");
		Assert.Equal(new[] {"BeginGame basicWarnings[0]"}, Play("x"));
		Assert.Equal(new[] {"BeginGame basicWarnings[1]"}, Play("v"));
		Play("hc");
		Assert.Equal(new[] {"BeginGame basicWarnings[1]"}, Play("x"));
		Play("h");
		Assert.Equal(new[] {"BeginGame firstWarnings[0]"}, Play("v"));
		Play("d");
		Assert.Equal(new[] {"BeginGame firstWarnings[1]"}, Play("x"));
		Assert.Equal(new[] {"BeginGame secondWarnings[0]"}, Play("x"));
		Assert.Equal(new[] {"BeginGame finalWarnings[0]"}.Concat(ENTRANCE), Play("x"));
		Play("hc");
		Assert.Equal(new[] {"BeginGame firstWarnings[1]"}, Play("x"));
	}

	[Fact]
	public void SilenceGetsWaitingPrompts() {
		Begin("BeginGame");
		// The first waiting prompt comes between 990 and 1010 silent frames after the opening
		// speech.
		Assert.Empty(Frames(990));
		Assert.Equal(new[] {"BeginGame waitingTalk[0]"}, Frames(20));
		Assert.Equal(new[] {"BeginGame waitingTalk[1]"}, Frames(1100));
	}

	[Fact]
	public void VaultLoadsEndingAliveWhereJewelsGiveTheirFinale() {
		Begin("BeginGame");
		Play("hcajchdotdk");
		// Frames are run directly, so no speech is waited out: two frames after v the level is
		// still BeginGame, and it switches only once Play has waited.
		Host.Frame("v");
		Host.Frame(string.Empty);
		Assert.Equal("BeginGame", Host.level);
		Play("");
		Assert.Equal("EndingAlive", Host.level);
		Assert.Equal(new[] {"item F pickUpAudio", "EndGameAlive finale_audio_jewels", "EndGameAlive finale_audio",
		                    "Congratulations!"}, Play("f").SkipWhile(line => line != "item F pickUpAudio").Take(4));
	}

	[Fact]
	public void EndingAliveFinishesOnFAndLoadsEndingDeadAtR() {
		PlayerPrefs.SetInt("Have jewels", 0);
		Assert.Contains("V youreIn[0]", Begin("EndingAlive"));
		Assert.Empty(Play("x"));
		Play("g");
		Assert.Equal(new[] {"EndGameAlive wrong_button_audio", "G description[0]"}, Play("x"));
		Play("v");
		// A single frame, so Heard catches only the pickup clip before the finale clips follow.
		Host.Frame("f");
		Assert.Equal(new[] {"item F pickUpAudio"}, Heard());
		Assert.Equal(new[] {"EndGameAlive finale_audio_nojewels", "EndGameAlive finale_audio", "Congratulations!"},
		             Play("").Take(3));
		Play("r");
		Assert.Equal("EndingDead", Host.level);
	}

	[Fact]
	public void EndingDeadFinishesOnlyOnF() {
		Begin("EndingDead");
		Play("g");
		Assert.Empty(Play("f"));
		Play("v");
		Assert.Equal(new[] {"item F pickUpAudio", "EndGameDead finale_audio", "Congratulations!"}, Play("f").Take(3));
	}

	[Fact]
	public void VoiceKeepsOrderDropsPastTwentyAndAKeyCutsIt() {
		Begin("BeginGame");
		// Clip 0 is heard before the error line, so clip 21 is the one refused and clips 1 to 20
		// follow in order.
		for (int i = 0; i < 22; i++) {
			Voice.addAudioToQueue(Host.Clip("clip " + i));
		}
		Assert.Equal(new[] {"clip 0", "ERROR: Unable to add another clip to the queue, at maximum."}
		             .Concat(Enumerable.Range(1, 20).Select(i => "clip " + i)), Play(""));
		Voice.addAudioToQueue(Host.Clip("clip a"));
		Voice.addAudioToQueue(Host.Clip("clip b"));
		// A key arriving while clips are queued leaves only clip a heard; clip b is dropped before
		// the key's own response.
		Host.Frame("i");
		Assert.Equal(new[] {"clip a", "BeginGame instructions"}, Play(""));
	}
}
