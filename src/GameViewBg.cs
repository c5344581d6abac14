/*
 * Builds and animates the scenery behind the game view: a moving background, a second background,
 * the Yun sprite, two Tree_Body segments and a height ruler, all parented under this object. init
 * creates them and then hides the object until show reactivates it and resets the background. Each
 * frame onLoop eases the ruler toward the target set by moveRulerToY and drifts the Yun sprite
 * left, respawning it when it passes a random point. GameCamera calls onCameraMoveY with each step
 * of its climb, which shifts the background by that step and leapfrogs the trunk segments upward.
 */
using System;
using UnityEngine;


public class GameViewBg : MonoBehaviour
{
		#region private parameters content
		private GameObject _bgGameObj = null;
		private GameObject _bg2GameObj = null;
		private GameObject _bgYunGameObj = null;
		
		private GameObject _treeBodyGameObj1 = null;
		private GameObject _treeBodyGameObj2 = null;
		private GameObject _treeRulerGameObj = null;
		private Vector3 _bgInitPosition;
		private float _treeBodyHeight;
		
		private float _rulerMoveY;
		private int _rulerMoveCount;
		private float _curRulerY;
		
		private GameView _gameView = null;
		private TreeRuler _treeRuler = null;
		
		private float _yunStartPositionX;
		private float _yunDestPositionX;
		#endregion
		
		#region spread function content
		
		public void init (GameView v)
		{
				_gameView = v;
				createItems ();
				// Hiding right after creation keeps the scenery invisible until GameView calls
				// show.
				hidden ();
		}

		public void destroy ()
		{
				Destroy (this._bgGameObj);
				Destroy (this._bg2GameObj);
				Destroy (this._bgYunGameObj);
				Destroy (this._treeBodyGameObj1);
				Destroy (this._treeBodyGameObj2);
				Destroy (this._treeRulerGameObj);
				
				this._bgGameObj = null;
				this._bg2GameObj = null;
				this._bgYunGameObj = null;
				this._treeBodyGameObj1 = null;
				this._treeBodyGameObj2 = null;
				this._treeRulerGameObj = null;
		}
		
		public void onLoop ()
		{
				moveRuler ();
				moveYun ();
		}
		
		public void show ()
		{
				this.gameObject.SetActive (true);
				_bgGameObj.transform.localPosition = _bgInitPosition;
		}
		
		public void hidden ()
		{
				this.gameObject.SetActive (false);
		}
		
		public void onCameraMoveY (float y)
		{
				moveBgOnOffsetY (y);
				moveTreeBody ();
		}
		
		private void moveBgOnOffsetY (float y)
		{
				// The background moves by the same amount the camera just moved.
				this._bgGameObj.transform.localPosition += new Vector3 (0, y, 0);
		}

		private void moveRuler ()
		{
				if (_rulerMoveCount > 0) {
						_rulerMoveCount--;
						// The ruler closes a quarter of the remaining gap each frame; moving from
						// 0 toward 8 it reaches 2, then 3.5, then 4.625.
						_curRulerY = _treeRulerGameObj.transform.localPosition.y + (_rulerMoveY - _treeRulerGameObj.transform.localPosition.y) / 4;
						_treeRulerGameObj.transform.localPosition = new Vector3 (_treeRulerGameObj.transform.localPosition.x, _curRulerY, _treeRulerGameObj.transform.localPosition.z);
						if (_treeRuler != null) {
								// The shown value is (y + 10) * 10, floored in setText; a ruler at
								// local y -4.8 shows 52.
								_treeRuler.setText ((_curRulerY + 10) * 10);
						}
				}
		}
		
		public void moveRulerToY (float y)
		{
				// A new call restarts the 20-frame count and replaces the target, so a move in
				// progress is redirected rather than queued.
				_rulerMoveCount = 20;
				_rulerMoveY = y;
		}
		
		public float getTreeRulerY ()
		{
				return _treeRulerGameObj.transform.localPosition.y;
		}
		
		private void showYun ()
		{
				_yunStartPositionX = 13;
				// The int overload of Random.Range excludes its maximum, so the end point is a
				// whole number from -13 to -22 and the height offset is 3, 4 or 5 above the
				// background.
				_yunDestPositionX = -UnityEngine.Random.Range (13, 23);
				_bgYunGameObj.transform.localPosition = Vector3.zero +
						new Vector3 (_yunStartPositionX, _bgGameObj.transform.localPosition.y + UnityEngine.Random.Range (3, 6), -1);
		}
		
		private void moveYun ()
		{
				// At 0.02 units per frame, crossing from x 13 to x -13 takes 1300 frames.
				_bgYunGameObj.transform.localPosition += new Vector3 (-0.02f, 0, 0);
				if (_bgYunGameObj.transform.localPosition.x < _yunDestPositionX) {
						showYun ();
				}
		}
		
		private void moveTreeBody ()
		{
				// toY is 1 unit above the camera centre; once a segment's origin falls below it,
				// the other segment is stacked on top of it.
				float toY = _gameView.getCenterY () + 1;

				if (_treeBodyGameObj1.transform.localPosition.y < toY) {
						// When segment 1 drops below toY, segment 2 is placed one _treeBodyHeight
						// above it; if segment 2 is then also below, segment 1 goes on top of
						// segment 2.
						_treeBodyGameObj2.transform.localPosition = _treeBodyGameObj1.transform.localPosition + new Vector3 (0, _treeBodyHeight, 0);
				}
				if (_treeBodyGameObj2.transform.localPosition.y < toY) {
						
						_treeBodyGameObj1.transform.localPosition = _treeBodyGameObj2.transform.localPosition + new Vector3 (0, _treeBodyHeight, 0);
				}
		}
	
		#endregion
	
		#region private function
		private void createItems ()
		{
				_bgGameObj = ResourceManager.getIns ().sceneQuene.InstantiateObj ("Scene2/Scene2_Bg", true);
				_bgGameObj.transform.parent = this.gameObject.transform;
				_bgGameObj.transform.localPosition = Vector3.zero;
				
				_bg2GameObj = ResourceManager.getIns ().sceneQuene.InstantiateObj ("Scene2/Scene2_Bg2", true);
				_bg2GameObj.transform.parent = this.gameObject.transform;
				_bg2GameObj.transform.localPosition = Vector3.zero + new Vector3 (0, -3.8f, -1);
				
				this._bgYunGameObj = ResourceManager.getIns ().sceneQuene.InstantiateObj ("Scene2/Scene2_Bg_Yun", true);
				this._bgYunGameObj.transform.parent = this.gameObject.transform;

				this._treeBodyGameObj1 = ResourceManager.getIns ().sceneQuene.InstantiateObj ("Scene2/Tree_Body", true);
				this._treeBodyGameObj1.transform.parent = this.gameObject.transform;
				// The trunk's x is 6 units right of the left edge, taking Global.getScreenWidth()
				// as the full width.
				float tx = -Global.getScreenWidth () / 2 + 6;
				
				_treeBodyGameObj1.transform.localPosition = Vector3.zero + new Vector3 (tx, 2.5f, -2);
				
				// Subtracting 0.16 from the sprite's height makes stacked segments overlap by that
				// amount.
				_treeBodyHeight = _treeBodyGameObj1.GetComponent<tk2dSprite> ().GetBounds ().size.y - 0.16f;
				
				this._treeBodyGameObj2 = ResourceManager.getIns ().sceneQuene.InstantiateObj ("Scene2/Tree_Body", true);
				this._treeBodyGameObj2.transform.parent = this.gameObject.transform;
				
				_treeBodyGameObj2.transform.localPosition = _treeBodyGameObj1.transform.localPosition + new Vector3 (0, _treeBodyHeight, 0);
				
				
				this._treeRulerGameObj = ResourceManager.getIns ().sceneQuene.InstantiateObj ("Scene2/Tree_Ruler", true);
				this._treeRulerGameObj.transform.parent = this.gameObject.transform;
				
				// The ruler sits 4.8 units left of the trunk at a fixed y of -4.8.
				_treeRulerGameObj.transform.localPosition = Vector3.zero + new Vector3 (_treeBodyGameObj1.transform.localPosition.x - 4.8f, -4.8f, -3);
				_treeRuler = _treeRulerGameObj.AddComponent<TreeRuler> ();
				_treeRuler.init ();
				// The first reading uses the ruler's world position, while moveRuler uses its
				// local position.
				_treeRuler.setText ((_treeRuler.transform.position.y + 10) * 10);
				
				// The start position is captured after placement, so show can restore it after
				// climbs have moved the background.
				this._bgInitPosition = _bgGameObj.transform.localPosition;
				showYun ();
		}
		#endregion
}
