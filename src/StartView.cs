/*
 * Lazily builds the start menu the first time show is called and wires up its two buttons: start
 * plays the click sound and asks MainScreen to switch to the game, and exit quits the application.
 */
using UnityEngine;


public class StartView : MonoBehaviour
{
		#region private parameters content
	
		private GameObject _gameObject;
	
		private UIImageButton _startBtn;
		private UIImageButton _exitBtn;
		
		#endregion
		
		#region spread function content
		public void init ()
		{
				
		}

		public void destroy ()
		{
				
		}

		public void show ()
		{
		
				// The menu is instantiated once; later show calls only reactivate it, so the click
				// handlers are never added twice.
				if(_gameObject==null){
						_gameObject = ResourceManager.getIns ().sceneQuene.InstantiateObj ("Scene1", false);
				
						_gameObject.transform.parent = GameObject.Find ("UI Root").transform;
						_gameObject.transform.localPosition = new Vector3(0,0,-8);
						_gameObject.transform.localScale = new Vector3(1,1,1);
						// Both buttons are found by child name, so the Scene1 object must contain
						// startBtn and exitBtn.
						_startBtn = (_gameObject.transform.FindChild("startBtn")).GetComponent<UIImageButton>();
						_exitBtn = (_gameObject.transform.FindChild("exitBtn")).GetComponent<UIImageButton>();
						UIEventListener.Get (_startBtn.gameObject).onClick +=onStartBtnClick;
						UIEventListener.Get (_exitBtn.gameObject).onClick +=onExitBtnClick;
				}
				
				_gameObject.SetActive(true);
		}

		private void onStartBtnClick(GameObject btn){
				MainScreen.current.soundManager.playClickAudio ();
				MainScreen.current.showGame();
		}
		
		private void onExitBtnClick(GameObject btn){
				Application.Quit ();
		}

		public void hidden ()
		{
		
				// Requires a prior show, because _gameObject is still null until then.
				_gameObject.SetActive(false);
		}
		#endregion
}
