using UnityEngine;

/// <summary>
/// シーン上に一つだけ存在する MonoBehaviour の基底
/// </summary>
public class SingletonMonoBehaviour<T> : MonoBehaviour where T : MonoBehaviour {
	private static T instance;

	/// <summary>
	/// 生きているインスタンス(未設定ならシーンから探す、無ければ null)
	/// </summary>
	public static T Instance {
		get {
			if( instance == null ){
				instance = (T)FindObjectOfType( typeof( T ) );
			}
			return instance;
		}
	}

	/// <summary>
	/// 最初の一つを残し、二つ目は破棄する
	/// </summary>
	protected bool CheckInstance(){
		if( instance == null || instance == this ){
			instance = this as T;
			return true;
		}
		Destroy( this );
		return false;
	}
}
