/*
 * Lazily created singleton that holds two multicast delegates and invokes them whenever its update
 * and fixedUpdate methods are called. Callers subscribe with addFunc or addFixedFunc and
 * unsubscribe with the matching remove method.
 */
using UnityEngine;


public class LoopManager
{
		#region private parameters content
		private static LoopManager _instance = null;
		
		private Function _func = null;
		private Function _fixedFunc = null;
		
		#endregion
		
		#region spread function content

		public static LoopManager getInstance ()
		{
				if (_instance == null) {
						_instance = new LoopManager ();
				}		
				return _instance;
		}

		public void destroy ()
		{
				
		}
		
		public void update ()
		{
				if (_func != null) {
						_func ();
				}		
		}
		
		public void fixedUpdate ()
		{
				if (_fixedFunc != null) {
						_fixedFunc ();
				}		
		}

		public void addFunc (Function func)
		{
				// Adding the same handler twice makes it run twice per update, and each removeFunc
				// call drops only one copy.
				_func += func;
		}
		
		public void removeFunc (Function func)
		{
				_func -= func;
		}
		
		public void addFixedFunc (Function func)
		{
				_fixedFunc += func;
		}
		
		public void removeFixedFunc (Function func)
		{
				_fixedFunc -= func;
		}
		#endregion

		#region events
		#endregion
	
		#region private function

		private LoopManager ()
		{
       
		}

		#endregion
}
