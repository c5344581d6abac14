/*
 * Eases the main camera upward over a fixed number of frames after GameView asks for an offset,
 * passing each step's shift to the background and calling GameView back when the move ends; init
 * must run first.
 */
using UnityEngine;


public class GameCamera : MonoBehaviour
{
		#region private parameters content
		
		private GameView _gameView = null;
		private Vector3 _initPosition;
		private int _moveCount = 0;
		private float _destY;
		private float _moveOffsetY;
		#endregion
		
		#region spread function content
		
		public void init (GameView v)
		{
				_gameView = v;
				_initPosition = transform.position;
		}
		
		public void moveOnOffsetY (float y)
		{
				_destY = transform.position.y + y;
				_moveCount = 20;
		}
		
		public void show ()
		{
				transform.position = _initPosition;
		}
		
		public void onLoop ()
		{
				if (_moveCount > 0) {
						_moveCount--;
						// Each frame covers a fifth of the remaining gap, so after the 20 frames
						// about 99% of the requested offset has been travelled.
						_moveOffsetY = (_destY - transform.position.y) / 5;
						transform.position = new Vector3 (_initPosition.x, transform.position.y + _moveOffsetY, _initPosition.z);
						_gameView.gameViewBg.onCameraMoveY (_moveOffsetY);
						if (_moveCount == 0) {
								_gameView.onCameraMoveOver ();
						}
				}
		}
		#endregion
	
		#region private function
		
		#endregion
}
