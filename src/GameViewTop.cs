/*
 * Shows the player's lives as five UISprite icons that it finds by child name inside an
 * instantiated MaoLife object. show resets the dead count and reactivates every icon, and
 * onLoseLifeOver hides one icon per call and reports when all of them are gone.
 */
using UnityEngine;


public class GameViewTop : MonoBehaviour
{
		#region private parameters content
		private GameView _gameView = null;
		private GameObject _topGameObj = null;
		private UISprite[] _lifeSprites;
		private int _deadNum;
		#endregion
		
		#region spread function content
		
		public void init (GameView v)
		{
				_gameView = v;
				createItems ();
				hidden ();
		}

		public void destroy ()
		{
				Destroy (_topGameObj);
				_topGameObj = null;
		}
		
		
		public void show ()
		{
				_deadNum = 0;
				
				int i = 0;
				for (; i < _lifeSprites.Length; i++) {
						_lifeSprites [i].gameObject.SetActive (true);
				}
				
				_topGameObj.SetActive (true);
		}
		
		public void hidden ()
		{
				_topGameObj.SetActive (false);
		}
		
		public bool onLoseLifeOver ()
		{
				// The first call hides index 0 and the fifth hides index 4 and returns true; show
				// must reset the count before a sixth call, since that would index past the array.
				_deadNum++;
				_lifeSprites [_deadNum - 1].gameObject.SetActive (false);
				return _deadNum >= _lifeSprites.Length;
		}
		
		
		#endregion
	
		#region private function
		
		private void createItems ()
		{
				this._topGameObj = ResourceManager.getIns ().sceneQuene.InstantiateObj ("Scene2/MaoLife", true);
				
				Transform trans = this._topGameObj.transform;
				trans.parent = this.gameObject.transform;
				// The instance is reset to its parent's origin and to unit scale.
				trans.localPosition = Vector3.zero;
				trans.localScale = Vector3.one;
				
				_lifeSprites = new UISprite[5];
				_lifeSprites [0] = trans.FindChild ("MaoLife1").GetComponent<UISprite> ();
				_lifeSprites [1] = trans.FindChild ("MaoLife2").GetComponent<UISprite> ();
				_lifeSprites [2] = trans.FindChild ("MaoLife3").GetComponent<UISprite> ();
				_lifeSprites [3] = trans.FindChild ("MaoLife4").GetComponent<UISprite> ();
				_lifeSprites [4] = trans.FindChild ("MaoLife5").GetComponent<UISprite> ();
		}
		#endregion
}
