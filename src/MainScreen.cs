/*
 * Top-level controller: it attaches and initialises the start view, game view, sound manager and
 * dialog manager on named scene objects, then switches between the start and game screens. init
 * must run before the static current accessor or any other member is used, because it sets current
 * and creates every part. showStart and showGame each hide one view and show the other.
 */
using UnityEngine;

public class MainScreen : MonoBehaviour
{
		#region private parameters content
		
		private static MainScreen _current = null;
		private StartView _startView;
		private GameView _gameView;
		private DialogManager _dialogManager;

		private DialogView _dialogView;
		
		private SoundManager _soundManager;

		#endregion
		
		#region spread function content

		public void init ()
		{
				
				_current = this;
				
				_startView = GameObject.Find ("/UI Root/StartView").AddComponent<StartView> ();
				
				_startView.init ();
				
				_gameView = GameObject.Find ("/t2_root/GameView").AddComponent<GameView> ();
				_gameView.init ();
				
				_soundManager = this.gameObject.AddComponent<SoundManager> ();
				_soundManager.init ();
				// Background music starts once, here in init, and not in showStart or showGame.
				_soundManager.playBgAudio ();
				
				createDialogManager ();
		}

		public void destroy ()
		{
				_startView.destroy ();
				_startView = null;
				_gameView.destroy ();
				_gameView = null;
				_soundManager.destroy ();
		}

		public void showStart ()
		{
				_startView.show ();
				// Hiding the game view also unregisters its frame loop and destroys all of its
				// sprites.
				_gameView.hidden ();
		}

		public void showGame ()
		{
				// Reset before show(), because show() adds the base piece, which already
				// increments catNumber.
				Global.rulerHeight = 0;
				Global.catNumber = 0;
				_startView.hidden ();
				_gameView.show ();
		}
		
		public static MainScreen current {
				get {
						return _current;
				}
		}
		
		public StartView startView {
				get {
						return _startView;
				}
		}
		
		public GameView gameView {
				get {
						return _gameView;
				}
		}
		
		public SoundManager soundManager {
				get {
						return _soundManager;
				}
		}

		private void createDialogManager ()
		{
				_dialogView = GameObject.Find ("/UI Root/DialogView").AddComponent<DialogView> ();
				_dialogView.init ();
				// The dialog manager is built on the DialogView transform, so dialogs are created
				// under that object.
				_dialogManager = new DialogManager (_dialogView.transform);
		}
		
		protected void removeDialogManager ()
		{
				// Destroy on a component removes only the DialogView component, not its
				// GameObject.
				Destroy (_dialogView);
				_dialogManager.destroy ();
				_dialogManager = null;
		}
		public DialogView dialogView {
				get {
						return _dialogView;
				}
		}
		
		public DialogManager dialogManager {
				get {
						return _dialogManager;
				}
		}
		
		#endregion
}
