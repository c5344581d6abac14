/*
 * A per-frame tick source: a singleton component that raises onTick from Update unless
 * Global.gamePause or its own isPause is set.
 */
using UnityEngine;

public class TimerManager : MonoBehaviour
{
	public event Function onTick;
	
	
	private static TimerManager _instance;
	
	private bool _isPause;
	
	public TimerManager ()
	{
	}
	
	public static TimerManager getInstance ()
	{
		if (_instance == null)
		{
			// Created lazily on Camera.main's GameObject, so a camera tagged MainCamera must exist
			// at the first call.
			_instance = Camera.main.gameObject.AddComponent< TimerManager > ();
		}
		return _instance;
	}
	
	public bool isPause {
		set
		{
			_isPause = value;
		}
		get 
		{
			return _isPause;
		}
	}
	
	void Update ()
	{
		// Listeners get no tick while the game or this timer is paused.
		if (Global.gamePause || _isPause) {
			return;
		}
		
		if (onTick != null) {
			onTick ();
		}
	}
	void OnDestroy ()
	{
		// Clearing the instance lets the next getInstance create a fresh timer with no listeners.
		onTick = null;
		_instance = null;
	}
}
