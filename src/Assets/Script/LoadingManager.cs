using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// ロード処理の進行管理
/// 登録された処理を 1 フレームに 1 ステップずつ、終わるまで進める(シーンをまたいで生き続ける)
/// </summary>
public class LoadingManager : SingletonMonoBehaviour<LoadingManager> {
	private bool	m_isViewLoadBar;	// ロードバーを出すか
	private bool	m_isFirstLoad;		// 起動直後のロードか
	private Func<IEnumerator<float>>	m_action;
	private IEnumerator<float>	m_proc;
	private int		m_procCount;		// 処理の総ステップ数(目安)
	private float	m_progress;			// 進行度 0～1

	/// <summary>
	/// 処理済みのステップ数(各処理が進めるたびに加算する)
	/// </summary>
	public int NowProcCount { get; set; }

	void Awake(){
		CheckInstance();
	}

	public void InitAction( bool _isViewLoadBar, bool _isFirstLoad ){
		m_isViewLoadBar = _isViewLoadBar;
		m_isFirstLoad = _isFirstLoad;
		m_action = null;
		m_proc = null;
		m_progress = 0;
		NowProcCount = 0;
	}

	public void SetAction( Func<IEnumerator<float>> _action, int _procCount ){
		m_action = _action;
		m_procCount = _procCount;
	}

	/// <summary>
	/// ロード開始(-1 は指定なし)
	/// </summary>
	public void LoadStart( int _nowProcCount = -1, int _procCount = -1 ){
		if( _nowProcCount >= 0 ){ NowProcCount = _nowProcCount; }
		if( _procCount > 0 ){ m_procCount = _procCount; }
		m_proc = m_action != null ? m_action() : null;
	}

	void Update(){
		if( m_proc == null ){ return; }
		if( !m_proc.MoveNext() ){
			m_proc = null;
			m_progress = 1;
			return;
		}
		// -1 は進行度なし、それ以外はその値が進行度
		float value = m_proc.Current;
		float count = m_procCount > 0 ? Mathf.Clamp01( (float)NowProcCount / m_procCount ) : 0;
		m_progress = Mathf.Max( m_progress, value < 0 ? count : Mathf.Clamp01( value ) );
	}
}
