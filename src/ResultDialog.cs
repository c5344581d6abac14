using UnityEngine;

public class ResultDialog : BasicDialog {

	private UIImageButton _replayBtn;
	
	private UILabel _rulerLabel;
	
	private UILabel _catNumberLabel;
	
	private UILabel _rulerMaxRulerLabel;
	
	private UILabel _catNumberMaxLabel;	
	
	public override void init(){
		_replayBtn = transform.FindChild ("replayBtn").GetComponent<UIImageButton> ();
		// The "his" labels show stored bests and the "cur" labels show this run.
		_rulerLabel = transform.FindChild("hisHighLabel").GetComponent<UILabel> ();
		_catNumberLabel = transform.FindChild("hisNumLabel").GetComponent<UILabel> ();
		_rulerMaxRulerLabel = transform.FindChild("curHighLabel").GetComponent<UILabel>();
		_catNumberMaxLabel = transform.FindChild("curNumLabel").GetComponent<UILabel>();
		
		
		
		// Read before saving, so the dialog shows the best from before this run.
		int	rulerScore = PlayerPrefs.GetInt("ruler_max");
		int catNumber = PlayerPrefs.GetInt("cat_max");
		
		_rulerMaxRulerLabel.text = "" + Global.rulerHeight;
		_catNumberMaxLabel.text = ""+ Global.matNumber;
		
		_rulerLabel.text = "" + rulerScore;
		_catNumberLabel.text = ""+ catNumber;
		
		// Saved only when strictly higher; ties leave the stored value.
		if (rulerScore < Global.rulerHeight) {
			PlayerPrefs.SetInt("ruler_max",Global.rulerHeight);	
		}
		
		if (catNumber < Global.matNumber) {
			PlayerPrefs.SetInt("cat_max",Global.matNumber);
		}
		
		UIEventListener.Get (_replayBtn.gameObject).onClick +=onReplayClick;
	}
	
	public override void destroy(){
			UIEventListener.Get (_replayBtn.gameObject).onClick -=onReplayClick;
			GameObject.Destroy (gameObject);
	}
	
	private void onReplayClick(GameObject obj) {
		MainScreen.current.soundManager.playClickAudio();
		MainScreen.current.showStart ();
		// showStart runs before close, so the new screen is up before this dialog is removed.
		close ();
	}
}
