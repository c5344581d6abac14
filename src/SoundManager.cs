/*
 * Loads the game's audio clips from ResourceManager's sound queue and plays them through two
 * AudioSource components added to this object. One source loops the background clip, and the other
 * plays effects with PlayOneShot so overlapping effects do not cut each other off. init must run
 * before any play method, because it loads the clips and creates both sources.
 */
using UnityEngine;


public class SoundManager : MonoBehaviour
{
		#region private parameters content
		
		public AudioClip jumpClip;
		public AudioClip rightClip;
		public AudioClip standClip;
		public AudioClip deadClip;

		public AudioClip gameOverClip;

		
		public AudioClip bgAudio;
		
		public AudioClip btnAudio;

		public AudioSource _effectAudioSource;
		public AudioSource _bgAudioSource;
		
		#endregion
		
		#region spread function content
		public void init ()
		{
				loadAllSound ();
				
				// The first source added is used for effects and the second for background music.
				_effectAudioSource = this.gameObject.AddComponent<AudioSource> ();
				_bgAudioSource = this.gameObject.AddComponent<AudioSource> ();
		}

		public void destroy ()
		{
				// Only these four clips are destroyed; gameOverClip, bgAudio and btnAudio are left
				// as they are.
				Destroy (jumpClip);
				Destroy (rightClip);
				Destroy (standClip);
				Destroy (deadClip);
		}
		
		
		
		private void loadAllSound ()
		{
				jumpClip = ResourceManager.getIns ().soundQuene.GetAudioClip ("sound-jump", "Music", false);
				rightClip = ResourceManager.getIns ().soundQuene.GetAudioClip ("sound-right", "Music", false);
				standClip = ResourceManager.getIns ().soundQuene.GetAudioClip ("sound-stand", "Music", false);
				deadClip = ResourceManager.getIns ().soundQuene.GetAudioClip ("sound-dead", "Music", false);
				
				gameOverClip = ResourceManager.getIns ().soundQuene.GetAudioClip ("over", "Music", false);
				
				bgAudio = ResourceManager.getIns ().soundQuene.GetAudioClip ("sound-bg", "Music", false);
				btnAudio = ResourceManager.getIns ().soundQuene.GetAudioClip ("sound-click", "Music", false);
		}
		
		public void playBgAudio ()
		{
				_bgAudioSource.clip = bgAudio;
				// Looping keeps the background clip repeating until the source is stopped.
				_bgAudioSource.loop = true; 
				_bgAudioSource.Play ();
		}

		public void playClickAudio ()
		{
				_effectAudioSource.PlayOneShot (btnAudio);
		}
		
		public void playJumpAudio ()
		{
				_effectAudioSource.PlayOneShot (jumpClip);
		}
		
		public void playRightAudio ()
		{
				_effectAudioSource.PlayOneShot (rightClip);
		}
		public void playStandAudio ()
		{
				_effectAudioSource.PlayOneShot (standClip);
		}
		public void playDeadAudio ()
		{
				_effectAudioSource.PlayOneShot (deadClip);
		}
		
		public void playGameOverAudio ()
		{
				_effectAudioSource.PlayOneShot (gameOverClip);
		}
		#endregion
		
		#region private function

		
		#endregion
}
