using System.Collections.Generic;
using UnityEngine;
using AUDIO;

/// <summary>
/// BGM・SE の読込と再生 (クリップは Resources/Sound/Bgm/ と Resources/Sound/Se/ から名前で読む)
/// </summary>
public class AudioManager : SingletonMonoBehaviour<AudioManager>
{
	const string BGM_PATH = "Sound/Bgm/";
	const string SE_PATH = "Sound/Se/";
	/// <summary>
	/// PlaySe takes the channels in turn, so a ninth SE at once cuts off the channel used eight
	/// plays before, even if it still plays.
	/// </summary>
	const int SE_CHANNEL_LENGTH = 8;	// 同時に鳴らせる SE の数

	// ----------------------------------------

	/// <summary> 読込済みの BGM (名前 -> クリップ) </summary>
	public Dictionary<string, AudioClip> BgmDic { get; private set; } = new Dictionary<string, AudioClip>();
	/// <summary> 読込済みの SE (名前 -> クリップ) </summary>
	private Dictionary<string, AudioClip> seDic = new Dictionary<string, AudioClip>();

	// 読込んだ順 (最大数を超えたら古い物から消す)
	private List<string> bgmLoadList = new List<string>();
	private List<string> seLoadList = new List<string>();

	/// <summary> 読込んでおける BGM の数 (0 以下は制限なし) </summary>
	public short LoadBgmMaxCount { get; set; }
	/// <summary> 読込んでおける SE の数 (0 以下は制限なし) </summary>
	public short LoadSeMaxCount { get; set; }

	/// <summary> 設定の BGM 音量 (0～1) </summary>
	public float BgmVolume { get; set; } = 1f;
	/// <summary> 設定の SE 音量 (0～1) </summary>
	public float SeVolume { get; set; } = 1f;

	// イベントで変える音量の倍率 (0～1)
	private float bgmRate = 1f;
	private float seRate = 1f;

	/// <summary>
	/// This reads bgmSource, which Awake makes, so using it before Awake throws
	/// NullReferenceException.
	/// </summary>
	public bool IsBgmMute { get { return bgmSource.mute; } set { bgmSource.mute = value; } }

	private bool isSeMute;
	public bool IsSeMute {
		get { return isSeMute; }
		// This loops over seSource, which Awake makes, so setting it before Awake throws.
		set {
			isSeMute = value;
			foreach (AudioSource _src in seSource) { _src.mute = value; }
		}
	}

	/// <summary> 鳴らしている BGM の名前 (鳴っていなければ空) </summary>
	public string NowBgmName { get; private set; } = string.Empty;

	private AudioSource bgmSource;
	private AudioSource[] seSource;
	private int seIndex;

	// BGM のフェード
	private float fadeRate = 1f;		// フェードによる音量の倍率
	/// <summary>
	/// Negative while fading out (-1 / seconds) and positive while fading in (1 / seconds).
	/// </summary>
	private float fadeSpeed;			// 1 秒あたりの fadeRate の変化 (0 でフェードなし)
	private float fadeWait;				// フェードアウトを始めるまでの秒数
	/// <summary>
	/// Update starts it when fadeRate reaches 0. StopBgm and FadeOutBgm clear it.
	/// </summary>
	private string nextBgmName;			// フェードアウトの後に鳴らす BGM
	private float nextFadeInTime;

	// ----------------------------------------

	void Awake(){
		CheckInstance();

		bgmSource = gameObject.AddComponent<AudioSource>();
		bgmSource.playOnAwake = false;
		// The SE channels keep AudioSource's default loop, which is off.
		bgmSource.loop = true;

		seSource = new AudioSource[SE_CHANNEL_LENGTH];
		for (int i = 0; i < SE_CHANNEL_LENGTH; i++)
		{
			seSource[i] = gameObject.AddComponent<AudioSource>();
			seSource[i].playOnAwake = false;
		}
		// Setting BgmVolume or SeVolume alone changes nothing until UpdateBgmVolume or
		// UpdateSeVolume runs.
		UpdateBgmVolume();
		UpdateSeVolume();
	}

	void Update(){
		// No fade is running. The timers use unscaled time, so fades go on while Time.timeScale is
		// 0.
		if (fadeSpeed == 0f) { return; }
		if (fadeWait > 0f)
		{
			fadeWait -= Time.unscaledDeltaTime;
			return;
		}

		// E.g. a 2 s fade-out has fadeSpeed -0.5: at 60 fps fadeRate drops by about 0.0083 a frame
		// and reaches 0 after 2 s.
		fadeRate += fadeSpeed * Time.unscaledDeltaTime;
		if (fadeRate >= 1f)
		{
			fadeRate = 1f;
			fadeSpeed = 0f;
		}
		else if (fadeRate <= 0f)
		{
			// フェードアウト終了
			string _next = nextBgmName;
			// StopBgm clears nextBgmName, so it is read into _next first.
			StopBgm();
			if (_next != null)
			{
				StartBgm(_next, nextFadeInTime);
			}
			return;
		}
		UpdateBgmVolume();
	}

	// ----------------------------------------
	// BGM

	/// <summary> BGM を読込む </summary>
	public void LoadBgm(string _name)
	{
		// A name that is loaded again keeps its old place, so loading it again does not make it
		// newer.
		if (BgmDic.ContainsKey(_name)) { return; }

		BgmDic.Add(_name, Resources.Load<AudioClip>(BGM_PATH + _name));
		bgmLoadList.Add(_name);

		// 最大数を超えたら鳴らしていない古い物から消す
		int i = 0;
		// This skips the BGM playing, the one queued after the fade-out, and the one just loaded.
		// If only those are left, the list stays above the limit.
		while (LoadBgmMaxCount > 0 && bgmLoadList.Count > LoadBgmMaxCount && i < bgmLoadList.Count)
		{
			if (bgmLoadList[i] == NowBgmName || bgmLoadList[i] == nextBgmName || bgmLoadList[i] == _name)
			{
				// i moves on only past kept names, because RemoveBgm shifts the later names down
				// into index i.
				i++;
				continue;
			}
			RemoveBgm(bgmLoadList[i]);
		}
	}

	/// <summary> BGM をまとめて読込む </summary>
	/// <param name="_isReset">true なら読込済みの物を全て消してから</param>
	public void LoadBgm(string[] _names, bool _isReset)
	{
		if (_isReset) { ResetBgm(); }
		foreach (string _name in _names) { LoadBgm(_name); }
	}

	/// <summary> 読込済みの BGM を消す </summary>
	/// <param name="_id">BGM 番号 (eBgmName)</param>
	public void DeleteBgm(int _id)
	{
		RemoveBgm(((eBgmName)_id).GetName());
	}

	/// <summary> 読込済みの BGM を全て消す </summary>
	public void ResetBgm()
	{
		// Stop first, because after Clear the clip being played is no longer in BgmDic. This also
		// drops a queued BGM.
		StopBgm();
		BgmDic.Clear();
		bgmLoadList.Clear();
	}

	/// <summary>
	/// BGM を鳴らす (読込んでいなければ読込む)。同じ BGM が鳴っていればそのまま
	/// </summary>
	/// <param name="_fadeOutTime">今の BGM をこの秒数でフェードアウトしてから鳴らす (0 以下ですぐ)</param>
	/// <param name="_fadeInTime">この秒数でフェードインする (0 以下ですぐ)</param>
	public void PlayBgm(string _name, float _fadeOutTime, float _fadeInTime)
	{
		// 名前が空なら BGM なし
		if (string.IsNullOrEmpty(_name))
		{
			StopBgm();
			return;
		}
		// During a fade-out (fadeSpeed < 0) the same name is not ignored: it is queued again or
		// restarted.
		if (_name == NowBgmName && fadeSpeed >= 0f) { return; }

		// With nothing playing, the fade-out time is ignored and the BGM starts at once.
		if (_fadeOutTime > 0f && NowBgmName != string.Empty)
		{
			// FadeOutBgm clears nextBgmName, so the next BGM is set after the call.
			FadeOutBgm(_fadeOutTime, -1f);
			nextBgmName = _name;
			nextFadeInTime = _fadeInTime;
			return;
		}
		StartBgm(_name, _fadeInTime);
	}

	/// <summary> BGM を止める </summary>
	public void StopBgm()
	{
		bgmSource.Stop();
		NowBgmName = string.Empty;
		nextBgmName = null;
		fadeRate = 1f;
		fadeSpeed = 0f;
		fadeWait = 0f;
		UpdateBgmVolume();
	}

	/// <summary> BGM をフェードアウトして止める </summary>
	/// <param name="_time">フェードの秒数 (0 以下ですぐ止める)</param>
	/// <param name="_delay">フェードを始めるまでの秒数 (0 以下ですぐ)</param>
	public void FadeOutBgm(float _time, float _delay)
	{
		if (_time <= 0f)
		{
			StopBgm();
			return;
		}
		nextBgmName = null;
		// The fade starts from the current fadeRate: halfway through a fade-in (0.5), a 1 s
		// fade-out reaches 0 after 0.5 s.
		fadeSpeed = -1f / _time;
		// A negative delay, like PlayBgm's -1, means no wait.
		fadeWait = _delay > 0f ? _delay : 0f;
	}

	/// <summary> イベントでの BGM 音量の倍率 (0～1) を変える </summary>
	public void ChangeBgmVolume(float _rate)
	{
		bgmRate = _rate;
		UpdateBgmVolume();
	}

	/// <summary> 今の音量を BGM に反映する </summary>
	public void UpdateBgmVolume()
	{
		// E.g. BgmVolume 0.8, bgmRate 0.5 and fadeRate 1 give 0.4.
		bgmSource.volume = BgmVolume * bgmRate * fadeRate;
	}

	private void StartBgm(string _name, float _fadeInTime)
	{
		// LoadBgm never evicts _name itself, so the lookup below finds it.
		LoadBgm(_name);
		bgmSource.clip = BgmDic[_name];
		NowBgmName = _name;
		nextBgmName = null;
		fadeWait = 0f;
		if (_fadeInTime > 0f)
		{
			fadeRate = 0f;
			// E.g. a 0.5 s fade-in gives fadeSpeed 2, which takes fadeRate from 0 to 1 in 0.5 s.
			fadeSpeed = 1f / _fadeInTime;
		}
		else
		{
			fadeRate = 1f;
			fadeSpeed = 0f;
		}
		UpdateBgmVolume();
		bgmSource.Play();
	}

	private void RemoveBgm(string _name)
	{
		if (_name == NowBgmName) { StopBgm(); }
		BgmDic.Remove(_name);
		bgmLoadList.Remove(_name);
	}

	// ----------------------------------------
	// SE

	/// <summary> SE を読込む </summary>
	public void LoadSe(string _name)
	{
		if (seDic.ContainsKey(_name)) { return; }

		seDic.Add(_name, Resources.Load<AudioClip>(SE_PATH + _name));
		seLoadList.Add(_name);

		// 最大数を超えたら古い物から消す
		while (LoadSeMaxCount > 0 && seLoadList.Count > LoadSeMaxCount)
		{
			// The oldest SE goes even while playing, and RemoveSe stops its channels. The new SE
			// is last and stays, since the limit is at least 1 here.
			RemoveSe(seLoadList[0]);
		}
	}

	/// <summary> SE をまとめて読込む </summary>
	/// <param name="_isReset">true なら読込済みの物を全て消してから</param>
	public void LoadSe(string[] _names, bool _isReset)
	{
		if (_isReset) { ResetSe(); }
		foreach (string _name in _names) { LoadSe(_name); }
	}

	/// <summary> 読込済みの SE を消す </summary>
	/// <param name="_id">SE 番号 (eSeName)</param>
	public void DeleteSe(int _id)
	{
		RemoveSe(((eSeName)_id).GetName());
	}

	/// <summary> 読込済みの SE を全て消す </summary>
	public void ResetSe()
	{
		foreach (AudioSource _src in seSource)
		{
			_src.Stop();
			_src.clip = null;
		}
		seDic.Clear();
		seLoadList.Clear();
	}

	/// <summary> SE を鳴らす (読込んでいなければ読込む) </summary>
	/// <param name="_delay">鳴らすまでの秒数</param>
	public void PlaySe(string _name, float _delay = 0f)
	{
		// Loading first means the lookup below finds the SE. The new SE is never the one evicted.
		LoadSe(_name);

		AudioSource _src = seSource[seIndex];
		// E.g. with 8 channels, index 7 wraps to 0.
		seIndex = (seIndex + 1) % SE_CHANNEL_LENGTH;

		// A channel still playing an earlier SE is cut off.
		_src.clip = seDic[_name];
		if (_delay > 0f)
		{
			_src.PlayDelayed(_delay);
		}
		else
		{
			_src.Play();
		}
	}

	/// <summary> イベントでの SE 音量の倍率 (0～1) を変える </summary>
	public void ChangeSeVolume(float _rate)
	{
		seRate = _rate;
		UpdateSeVolume();
	}

	/// <summary> 今の音量を SE に反映する </summary>
	public void UpdateSeVolume()
	{
		// The SE volume has no fade factor, unlike the BGM.
		foreach (AudioSource _src in seSource) { _src.volume = SeVolume * seRate; }
	}

	private void RemoveSe(string _name)
	{
		if (!seDic.TryGetValue(_name, out AudioClip _clip)) { return; }
		foreach (AudioSource _src in seSource)
		{
			// The match is by clip, so every channel playing this SE is stopped.
			if (_src.clip == _clip)
			{
				_src.Stop();
				_src.clip = null;
			}
		}
		seDic.Remove(_name);
		seLoadList.Remove(_name);
	}
}
