// Stand-in for the SpriteStudio 5 player for Unity (Script_SpriteStudio_Root), written from its callers in src/.
// Nothing is drawn: a played animation runs through its frames in time, fires the user data keys at their
// frames (FunctionUserData) and, when its plays are done, calls FunctionPlayEnd.
using UnityEngine;
using Library_SpriteStudio.Data;

public class Script_SpriteStudio_Root : MonoBehaviour
{
	public enum PlayStyle
	{
		NO_CHANGE,
		NORMAL,
		PINGPONG,
	}

	/// <summary>Called when the plays end; returning false destroys this object</summary>
	public delegate bool FunctionCallBackPlayEnd(Script_SpriteStudio_Root _root, GameObject _objectControl);

	/// <summary>Called when a user data key's frame is reached</summary>
	public delegate void FunctionCallBackUserData(Script_SpriteStudio_Root _root,
		string _nameParts,
		int _idParts,
		int _indexAnimation,
		int _frameDecode,
		int _frameKeyData,
		AttributeUserData _data,
		bool _flagWayBack);

	/// <summary>A user data key: a value put on a part at a frame</summary>
	[System.Serializable]
	public class UserDataKey
	{
		public string NameParts = string.Empty;
		public int IDParts;
		public int Frame;
		public AttributeUserData Data;
	}

	/// <summary>One animation of this object: its length and its user data keys</summary>
	[System.Serializable]
	public class AnimationData
	{
		public int CountFrame = 30;
		public int FramePerSecond = 30;
		public UserDataKey[] ListUserData = new UserDataKey[0];
	}

	/// <summary>The animations (IndexAnimation chooses one)</summary>
	public AnimationData[] ListAnimation = new AnimationData[0];

	public int IndexAnimation;
	/// <summary>Times to play (0: loop for ever)</summary>
	public int TimesPlay = 1;
	public float RateSpeedInitial = 1f;
	public bool FlagPingpong;
	/// <summary>Hidden (the animation still runs)</summary>
	public bool FlagHideForce;
	/// <summary>Do not play on Start</summary>
	public bool FlagAnimationStopInitial;
	/// <summary>Set to end the play at the next update</summary>
	public bool StatusIsRequestPlayEnd;
	/// <summary>Free number for the user</summary>
	public int ListIndex;

	public FunctionCallBackPlayEnd FunctionPlayEnd;
	public FunctionCallBackUserData FunctionUserData;

	/// <summary>A play has begun and not ended (it may be stopped)</summary>
	private bool isStarted;
	private bool isPlaying;
	private float rateSpeed;
	private int frame;
	private bool isWayBack;
	private bool isFrameDecoded;
	private float frameTime;
	private int countPlayed;

	void Start()
	{
		if (!FlagAnimationStopInitial)
		{
			AnimationPlay(-1, -1, -1, 0f, PlayStyle.NO_CHANGE, string.Empty);
		}
	}

	void Update()
	{
		if (StatusIsRequestPlayEnd)
		{
			PlayEnd();
			return;
		}
		if (!isPlaying) { return; }

		AnimationData _anim = ListAnimation[IndexAnimation];
		if (!isFrameDecoded) { DecodeFrame(_anim); }

		frameTime += Time.deltaTime * _anim.FramePerSecond * rateSpeed;
		while (isPlaying && frameTime >= 1f)
		{
			frameTime -= 1f;
			StepFrame(_anim);
		}
	}

	/// <summary>
	/// Plays the animation. -1 / 0.0f / NO_CHANGE keep the set values; with no new animation or frame
	/// given, a stopped play goes on where it stopped. Only the empty label (the animation's start) exists here.
	/// </summary>
	public void AnimationPlay(int _indexAnimation, int _timesPlay, int _frameInitial, float _rateSpeed, PlayStyle _kindStylePlay, string _labelStart)
	{
		bool _isRestart = !isStarted;
		if (_indexAnimation >= 0)
		{
			IndexAnimation = _indexAnimation;
			_isRestart = true;
		}
		if (_timesPlay >= 0) { TimesPlay = _timesPlay; }
		switch (_kindStylePlay)
		{
			case PlayStyle.NORMAL: FlagPingpong = false; break;
			case PlayStyle.PINGPONG: FlagPingpong = true; break;
		}
		rateSpeed = (_rateSpeed > 0f) ? _rateSpeed : RateSpeedInitial;

		if (_isRestart || _frameInitial >= 0)
		{
			frame = (_frameInitial >= 0) ? _frameInitial : 0;
			isWayBack = false;
			isFrameDecoded = false;
			frameTime = 0f;
			countPlayed = 0;
		}
		isStarted = true;
		isPlaying = true;
	}

	/// <summary>
	/// Stops where it is (AnimationPlay goes on from there)
	/// </summary>
	public void AnimationStop()
	{
		isPlaying = false;
	}

	/// <summary>
	/// One frame on: forward, then back when ping-pong; at the end of a play, the next play or the end
	/// </summary>
	private void StepFrame(AnimationData _anim)
	{
		if (!isWayBack && frame < _anim.CountFrame - 1)
		{
			frame++;
		}
		else if (!isWayBack && FlagPingpong && _anim.CountFrame > 1)
		{
			isWayBack = true;
			frame--;
		}
		else if (isWayBack && frame > 0)
		{
			frame--;
		}
		else
		{
			countPlayed++;
			if (TimesPlay > 0 && countPlayed >= TimesPlay)
			{
				PlayEnd();
				return;
			}
			frame = 0;
			isWayBack = false;
		}
		DecodeFrame(_anim);
	}

	/// <summary>
	/// Fires the user data keys of the current frame
	/// </summary>
	private void DecodeFrame(AnimationData _anim)
	{
		isFrameDecoded = true;
		if (FunctionUserData == null) { return; }
		foreach (UserDataKey _key in _anim.ListUserData)
		{
			if (_key.Frame == frame)
			{
				FunctionUserData(this, _key.NameParts, _key.IDParts, IndexAnimation, frame, _key.Frame, _key.Data, isWayBack);
			}
		}
	}

	private void PlayEnd()
	{
		isPlaying = false;
		isStarted = false;
		StatusIsRequestPlayEnd = false;
		if (FunctionPlayEnd != null && !FunctionPlayEnd(this, gameObject))
		{
			Destroy(gameObject);
		}
	}
}
