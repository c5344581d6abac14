using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

// The project's public calls, through the game's own code on the stand-ins.
public class CallTests : Game
{
	/// <summary>
	/// A minimal BasicDialog whose destroy only queues its object for end-of-frame destruction, so
	/// the dialog manager can be driven with any prefab.
	/// </summary>
	private class PlainDialog : BasicDialog
	{
		public override void destroy ()
		{
			Destroy (gameObject);
		}
	}

	/// <summary>
	/// Runs an iterator to its end without any frame in between, so callbacks have fired by the
	/// time drain returns.
	/// </summary>
	private static void drain (IEnumerator routine)
	{
		while (routine.MoveNext ()) {
		}
	}

	[Fact]
	public void dateHelperFormatsTimes ()
	{
		// 3723500 ms is 3723.5 s, which is 1 h 2 min 3.5 s; the half second is dropped. 360000000
		// ms is 100 h, so the hours field can grow past two digits.
		Assert.Equal ("01:02:03", DateHelper.changeMillonSecToTime (3723500));
		Assert.Equal ("100:00:00", DateHelper.changeMillonSecToTime (360000000));
		Assert.Equal ("01:02:05", DateHelper.changeSecToTime (3725));
		Assert.InRange (DateHelper.getMillionSec (), 0, 999);
		long now = DateTimeOffset.UtcNow.ToUnixTimeSeconds ();
		// Allows two seconds of drift either way between the two clock reads.
		Assert.InRange (DateHelper.getUnixTime (), now - 2, now + 2);
	}

	[Fact]
	public void arrayHelperTurnsIntsToStrings ()
	{
		Assert.Equal (new string[] { "1", "0", "-3" }, ArrayHelper.arrayChangeIntToStr (new int[] { 1, 0, -3 }));
		// Only values above zero are kept, so 0 and -3 are dropped.
		Assert.Equal (new string[] { "1", "4" }, ArrayHelper.arrayThanZeroIntToStr (new int[] { 1, 0, -3, 4 }));
		Assert.Empty (ArrayHelper.arrayChangeIntToStr (new int[0]));
		Assert.Empty (ArrayHelper.arrayThanZeroIntToStr (new int[] { 0, -1 }));
	}

	[Fact]
	public void mathHelperGivesAnglesAndCirclePoints ()
	{
		// From (2, 3.6) to (2, 2) the step is (0, -1.6), and atan2 gives -90 degrees. The third
		// argument compares to 3 decimal places.
		Assert.Equal (-90, MathHelper.getRotation (new Vector3 (2, 3.6f, 0), new Vector3 (2, 2, 0)), 3);
		Assert.Equal (0, MathHelper.getRotation (Vector3.zero, new Vector3 (5, 0, 0)), 3);
		// The point sits at the given radius from the centre, so that the angle from the point to
		// the centre is the given degree: -90 gives (2, 2 + 1.6), 0 gives (2 - 1.6, 2). The last
		// argument sets z. Comparing ToString output, which has 2 decimals, absorbs float error.
		Vector3 above = MathHelper.getRotationPositionByDegree (new Vector3 (2, 2, 0), 1.6f, -90, -4);
		Assert.Equal (new Vector3 (2, 3.6f, -4).ToString (), above.ToString ());
		Vector3 left = MathHelper.getRotationPositionByDegree (new Vector3 (2, 2, 0), 1.6f, 0, 0);
		Assert.Equal (new Vector3 (0.4f, 2, 0).ToString (), left.ToString ());
	}

	[Fact]
	public void loopManagerRunsItsSubscribersEachFrame ()
	{
		int updates = 0, fixedUpdates = 0;
		Function onUpdate = () => updates++;
		Function onFixedUpdate = () => fixedUpdates++;
		LoopManager.getInstance ().addFunc (onUpdate);
		LoopManager.getInstance ().addFixedFunc (onFixedUpdate);
		// Three frames call each subscriber once; once removed, the next three frames add nothing.
		Host.run ("wait 3");
		LoopManager.getInstance ().removeFunc (onUpdate);
		LoopManager.getInstance ().removeFixedFunc (onFixedUpdate);
		Host.run ("wait 3");
		Assert.Equal (3, updates);
		Assert.Equal (3, fixedUpdates);
	}

	[Fact]
	public void secondClockCallsBackEachIntervalUnlessPaused ()
	{
		int calls = 0;
		SecondClock clock = new SecondClock ();
		clock.startClock (() => calls++, 0.5f);
		// The asserts show that this second start never adds 100, and that the first callback
		// lands roughly every 32 frames: 0 calls after 31 frames, 2 after 64.
		clock.startClock (() => calls += 100, 0.1f);
		Host.run ("wait 31");
		Assert.Equal (0, calls);
		Host.run ("wait 33");
		Assert.Equal (2, calls);
		// Each pause flag on its own holds the clock; the 128 paused frames add no call.
		Global.gamePause = true;
		Host.run ("wait 64");
		Global.gamePause = false;
		TimerManager.getInstance ().isPause = true;
		Host.run ("wait 64");
		Assert.Equal (2, calls);
		TimerManager.getInstance ().isPause = false;
		Host.run ("wait 32");
		Assert.Equal (3, calls);
		clock.destroyClock ();
		Host.run ("wait 64");
		Assert.Equal (3, calls);
	}

	[Fact]
	public void assetQueneLoadsPrefabsClipsAndTextures ()
	{
		AssetQuene quene = new AssetQuene ();
		GameObject byPath = quene.InstantiateObj ("Scene2/Mao1");
		// Both call forms give a fresh "(Clone)" each time, never the same object.
		GameObject byDir = quene.InstantiateObj ("Mao1", "Scene2", false);
		Assert.Equal ("Mao1(Clone)", byPath.name);
		Assert.NotSame (byPath, byDir);
		Assert.NotSame (byPath, quene.InstantiateObj ("Scene2/Mao1"));
		Assert.NotNull (byDir.GetComponent<CapsuleCollider> ());
		quene.loadAssetPrefab ("Scene1", ".");
		// The prefab registered under "Scene1" is found even though the directory given here
		// differs, and loading it a second time is accepted.
		Assert.Equal ("Scene1(Clone)", quene.InstantiateObj ("Scene1", "nowhere").name);
		quene.loadAssetPrefab ("Scene1", ".");

		bool loaded = false;
		IEnumerator routine = quene.LoadAllPrefabs (() => loaded = true);
		routine.MoveNext ();
		// The first step yields the 10 loaded prefabs without calling back; the callback runs on
		// the next step.
		Assert.Equal (10, ((UnityEngine.Object[])routine.Current).Length);
		Assert.False (loaded);
		routine.MoveNext ();
		Assert.True (loaded);

		AudioClip clip = quene.GetAudioClip ("over", "Music", true);
		Assert.Equal ("over", clip.name);
		// A null folder still returns the same clip object, because the clip is found by name.
		Assert.Same (clip, quene.GetAudioClip ("over", null, true));

		string texture = Path.Combine (Resources.root, "Textures", "blank.png");
		Directory.CreateDirectory (Path.GetDirectoryName (texture));
		// The stub makes a Texture2D from any .png without reading it, so one byte is enough; the
		// finally removes the file so other tests never see it.
		File.WriteAllBytes (texture, new byte[] { 0 });
		try {
			Assert.Equal ("blank", quene.getTexture ("blank").name);
			Assert.NotNull (quene.getTexture2D ("blank", ""));
		} finally {
			File.Delete (texture);
		}

		Assert.Null (quene.InstantiateObj ("Missing"));
		Assert.Null (quene.GetAudioClip ("missing", "Music", false));
		// Load failures are printed with the "Error: " prefix that Debug.LogError adds.
		Assert.Contains ("Error:  unLoad Prefabs/Missing (type: GameObject)", output.ToString ());
	}

	[Fact]
	public void resManageNamesClonesWithoutTheSuffix ()
	{
		// ResManage names its clones without "(Clone)".
		Assert.Equal ("Mao_yun", ResManage.getIns ().InstantiateObj ("Mao_yun", "Scene2").name);
		Assert.Equal ("sound-jump", ResManage.getIns ().GetAudioClip ("sound-jump", "Music", true).name);
		Assert.Null (ResManage.getIns ().InstantiateObj ("Missing", "Scene2", false));
	}

	[Fact]
	public void loadReadsResourcesFilesAndUrls ()
	{
		Assert.NotNull (Load.LoadObjectFromRes<GameObject> ("Prefabs/Scene1"));
		// A path that holds only a prefab gives null when a clip is asked for.
		Assert.Null (Load.LoadObjectFromRes<AudioClip> ("Prefabs/Scene1"));
		Assert.Equal (7, Load.LoadObjectsFromRes<AudioClip> ("Sounds").Length);

		string dir = Directory.CreateTempSubdirectory ().FullName;
		File.WriteAllText (Path.Combine (dir, "level.txt"), "cats: 5");
		List<string> got = new List<string> ();
		drain (Load.LoadLocalFileFromAsset (dir, "level.txt", "level", (www, title) => got.Add (title + "=" + www.text)));
		// A file URL to a missing file faults the WWW task, so error is not null.
		drain (Load.LoadFileFromInternet ("file://" + dir + "/missing.txt", "missing", (www, title) => got.Add (title + ":" + (www.error != null))));
		Directory.Delete (dir, true);
		Assert.Equal (new string[] { "level=cats: 5", "missing:True" }, got);
	}

	[Fact]
	public void dialogManagerStacksAndClosesDialogsByName ()
	{
		DialogManager dialogs = MainScreen.current.dialogManager;
		dialogs.createDialog<PlainDialog> ("Scene2/Mao_yun");
		dialogs.createDialog<ResultDialog> (DialogName.DIALOG_RESULT);
		Transform view = GameObject.Find ("DialogView").transform;
		Assert.Equal (-10, view.GetChild (0).localPosition.z);
		// Each new dialog sits 10 units lower in z than the one before.
		Assert.Equal (-20, view.GetChild (1).localPosition.z);
		Frame.step ();

		dialogs.destroyDialogByName ("Scene2/Mao_yun");
		// Destroy takes effect at the end of a frame, so the child count only drops after this
		// step.
		Frame.step ();
		Assert.Equal ("ResultDialog(Clone)", view.GetChild (0).name);
		Assert.Equal (1, view.childCount);
		// The name was dropped from the manager, so a second close of it throws.
		Assert.Throws<KeyNotFoundException> (() => dialogs.destroyDialogByName ("Scene2/Mao_yun"));
		dialogs.destroy ();
		Frame.step ();
		Assert.Equal (0, view.childCount);
	}

	[Fact]
	public void mainScreenDestroyTearsTheScreensDown ()
	{
		Host.run ("click startBtn");
		MainScreen screen = MainScreen.current;
		screen.destroy ();
		// Once the screen is destroyed, escape no longer asks to quit.
		Host.run ("escape");
		Assert.False (Application.quitRequested);
		Assert.Null (screen.startView);
		Assert.Null (screen.gameView);
		// The implicit bool is false for null, so a failed Find reads as false.
		Assert.False (GameObject.Find ("Mao1(Clone)"));
		Assert.False (GameObject.Find ("Scene2_Bg(Clone)"));
		Assert.False (screen.soundManager.jumpClip);
	}
}
