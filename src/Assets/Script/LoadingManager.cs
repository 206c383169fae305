/*
 * Steps a single load routine once per frame: InitAction clears it and picks the bar delay,
 * SetAction stores a factory, LoadStart builds the iterator, and Update calls MoveNext until it
 * ends.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// ロード処理の進行管理
/// 登録された処理を 1 フレームに 1 ステップずつ、終わるまで進める(シーンをまたいで生き続ける)
/// </summary>
public class LoadingManager : SingletonMonoBehaviour<LoadingManager> {
	private Func<IEnumerator<float>>	m_action;
	private IEnumerator<float>	m_proc;

	/// <summary>
	/// ロードバーを出すフレーム数 (LoadStart のフレームから。この間は処理を始めず、呼び出したシーンが回って
	/// 呼び出したイベントを終える)
	/// </summary>
	const int LOAD_BAR_FRAME = 3;
	private bool m_isViewLoadBar;
	private int m_procFrame;

	/// <summary>
	/// 処理済みのステップ数(各処理が進めるたびに加算する)
	/// </summary>
	public int NowProcCount { get; set; }

	void Awake(){
		CheckInstance();
	}

	public void InitAction( bool _isViewLoadBar, bool _isFirstLoad ){
		m_action = null;
		m_proc = null;
		NowProcCount = 0;
		m_isViewLoadBar = _isViewLoadBar;
	}

	public void SetAction( Func<IEnumerator<float>> _action, int _procCount ){
		m_action = _action;
	}

	/// <summary>
	/// ロード開始
	/// </summary>
	public void LoadStart( int _nowProcCount = -1, int _procCount = -1 ){
		m_proc = m_action != null ? m_action() : null;
		// Started on frame 100 with the load bar, Update first advances on frame 103; without it,
		// on frame 100 itself.
		m_procFrame = Time.frameCount + ( m_isViewLoadBar ? LOAD_BAR_FRAME : 0 );
	}

	void Update(){
		if( m_proc == null || Time.frameCount < m_procFrame ){ return; }
		if( !m_proc.MoveNext() ){
			m_proc = null;
		}
	}
}
