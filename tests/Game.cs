using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

// Each test starts the game as the example does, from a fresh scene and fresh PlayerPrefs.
public class Game : IDisposable
{
	protected StringWriter output = new StringWriter ();

	public Game ()
	{
		Console.SetOut (output);
		File.Delete (PlayerPrefs.path);
		Global.gamePause = false;
		Host.start ();
	}

	public void Dispose ()
	{
		if (MainScreen.current.gameView != null) {
			MainScreen.current.destroy ();
		}
		Frame.reset ();
	}

	protected void restart ()
	{
		Dispose ();
		Host.start ();
	}

	protected GameView gameView {
		get { return MainScreen.current.gameView; }
	}

	// The newest cat, the one that bobs until it jumps.
	protected MaoSprite movingCat ()
	{
		Transform root = GameObject.Find ("t2_root").transform;
		return root.GetChild (root.childCount - 1).GetComponent<MaoSprite> ();
	}

	// Taps when one jump's drift (about 1.2) takes the cat over the top cat, then waits for the next.
	protected void landCat ()
	{
		int count = gameView.maoSpriteList.Count;
		tapWhen (x => Math.Abs (x) < 0.05f);
		for (int i = 0; i < 300 && gameView.maoSpriteList.Count == count; i++) {
			Frame.step ();
		}
		Host.run ("wait 30");
	}

	// Taps when the cat is far to the side of the top cat, so that it falls.
	protected void missCat ()
	{
		tapWhen (x => Math.Abs (x) > 4);
		Host.run ("wait 150");
	}

	private void tapWhen (Func<float, bool> landingOffset)
	{
		MaoSprite cat = movingCat ();
		float topX = gameView.getTopMaoSprite ().getColliderCenter ().x;
		float x = cat.transform.position.x;
		for (int i = 0; i < 2000; i++) {
			Frame.step ();
			float direction = Math.Sign (cat.transform.position.x - x);
			x = cat.transform.position.x;
			if (landingOffset (x + direction * 1.2f - topX)) {
				break;
			}
		}
		Host.run ("tap");
	}
}
