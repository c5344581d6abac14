/*
 * Drives one cat sprite through a state machine that onLoop advances once per loop. While idle it
 * bobs inside the screen margins; onJump launches it in a decaying arc, and on the way down it
 * lands if it comes within _radius of the current top sprite's collider centre. After landing it
 * circles that centre for 30 loops and is kept if its tilt stays within 40 degrees of upright, at
 * which point GameView.addTopMao stacks it. Otherwise it falls as DEAD until it drops below the
 * view and GameView removes it.
 */
using UnityEngine;

public class MaoSprite : MonoBehaviour {
	
	private float _speedX = 0.05f;
	
	private float _speedY = 0.01f;
	
	private int _direct;
	
	private int _directY;
	
	private float _moveX;
	
	private float _moveY;
	
	private float _jumpY;
	
	private float _jumpResetY;
	
	private float _jumpX;
	
	private float _jumpResetX;
	
	private float _radius = 1.6f;
	
	private float _curX;
	
	private float _curY;
	
	private float _marginLeft;
	
	private float _marginRight;
	
	private float _marginTop;
	
	private float _marginBottom;
	
	private int _roundCircleDirect;
	
	private int _roundCircleCount;

	private float _roundCircleDestAngleZ;
	
	private MaoSprite _topMaoSprite;
		
	private float _roundCircleX;
	
	private float _roundCircleY;
	
	private float _currentRotate;
	
	private float _rotateAngle;
	
	public const int STATE_STOP = 0;
	
	public const int STATE_IDLE = 1;
	
	public const int STATE_JUMP = 2;
	
	public const int STATE_ON_TOP = 3;
	
	public const int STATE_DEAD = 4;
	
	public int state;	
	
	private GameView _gameView;

	private Function _callBack;
	
	private GameObject _yunGameObj;

	private SoundManager _soundManager;

	// Use this for initialization
	public void init (GameView v) {
		_gameView = v;
		_soundManager = MainScreen.current.soundManager;
		// Global's view is 20 units high, so a 16:9 screen is about 35.6 units wide and x stays
		// within about ±17.1.
		_marginLeft = -Global.getScreenWidth () / 2 + 0.7f;
		
		_marginRight = Global.getScreenWidth () / 2 - 0.7f;
		
		// The vertical bob stays within 0.5 above or below the starting y.
		_marginTop = this.gameObject.transform.position.y + 0.5f; 
		
		_marginBottom = this.gameObject.transform.position.y - 0.5f;

		_direct = 1;
		_directY = 1;
		onIdle ();
		createClound ();
	}

	public void destroy ()
	{
		Destroy (gameObject);

	}

	public void onIdle ()
	{
		state = STATE_IDLE;
		playIdle ();
	}
	
	public void onJump ()
	{
		// Jumps are ignored unless the sprite is idle, so extra input during a jump does nothing.
		if (state == STATE_IDLE) {
			deleteClound();
			playJump ();
			startJump ();
		}
		
	}
	
	private void startJump ()
	{
		// Upward speed starts at 0.66 and loses 0.02 per loop, so the jump peaks after 33 loops.
		// Sideways speed starts at 0.05 in the facing direction and loses 1/50 of that start value
		// per loop, reaching zero after about 50 loops.
		_jumpY = 0.66f;
		_jumpResetY = -0.02f;
		_jumpX = _direct * _speedX;
		_jumpResetX = -_jumpX/50;
		
		// The landing target is fixed at launch.
		_topMaoSprite = _gameView.getTopMaoSprite ();
		
		state = STATE_JUMP;
	}	

	public void onLoop ()
	{
		
		if (state == STATE_IDLE) {
			idleMove ();
		} else if (state == STATE_JUMP || state == STATE_DEAD) {
			// DEAD sprites reuse the jump physics, so they keep falling.
			jumpMove ();
		} else if (state == STATE_ON_TOP) {
			onTopMove ();
		}
	}
	
	private void idleMove ()
	{
		_moveX = gameObject.transform.position.x + _direct * _speedX;
		if (_moveX < _marginLeft) {
			_moveX = _marginLeft;
			
			_direct = - _direct;
		} else if (_moveX > _marginRight) {
			_moveX = _marginRight;
			_direct = - _direct;
		}
		
		
		_moveY = gameObject.transform.position.y + _directY * _speedY;
		if (_moveY < _marginBottom) {
			_moveY = _marginBottom;		
			_directY = - _directY;
		} else if (_moveY > _marginTop) {
			_moveY = _marginTop;
			_directY = - _directY;
		}
		
		gameObject.transform.position = new Vector3 (_moveX, _moveY, gameObject.transform.position.z);
	}
	
	private void jumpMove ()
	{
		_curX = gameObject.transform.position.x;
		_curY = gameObject.transform.position.y;
		
		if (_jumpX != 0) {
			_jumpX += _jumpResetX;
			if (Mathf.Abs(_jumpX) <= 0.001f) {
				_jumpX = 0;
			}
		}
		_jumpY += _jumpResetY;
		_curX += _jumpX;
		_curY += _jumpY;
		
		// Falling more than 2 units below the view's bottom counts as a miss.
		if (_curY < _gameView.getBottomY () - 2) {	
			_soundManager.playDeadAudio();
			_gameView.removeMao(this);
		}
		// A landing needs downward speed and STATE_JUMP, so a DEAD sprite never lands.
		// isInActiveArea is tested last because it moves and rotates the sprite.
		if (_jumpY < 0 && state == STATE_JUMP &&isInActiveArea (_curX, _curY)) {
			// checkActiveMaoAngle inside isInActiveArea may have just set DEAD; the sprite then
			// stays where it was placed and falls from there on the next loop.
			if (state == STATE_DEAD) {
				return;
			}
			_jumpY = 0;
			
			// Picks a random orbit direction of -1 or 1.
			_roundCircleDirect = (Random.Range(0,2) == 1)?-1:1;
			
			_roundCircleDestAngleZ = gameObject.transform.localEulerAngles.z + _roundCircleDirect * 10;
			
			_currentRotate = gameObject.transform.localEulerAngles.z;
			
			Debug.Log("_roundCircleDestAngleZ=" + _roundCircleDestAngleZ +","+ gameObject.transform.localEulerAngles.z);
			_roundCircleCount = 30;
			
			state = STATE_ON_TOP;
			playDown();
			_topMaoSprite.playHuk();

			return;
		}
		
		
		gameObject.transform.position = new Vector3 (_curX, _curY, gameObject.transform.position.z);
		
	}
	
	/// <summary>
	/// On a hit, this places the sprite on the circle and runs the angle check. The caller's state
	/// test then tells whether that check failed.
	/// </summary>
	private bool isInActiveArea (float curX, float curY)
	{
		float centerX = _topMaoSprite.getColliderCenter().x;
		float centerY = _topMaoSprite.getColliderCenter().y;	
	
		float dx = curX - centerX;
		float dy = curY- centerY;
		float d = Mathf.Sqrt((dx*dx + dy*dy));
		if (d <= _radius) {
			// Places the sprite on the top of a circle of radius _radius around the one below.
			curY =centerY +Mathf.Sqrt(_radius*_radius - dx * dx);
			// Example: dx 0.96 gives sqrt(2.56 - 0.9216) = 1.28, so y = centre + 1.28.
			gameObject.transform.position = new Vector3 (curX, curY, gameObject.transform.position.z);
			createMaoAngle ();
			
			checkActiveMaoAngle ();
			return true;
		}
		return false;

	}
	
	private void onTopMove ()
	{
		// The count falls from 30, so the sprite moves on 29 loops and succeeds on the 30th unless
		// the angle check fails first.
		_roundCircleCount--;
		if (_roundCircleCount <= 0)	
		{
			onStandSuccess();
			return;
		}
		// At 0.1 degree per loop, the sprite drifts 2.9 degrees around the centre in total.
		_rotateAngle += _roundCircleDirect*0.1f;
		
		// Orbits the collider centre, while the starting angle was measured to the other sprite's
		// transform position.
		gameObject.transform.position = MathHelper.getRotationPositionByDegree (_topMaoSprite.getColliderCenter (), _radius, _rotateAngle, transform.position.z);
		
		checkActiveMaoAngle ();

	}
	
	
	private void onStandSuccess() {
		Debug.Log ("onStandSuccess=" + gameObject.transform.localEulerAngles);
		_gameView.addTopMao (this);
		state = STATE_STOP;
		
		// Invoke looks up playSmile by name after one second, so the method name must match this
		// string.
		Invoke("playSmile", 1f);
	}
	
	private void onStandFail() {
		_jumpY = 0;
		state = STATE_DEAD;
	}
	
	private void createMaoAngle ()
	{
		// Direction from this sprite to the one below; sitting straight above gives -90.
		_rotateAngle = MathHelper.getRotation (gameObject.transform.position, _topMaoSprite.transform.position);
		
		Debug.Log ("rotateMaoAngle=================" + _rotateAngle);
	}
	
	
	
	private void refreshMaoAngle ()
	{
		// Adding 90 means that sitting straight above (-90) gives zero tilt.
		gameObject.transform.localEulerAngles = Vector3.forward * (_rotateAngle + 90);
	}
	
	private void checkActiveMaoAngle ()
	{
		refreshMaoAngle ();
		
		// Fails beyond 40 degrees either side of -90, for example at -45 or -135.
		if (_rotateAngle > -50 || _rotateAngle < -130)
		{
			onStandFail ();
		}
	}
	
	public Vector3 getColliderCenter() {
		// Requires a CapsuleCollider; bounds gives its centre in world space.
		CapsuleCollider collider  = GetComponent<CapsuleCollider>();
		
		return collider.bounds.center;
	}
	
	private void checkDownRaycast() {
	}
	
	private void createClound ()
	{		
		// Uses the cached prefab Prefabs/Scene2/Mao_yun, placed 1.2 below the sprite and 1 lower
		// on z.
		_yunGameObj  = ResourceManager.getIns().sceneQuene.InstantiateObj("Scene2/Mao_yun",true);
		_yunGameObj.transform.parent = transform;
		_yunGameObj.transform.localPosition = new Vector3(0,-1.2f,-1);
	}
	
	public void deleteClound() {
		if (_yunGameObj != null) {
			GameObject.Destroy(_yunGameObj);
		}
	}
	
	public void playIdle ()
	{
		playAction("idle");
	}
	
	public void playJump ()
	{
		
		_soundManager.playJumpAudio();
		playAction ("jump");
	}
	
	public void playDown ()
	{

		_soundManager.playStandAudio();
		playAction("down");
	}
	
	public void playSmile ()
	{
		_soundManager.playRightAudio();

		playAction("smile");
	}
	
	public void playHuk ()
	{
		playOnceAnimation("huk",null);
		// Returns to idle after 0.6 seconds through an Invoke by method name.
		Invoke("playIdle",0.6f);
	}
	
	public void playAction (string action)
	{
		playOnceAnimation(action,null);
	}
	
	public void playOnceAnimation (string action, Function callBack)
	{
		tk2dSpriteAnimator animator = GetComponent<tk2dSpriteAnimator> ();
		// Only one completion callback is kept, so each play replaces the previous one.
		_callBack = callBack;
		tk2dSpriteAnimationClip animationClip = animator.GetClipByName (action);
		// Forces the clip to play once so that AnimationCompleted fires.
		animationClip.wrapMode = tk2dSpriteAnimationClip.WrapMode.Once;
		animator.AnimationCompleted = playAnimationOver;
		animator.Play (animationClip);
	}
	
	private void playAnimationOver (tk2dSpriteAnimator sprite, tk2dSpriteAnimationClip animClip)
	{
		if (_callBack != null) {
			_callBack ();
		}
	}


}
