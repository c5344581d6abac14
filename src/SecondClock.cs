/*
 * A repeating timer that adds up frame time on each TimerManager tick and calls its callback every
 * time the interval is reached, until destroyClock unsubscribes it.
 */
using UnityEngine;

public class SecondClock {
	
	private Function _callBack;
	
	private int _timeActive;
	
	private int _intervalTime;
	
	private bool _isRunning;
	
	public SecondClock ()
	{
	}
	
	public void startClock (Function callBack, float intervalTime)
	{
		if (_isRunning)
		{
			return;
		}
		_isRunning = true;
		_callBack = callBack;
		_timeActive = 0;
		// Seconds become milliseconds: 1.5 gives 1500.
		_intervalTime = (int)(intervalTime*1000);
		TimerManager.getInstance ().onTick += tick;
		
	}
	
	public void addTime(float addTime)
	{
		// The argument is added as milliseconds, unlike startClock's seconds.
		_intervalTime += (int)addTime;	
	}
	public void destroyClock() {
		TimerManager.getInstance().onTick -= tick;
		_callBack = null;
		_isRunning = false;
	}
	
	private void tick() {
		// Each frame is truncated: at 60 fps about 16 ms is counted, so a 1000 ms interval fires
		// on the 63rd frame.
		_timeActive += (int)(Time.deltaTime*1000);
		if (_timeActive >= _intervalTime) {
			// Any overshoot is discarded rather than carried over.
			_timeActive = 0;
			if (_callBack != null) {
				_callBack();
			}
		}		
	}
	
}
