using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Drives the game as the host does, one job a test, and reads what was spoken and shown.
/// </summary>
public class GameTests {

	private static string[] TITLE = {"You are playing Imogen's Mansion by Rowan Ashby.", "www.rowanashby.example",
	                                 "Press \"i\" for information."};
	private StringWriter output = new StringWriter();

	public GameTests() {
		Console.SetOut(output);
	}

	/// <summary>
	/// One empty frame (it starts a scene just loaded), then each key in a frame of its own, each
	/// after the speech has ended. Returns the lines printed meanwhile.
	/// </summary>
	private string[] Play(string keys) {
		output.GetStringBuilder().Clear();
		foreach (char key in " " + keys) {
			Host.Frame(key == ' ' ? string.Empty : key.ToString());
			for (int i = 0; i < 10000 && Voice.stillTalking(); i++) {
				Host.Frame(string.Empty);
			}
		}
		return output.ToString().Split('\n').Where(line => line.Length > 0).ToArray();
	}

	[Fact]
	public void StartShowsTitleAndSpeaksIntroductionInstructionsAndEntrance() {
		Host.LoadLevel("BeginGame");
		Assert.Equal(TITLE.Concat(new[] {"BeginGame introduction", "BeginGame instructions", "E youreIn[0]",
		                                 "E description[0]", "door E-H unfoundDescription", "door E-V unfoundDescription"}),
		             Play(""));
	}
}
