/*
 * Each test drives the game through Host.run commands (click, wait, escape, tap) and checks the
 * scene, the captured console output, Global fields and PlayerPrefs. The small helpers read the
 * on-screen state: lives counts the life icons, rulerHeight parses the ruler text and label reads
 * a UI label. Sounds and dialogs are checked as text in the output, and Singleline regexes check
 * the order in which they appeared.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// The game as the example runs it: launch, start, exit, landing, missing, game over and replay.
public class JobTests : Game
{
	private int lives ()
	{
		// One life is counted for each of MaoLife1 to MaoLife5 that Find still returns, so after
		// one miss this gives 4.
		return Enumerable.Range (1, 5).Count (i => GameObject.Find ("MaoLife" + i));
	}

	private int rulerHeight ()
	{
		// A non-numeric ruler text makes int.Parse throw, which fails the test.
		return int.Parse (GameObject.Find ("RulerText").GetComponent<tk2dTextMesh> ().shownText);
	}

	private string label (string name)
	{
		return GameObject.Find (name).GetComponent<UILabel> ().text;
	}

	[Fact]
	public void launchShowsTheStartScreenWithLoopingMusic ()
	{
		Assert.True (GameObject.Find ("/UI Root/Scene1(Clone)/startBtn"));
		Assert.True (GameObject.Find ("exitBtn"));
		Assert.False (GameObject.Find ("/t2_root/GameView/Bg"));
		Assert.Contains ("sound: sound-bg (loop)", output.ToString ());
	}

	[Fact]
	public void startButtonShowsTheGameView ()
	{
		Host.run ("click startBtn");
		Assert.Contains ("sound: sound-click", output.ToString ());
		Assert.False (GameObject.Find ("startBtn"));
		Transform bg = GameObject.Find ("/t2_root/GameView/Bg").transform;
		string[] names = Enumerable.Range (0, bg.childCount).Select (i => bg.GetChild (i).name).ToArray ();
		// The children are compared in order, so reordering the background layers fails this
		// check.
		Assert.Equal (new string[] { "Scene2_Bg(Clone)", "Scene2_Bg2(Clone)", "Scene2_Bg_Yun(Clone)", "Tree_Body(Clone)", "Tree_Body(Clone)", "Tree_Ruler(Clone)" }, names);
		Assert.Equal (5, lives ());
		Assert.Equal (-3, gameView.getTopMaoSprite ().transform.position.y);
		float x = movingCat ().transform.position.x;
		Host.run ("wait 10");
		// Over 10 waited frames the cat drifts 0.5 to the right, compared to 3 decimal places.
		Assert.Equal (x + 0.5f, movingCat ().transform.position.x, 3);
	}

	[Fact]
	public void exitButtonQuits ()
	{
		Host.run ("click exitBtn");
		Assert.True (Application.quitRequested);
	}

	[Fact]
	public void escapeQuitsDuringARoundOnly ()
	{
		// On the start screen escape does nothing.
		Host.run ("escape");
		Assert.False (Application.quitRequested);
		Host.run ("click startBtn");
		Host.run ("escape");
		Assert.True (Application.quitRequested);
	}

	[Fact]
	public void aTimedTapLandsTheCatOnTheTower ()
	{
		Host.run ("click startBtn");
		int height = rulerHeight ();
		landCat ();
		Assert.Equal (2, gameView.maoSpriteList.Count);
		// One landing adds more than 10 to the ruler, and Global.rulerHeight must match the shown
		// value.
		Assert.True (rulerHeight () > height + 10);
		Assert.Equal (rulerHeight (), Global.rulerHeight);
		Host.run ("wait 60");
		// Singleline lets .* cross line breaks, so the sounds must appear in the order jump,
		// stand, right.
		Assert.Matches (new Regex ("sound-jump.*sound-stand.*sound-right", RegexOptions.Singleline), output.ToString ());
		Assert.Equal (5, lives ());
	}

	[Fact]
	public void aTallTowerScrollsTheViewAndDropsTheCatsFarBelow ()
	{
		Host.run ("click startBtn");
		MaoSprite baseCat = gameView.getTopMaoSprite ();
		for (int i = 0; i < 8; i++) {
			landCat ();
		}
		float cameraY = Camera.main.transform.position.y;
		Assert.True (cameraY > 10);
		Assert.Equal (cameraY, GameObject.Find ("Scene2_Bg(Clone)").transform.position.y, 1);
		// The base cat is destroyed once the tower is tall, so the list holds fewer cats than
		// Global.catNumber, which counts the base cat plus 8 landings.
		Assert.False (baseCat);
		Assert.True (gameView.maoSpriteList.Count < 9);
		Assert.Equal (9, Global.catNumber);
	}

	[Fact]
	public void aMissedJumpCostsALife ()
	{
		Host.run ("click startBtn");
		MaoSprite cat = movingCat ();
		missCat ();
		Assert.Contains ("sound: sound-dead", output.ToString ());
		Assert.Equal (4, lives ());
		Assert.False (cat);
		// The fallen cat is replaced by an idle one, and only the base cat stays in the list.
		Assert.Equal (MaoSprite.STATE_IDLE, movingCat ().state);
		Assert.Single (gameView.maoSpriteList);
	}

	[Fact]
	public void theFifthLossShowsTheResultAndKeepsTheBest ()
	{
		Host.run ("click startBtn");
		for (int i = 0; i < 5; i++) {
			missCat ();
		}
		Assert.Matches (new Regex ("sound: over.*createDialog=ResultDialog", RegexOptions.Singleline), output.ToString ());
		int firstHeight = rulerHeight ();
		// With no earlier round, the best is 0 and 0, and the current round has only the base cat.
		Assert.Equal (new string[] { "0", "0", "" + firstHeight, "1" }, new string[] { label ("hisHighLabel"), label ("hisNumLabel"), label ("curHighLabel"), label ("curNumLabel") });

		// restart does not delete the PlayerPrefs file, so the first round's results become the
		// best.
		restart ();
		Host.run ("click startBtn");
		landCat ();
		for (int i = 0; i < 5; i++) {
			missCat ();
		}
		Assert.Equal (new string[] { "" + firstHeight, "1", "" + rulerHeight (), "2" }, new string[] { label ("hisHighLabel"), label ("hisNumLabel"), label ("curHighLabel"), label ("curNumLabel") });
		Assert.Equal (rulerHeight (), PlayerPrefs.GetInt ("ruler_max"));
		Assert.Equal (2, PlayerPrefs.GetInt ("cat_max"));
	}

	[Fact]
	public void replayReturnsToTheStartScreenAndStartsAfresh ()
	{
		Host.run ("click startBtn");
		for (int i = 0; i < 5; i++) {
			missCat ();
		}
		Host.run ("click replayBtn");
		// One click for start and one for replay.
		Assert.Equal (2, Regex.Matches (output.ToString (), "sound-click").Count);
		Assert.True (GameObject.Find ("startBtn"));
		Assert.False (GameObject.Find ("ResultDialog(Clone)"));
		Host.run ("click startBtn");
		Assert.Equal (5, lives ());
		Assert.Single (gameView.maoSpriteList);
		Assert.Equal (1, Global.catNumber);
		Assert.Equal (0, Camera.main.transform.position.y);
	}
}
