// Stand-in for Unity's assets, audio, collider and web request (AudioClip, AudioSource, Texture,
// Texture2D, TextAsset, CapsuleCollider, WWW, WaitForFixedUpdate), written from the game's calls; not
// Unity's code. The audio device is the console: a source prints the name of each clip it plays.
using System;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class AudioClip : Object
	{
	}

	public class Texture : Object
	{
	}

	public class Texture2D : Texture
	{
	}

	public class TextAsset : Object
	{
		public string text { get; private set; }

		internal TextAsset (string text)
		{
			this.text = text;
		}
	}

	public class AudioSource : MonoBehaviour
	{
		public AudioClip clip;
		public bool loop;

		public void Play ()
		{
			Console.WriteLine ("sound: " + clip.name + (loop ? " (loop)" : ""));
		}

		public void PlayOneShot (AudioClip clip)
		{
			Console.WriteLine ("sound: " + clip.name);
		}
	}

	public class CapsuleCollider : Component
	{
		public Vector3 center;

		public Bounds bounds {
			get { return new Bounds (transform.position + center, Vector3.zero); }
		}
	}

	// file: URLs are read from disk, others through HttpClient.
	public class WWW
	{
		private Task<string> _task;

		public WWW (string url)
		{
			Uri uri = new Uri (url);
			_task = uri.IsFile ? Task.Run (() => File.ReadAllText (uri.LocalPath)) : new HttpClient ().GetStringAsync (uri);
		}

		public bool isDone {
			get { return _task.IsCompleted; }
		}

		public string text {
			get { return _task.IsCompletedSuccessfully ? _task.Result : ""; }
		}

		public string error {
			get { return _task.IsFaulted ? _task.Exception.InnerException.Message : null; }
		}
	}

	public class WaitForFixedUpdate
	{
	}
}
