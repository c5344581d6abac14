// The host's part, as Unity does it for the game: builds the scene objects that the game finds by
// name, adds AppInit and runs frames, reading typed commands from standard input, one a line:
// tap, escape, click NAME, wait N, look. It ends at the end of input or when the game quits.
using System;
using UnityEngine;

public static class Host
{
	public static void start ()
	{
		GameObject camera = new GameObject ("Main Camera");
		camera.tag = "MainCamera";
		camera.transform.position = new Vector3 (0, 0, -10);
		camera.AddComponent<Camera> ();
		GameObject uiRoot = new GameObject ("UI Root");
		foreach (string name in new string[] { "StartView", "GameViewTop", "DialogView" }) {
			new GameObject (name).transform.parent = uiRoot.transform;
		}
		GameObject gameView = new GameObject ("GameView");
		gameView.transform.parent = new GameObject ("t2_root").transform;
		new GameObject ("Bg").transform.parent = gameView.transform;
		new GameObject ("AppInit").AddComponent<AppInit> ();
		Frame.step ();
	}

	public static void run (string line)
	{
		string[] words = line.Trim ().Split (' ', 2);
		if (words [0] == "tap") {
			Input.setTouch (TouchPhase.Began);
			Frame.step ();
			Input.setTouch (TouchPhase.Ended);
			Frame.step ();
		} else if (words [0] == "escape") {
			Input.setKeyDown (KeyCode.Escape);
			Frame.step ();
		} else if (words [0] == "click") {
			click (words.Length > 1 ? words [1] : "");
		} else if (words [0] == "wait") {
			for (int i = int.Parse (words [1]); i > 0 && !Application.quitRequested; i--) {
				Frame.step ();
			}
		} else if (words [0] == "look") {
			foreach (GameObject root in Frame.roots) {
				look (root.transform, "");
			}
		} else if (words [0] != "") {
			Console.WriteLine ("unknown command: " + line);
		}
	}

	// Clicks the active button of that name, then runs the frame.
	private static void click (string name)
	{
		GameObject button = GameObject.Find (name);
		UIEventListener listener = button ? button.GetComponent<UIEventListener> () : null;
		if (!listener || listener.onClick == null) {
			Console.WriteLine ("no active button " + name);
			return;
		}
		listener.onClick (button);
		Frame.step ();
	}

	// The renderer's stand-in: the active objects, their positions and their texts.
	private static void look (Transform t, string indent)
	{
		if (!t.gameObject.activeSelf) {
			return;
		}
		UILabel label = t.GetComponent<UILabel> ();
		tk2dTextMesh mesh = t.GetComponent<tk2dTextMesh> ();
		string text = label ? label.text : mesh ? mesh.shownText : null;
		Console.WriteLine (indent + t.name + " " + t.position + (text != null ? " \"" + text + "\"" : ""));
		for (int i = 0; i < t.childCount; i++) {
			look (t.GetChild (i), indent + "  ");
		}
	}
}

public static class Program
{
	public static void Main ()
	{
		Host.start ();
		string line;
		while (!Application.quitRequested && (line = Console.ReadLine ()) != null) {
			Host.run (line);
		}
	}
}
