/*
 * Runs one round of play: it attaches the scenery, life display and camera, creates MaoSprite
 * objects, keeps the stacked ones in a list and scrolls the camera as the stack rises. show places
 * a fixed base sprite and registers onLoop with LoopManager, and hidden unregisters it and
 * destroys every sprite. Each frame the current moving sprite, the camera and the background
 * advance, then a new touch tells the moving sprite to jump. When an added sprite sits high enough
 * on screen the camera climbs, and only after that climb ends are low sprites removed and the next
 * one created.
 */
using System.Collections.Generic;
using UnityEngine;


public class GameView : MonoBehaviour
{
		#region private parameters content
		private GameViewBg _gameViewBg = null;
		private GameViewTop _gameViewTop = null;
		private List<MaoSprite> _maoSpriteList = null;
		private MaoSprite _moveMaoSprite = null;
		private float _oldTopMaoY = 0;
		private int _createMaoCount = 0;
		
		private GameCamera _gameCamera;
		#endregion
		
		#region spread function content
		
		public void init ()
		{
				
				// GameViewBg and GameViewTop hide themselves inside their own init, so nothing
				// shows until show is called.
				_gameViewBg = GameObject.Find ("/t2_root/GameView/Bg").AddComponent<GameViewBg> ();
				
				_gameViewBg.init (this);
				
				_gameViewTop = GameObject.Find ("/UI Root/GameViewTop").AddComponent<GameViewTop> ();
				
				_gameViewTop.init (this);
				
				_gameCamera = Camera.main.gameObject.AddComponent<GameCamera> ();
				_gameCamera.init (this);
				
				_maoSpriteList = new List<MaoSprite> ();
				
		}

		public void destroy ()
		{
				hidden ();
				_gameViewBg.destroy ();
				_gameViewBg = null;
		}
		
		public GameViewBg gameViewBg {
				get {
						return _gameViewBg;
				}
		}
		
		public void show ()
		{
				_gameViewBg.show ();
				_gameViewTop.show ();
				
				_gameCamera.show ();
				
				// createBottomMao places the base and, through addMaoToList, either starts a
				// camera climb or creates the first moving sprite.
				createBottomMao ();
				
				LoopManager.getInstance ().addFunc (onLoop);
		}
		
		public void hidden ()
		{
				// Unsubscribing first stops onLoop from running against sprites that are being
				// destroyed below.
				LoopManager.getInstance ().removeFunc (onLoop);

				if (_moveMaoSprite) {
						_moveMaoSprite.destroy ();
						_moveMaoSprite = null;
				}

				
				
				MaoSprite maoSprite;
				int i = 0;
				for (; i < _maoSpriteList.Count; i++) {
						maoSprite = _maoSpriteList [i];
						maoSprite.destroy ();
						maoSprite = null;
				}
				_maoSpriteList.Clear ();

				_gameViewBg.hidden ();
				_gameViewTop.hidden ();
		}

		public List<MaoSprite> maoSpriteList {
				get {
						return _maoSpriteList;
				}
		}

		public MaoSprite getTopMaoSprite ()
		{
				// Requires a non-empty list; on an empty list the index is -1 and List throws
				// ArgumentOutOfRangeException.
				return _maoSpriteList [_maoSpriteList.Count - 1];
		}
		
		public void addTopMao (MaoSprite v)
		{
				addMaoToList (v);
		}
		
		private void addMaoToList (MaoSprite v)
		{
				
				Vector3 lastP = _maoSpriteList.Count == 0 ? _moveMaoSprite.transform.position : getTopMaoSprite ().transform.position;
				
				_maoSpriteList.Add (v);
				// The ruler target comes from _moveMaoSprite, not from the argument v.
				_gameViewBg.moveRulerToY (_moveMaoSprite.getColliderCenter ().y);
				
				// toY is the moving sprite's height above the screen bottom; for example 14 is at
				// least 13, so the camera climbs 14 - 6.6 = 7.4 and leaves the sprite about 6.6
				// above the new bottom.
				float toY = _moveMaoSprite.transform.position.y - getBottomY ();
				
				if (toY >= 13) {
						_gameCamera.moveOnOffsetY (toY - 6.6f);
				} else {
						// Without a climb the next sprite is created at once; otherwise
						// onCameraMoveOver creates it when the climb ends.
						createMao ();
				}
				Global.catNumber++;
		}
		
		public void onCameraMoveOver ()
		{
				removeBottomMaos ();
				createMao ();
		}
		
		private void removeBottomMaos ()
		{
				// Walking backward lets Remove shrink the list without skipping the element after
				// a removed one; a sprite is dropped once its collider centre is more than 2 units
				// below the screen bottom.
				int i = _maoSpriteList.Count - 1;
				float bottomY = getBottomY () - 2;
				MaoSprite m;
				for (; i >= 0; i--) {
						m = _maoSpriteList [i];
						if (m.getColliderCenter ().y < bottomY) {
								_maoSpriteList.Remove (m);
								m.destroy ();
								m = null;
						}
				}
		}
		
		public float getBottomY ()
		{
				// The screen bottom in world y is the camera's y minus half of
				// Global.getScreenHeight().
				return _gameCamera.transform.position.y - Global.getScreenHeight () / 2;
		}
		
		public float getCenterY ()
		{
				return _gameCamera.transform.position.y;
		}
		
		private void createBottomMao ()
		{
				_moveMaoSprite = createMao ();
				// The base sprite is placed at a fixed point, stopped and stripped of its cloud
				// before it is listed as the first stacked sprite.
				_moveMaoSprite.transform.position = Vector3.zero + new Vector3 (0, -3, -4);
				_moveMaoSprite.state = MaoSprite.STATE_STOP;
				_moveMaoSprite.deleteClound ();
				addMaoToList (_moveMaoSprite);

		}
		
		#endregion
	
		#region private function
		
		public MaoSprite createMao ()
		{
				GameObject maoSpriteGameObject = ResourceManager.getIns ().sceneQuene.InstantiateObj ("Scene2/Mao1", true);

				maoSpriteGameObject.transform.parent = GameObject.Find ("t2_root").transform;
				
				
				// New sprites start 5 units above the current screen bottom.
				float y = getBottomY () + 5;
				
				// Each creation pulls z 0.0001 closer to zero than the last, so no two sprites
				// share a depth; the third created gets z -4.0002.
				maoSpriteGameObject.transform.localPosition = Vector3.zero + new Vector3 (0, y, -4 - _createMaoCount++*0.0001f);
				
				// Every call replaces _moveMaoSprite, so the new sprite becomes the one onLoop
				// drives and jumpPress acts on.
				_moveMaoSprite = maoSpriteGameObject.AddComponent<MaoSprite> ();
				_moveMaoSprite.init (this);
				
				return _moveMaoSprite;
		}
		
		public void removeMao (MaoSprite maoSprite)
		{
				maoSprite.destroy ();
				maoSprite = null;
				// When the last life is lost the game-over sound plays and the result dialog
				// opens; otherwise a fresh sprite replaces the removed one.
				if (_gameViewTop.onLoseLifeOver ()) {
						MainScreen.current.soundManager.playGameOverAudio ();
						MainScreen.current.dialogManager.createDialog<ResultDialog> (DialogName.DIALOG_RESULT, null);
				} else {
						createMao ();
				}
		}

		private void onLoop ()
		{
				if (_moveMaoSprite) {
						_moveMaoSprite.onLoop ();
				}
				_gameCamera.onLoop ();
				_gameViewBg.onLoop ();
				mouseEventLoop ();
		}
		
		private void mouseEventLoop ()
		{
				// Escape quits even while the game is paused.
				if (Input.GetKeyDown (KeyCode.Escape)) {
						Application.Quit ();
				}
				if (Global.gamePause) {
						return;
				}
				TouchEvent ();
		}

		private void MouseEvent ()
		{
				if (Input.GetMouseButtonDown (0)) {
						
						jumpPress ();
				} else if (Input.GetMouseButtonUp (0)) {
						jumpRelease ();
				}
		}
		
		private void TouchEvent ()
		{
				// Only the first touch is read: its Began phase triggers a jump and its Ended
				// phase calls jumpRelease.
				if (Input.touchCount > 0) {
						Touch t = Input.GetTouch (0);
						if (t.phase == TouchPhase.Began) {
								jumpPress ();
						} else if (t.phase == TouchPhase.Ended) {
								jumpRelease ();
						}

				}
		}

		private void jumpPress ()
		{
				if (_moveMaoSprite) {
						_moveMaoSprite.onJump ();
				}
		}
		
		private void jumpRelease ()
		{
				
		}
		#endregion
}
