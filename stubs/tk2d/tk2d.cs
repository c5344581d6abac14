// Stand-in for 2D Toolkit's sprite, text mesh and sprite animator, written from the game's calls; not
// the toolkit's code. Nothing is drawn: a sprite has the size its prefab gives it, and a clip lasts
// clipLength seconds.
using System;
using UnityEngine;

public class tk2dSprite : MonoBehaviour
{
	public Vector3 size;

	public Bounds GetBounds ()
	{
		return new Bounds (Vector3.zero, size);
	}
}

public class tk2dTextMesh : MonoBehaviour
{
	public string text;

	// The text that the mesh shows, as of the last Commit.
	public string shownText { get; private set; }

	public void Commit ()
	{
		shownText = text;
	}
}

public class tk2dSpriteAnimationClip
{
	public enum WrapMode
	{
		Loop,
		Once
	}

	public string name;
	public WrapMode wrapMode;
}

public class tk2dSpriteAnimator : MonoBehaviour
{
	public string[] clips = new string[0];
	public float clipLength = 0.5f;
	public Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip> AnimationCompleted;
	private tk2dSpriteAnimationClip _playing;
	private float _playTime;

	// Null when the prefab's clip list has no such name.
	public tk2dSpriteAnimationClip GetClipByName (string name)
	{
		return Array.IndexOf (clips, name) < 0 ? null : new tk2dSpriteAnimationClip { name = name };
	}

	public void Play (tk2dSpriteAnimationClip clip)
	{
		_playing = clip;
		_playTime = 0;
	}

	void Update ()
	{
		if (_playing == null || _playing.wrapMode != tk2dSpriteAnimationClip.WrapMode.Once) {
			return;
		}
		_playTime += Time.deltaTime;
		if (_playTime >= clipLength) {
			tk2dSpriteAnimationClip done = _playing;
			_playing = null;
			if (AnimationCompleted != null) {
				AnimationCompleted (this, done);
			}
		}
	}
}
