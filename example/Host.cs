// Example host: does the Unity engine's part for the stand-in in stubs/ and no more. It builds each
// scene from stand-in objects with placeholder clips, runs frames and hands typed keys to
// Input.inputString.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;
using UnityEngine;

public static class Host {

	/// <summary>
	/// One string a room, in the order of Rooms' roomIndex: its code, then a door as the room it
	/// leads to (followed by the item it needs, or ! when not physically linked) or an item lying
	/// there.
	/// </summary>
	private static string[] MANSION = {"E H V!", "H E C B D", "C H L A", "B H S", "D H O K", "L C P",
	                                   "A C J", "O D T", "K D VT", "V K G R F", "G V", "R V"};
	private static string TREASURE_CODES = "SPJTF";
	private static List<GameObject> scene;
	private static bool started;
	private static volatile bool inputEnded;
	public static string level;

	public static void LoadLevel(string name) {
		level = name;
		scene = new List<GameObject>();
		started = false;
		New("Voice").AddComponent<Voice>();
		Rooms rooms = New("Rooms").AddComponent<Rooms>();
		rooms.roomsList = new GameObject[MANSION.Length];
		for (int i = 0; i < MANSION.Length; i++) {
			string[] parts = MANSION[i].Split(' ');
			Room room = New(parts[0]).AddComponent<Room>();
			room.roomCode = room.roomName = parts[0];
			List<GameObject> doors = new List<GameObject>();
			List<GameObject> items = new List<GameObject>();
			for (int j = 1; j < parts.Length; j++) {
				int itemIndex = TREASURE_CODES.IndexOf(parts[j][0]);
				if (itemIndex >= 0) {
					Treasure item = New("item " + parts[j]).AddComponent<Treasure>();
					item.treasureIndex = itemIndex;
					item.codeName = item.fullName = parts[j];
					items.Add(Fill(item));
				} else {
					RelatedRoom door = New("door " + parts[0] + "-" + parts[j][0]).AddComponent<RelatedRoom>();
					door.roomCode = parts[j].Substring(0, 1);
					door.physicallyLinked = !parts[j].EndsWith("!");
					door.treasureIndexNeeded = TREASURE_CODES.IndexOf(parts[j][parts[j].Length - 1]);
					doors.Add(Fill(door));
				}
			}
			room.relatedRooms = doors.ToArray();
			room.treasures = items.ToArray();
			rooms.roomsList[i] = Fill(room);
		}
		Fill(rooms);
		GUIText text = New("GUIText").AddComponent<GUIText>();
		MonoBehaviour script = name == "EndingAlive" ? New("EndGameAlive").AddComponent<EndGameAlive>()
			: name == "EndingDead" ? New("EndGameDead").AddComponent<EndGameDead>()
			: (MonoBehaviour) New("BeginGame").AddComponent<BeginGame>();
		script.GetType().GetField("backgroundText").SetValue(script, text);
		script.GetType().GetField("roomsList").SetValue(script, rooms.gameObject);
		Fill(script);
	}

	/// <summary>
	/// A placeholder clip in the current scene, named by its owner and the field that it fills.
	/// </summary>
	public static GameObject Clip(string name) {
		GameObject clip = New(name);
		clip.AddComponent<AudioSource>();
		return clip;
	}

	public static void Frame(string key) {
		Input.inputString = key;
		List<Component> components = new List<Component>();
		foreach (GameObject gameObject in scene) {
			components.AddRange(gameObject.components);
		}
		if (!started) {
			started = true;
			Call(components, "Start");
		}
		Call(components, "Update");
		string next = Application.levelToLoad;
		if (next != null) {
			Application.levelToLoad = null;
			LoadLevel(next);
		}
	}

	private static void Main() {
		ConcurrentQueue<string> keys = new ConcurrentQueue<string>();
		Thread reader = new Thread(() => {
			int typed;
			while ((typed = Console.Read()) >= 0) {
				if (!char.IsWhiteSpace((char) typed)) {
					keys.Enqueue(((char) typed).ToString());
				}
			}
			inputEnded = true;
		});
		reader.IsBackground = true;
		reader.Start();
		LoadLevel("BeginGame");
		while (!inputEnded || !keys.IsEmpty || !started || Voice.stillTalking()) {
			string key;
			Frame(keys.TryDequeue(out key) ? key : string.Empty);
			Thread.Sleep(1000 / 60);
		}
	}

	private static GameObject New(string name) {
		GameObject gameObject = new GameObject(name);
		scene.Add(gameObject);
		return gameObject;
	}

	/// <summary>
	/// Gives each clip field still empty one clip, and each clip array two.
	/// </summary>
	private static GameObject Fill(Component component) {
		foreach (FieldInfo field in component.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance)) {
			string clipName = component.name + " " + field.Name;
			if (field.GetValue(component) != null) {
				continue;
			} else if (field.FieldType == typeof(GameObject)) {
				field.SetValue(component, Clip(clipName));
			} else if (field.FieldType == typeof(GameObject[])) {
				field.SetValue(component, new GameObject[] {Clip(clipName + "[0]"), Clip(clipName + "[1]")});
			}
		}
		return component.gameObject;
	}

	private static void Call(List<Component> components, string method) {
		foreach (Component component in components) {
			MethodInfo called = component.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
			if (called != null) {
				called.Invoke(component, null);
			}
		}
	}
}
