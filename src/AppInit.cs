/*
 * Boots the game: caps the frame rate at 60, adds a MainScreen and shows its start screen, then
 * drives LoopManager once per rendered frame.
 */
using UnityEngine;

public class AppInit : MonoBehaviour
{
	
	public AppInit ()
	{
		
	}
	
	void Awake ()
	{		
		Application.targetFrameRate = 60;
	}
	
	void Start ()
	{
		initGameData ();
		startGame ();
	}
	
	void Update ()
	{
		// Both loop phases run from Update, so fixedUpdate here is paced by rendered frames, not
		// by Unity's physics step.
		LoopManager.getInstance ().update ();
		LoopManager.getInstance ().fixedUpdate ();
	}
	
	private void initGameData ()
	{		
		
		
	}
	
	private void startGame ()
	{
		MainScreen mainScreen = gameObject.AddComponent<MainScreen> ();
		mainScreen.init();
		mainScreen.showStart();
		
	}
	
	
}
