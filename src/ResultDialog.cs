/*
 * Shows this round's height and cat count from Global next to the stored bests and saves any new
 * best to PlayerPrefs. Replay returns to the start screen and then closes the dialog.
 */
using UnityEngine;

public class ResultDialog : BasicDialog {

	private UIImageButton _replayBtn;
	
	private UILabel _rulerMaxLabel;
	
	private UILabel _catNumberMaxLabel;
	
	private UILabel _rulerLabel;
	
	private UILabel _catNumberLabel;	
	
	public override void init(){
		_replayBtn = transform.FindChild ("replayBtn").GetComponent<UIImageButton> ();
		_rulerMaxLabel = transform.FindChild("hisHighLabel").GetComponent<UILabel> ();
		_catNumberMaxLabel = transform.FindChild("hisNumLabel").GetComponent<UILabel> ();
		_rulerLabel = transform.FindChild("curHighLabel").GetComponent<UILabel>();
		_catNumberLabel = transform.FindChild("curNumLabel").GetComponent<UILabel>();
		
		
		
		// GetInt returns 0 when no best has been stored yet.
		int	rulerMax = PlayerPrefs.GetInt("ruler_max");
		int catNumberMax = PlayerPrefs.GetInt("cat_max");
		
		_rulerLabel.text = "" + Global.rulerHeight;
		_catNumberLabel.text = ""+ Global.catNumber;
		
		// The labels show the previous best, because saving happens after they are set.
		_rulerMaxLabel.text = "" + rulerMax;
		_catNumberMaxLabel.text = ""+ catNumberMax;
		
		if (rulerMax < Global.rulerHeight) {
			PlayerPrefs.SetInt("ruler_max",Global.rulerHeight);	
		}
		
		if (catNumberMax < Global.catNumber) {
			PlayerPrefs.SetInt("cat_max",Global.catNumber);
		}
		
		UIEventListener.Get (_replayBtn.gameObject).onClick +=onReplayClick;
	}
	
	public override void destroy(){
			// Unsubscribes before the GameObject is destroyed; DialogManager calls this when close
			// runs.
			UIEventListener.Get (_replayBtn.gameObject).onClick -=onReplayClick;
			GameObject.Destroy (gameObject);
	}
	
	private void onReplayClick(GameObject obj) {
		MainScreen.current.soundManager.playClickAudio();
		MainScreen.current.showStart ();
		close ();
	}
}
