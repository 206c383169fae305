using System;
using System.Collections.Generic;

/// <summary>
/// ロード処理の進行管理
/// 登録された処理を 1 フレームに 1 ステップずつ、終わるまで進める(シーンをまたいで生き続ける)
/// </summary>
public class LoadingManager : SingletonMonoBehaviour<LoadingManager> {
	private Func<IEnumerator<float>>	m_action;
	private IEnumerator<float>	m_proc;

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
	}

	public void SetAction( Func<IEnumerator<float>> _action, int _procCount ){
		m_action = _action;
	}

	/// <summary>
	/// ロード開始
	/// </summary>
	public void LoadStart( int _nowProcCount = -1, int _procCount = -1 ){
		m_proc = m_action != null ? m_action() : null;
	}

	void Update(){
		if( m_proc == null ){ return; }
		if( !m_proc.MoveNext() ){
			m_proc = null;
		}
	}
}
