// 名前空間の外からも Util で呼べるようにする (UserLibrary.Util と同じ一つのクラス)
global using Util = UserLibrary.Util;

using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace UserLibrary
{
	/// <summary>
	/// どこからでも使う便利関数
	/// </summary>
	public static class Util
	{
		/// <summary> UI の基準解像度 (横画面) </summary>
		public const float BASE_SCREEN_WIDTH = 1334f;
		public const float BASE_SCREEN_HEIGHT = 750f;

		/// <summary> iPhoneX 系とみなす縦横比 (長辺 / 短辺, 2436x1125) </summary>
		private const float IPHONEX_ASPECT = 2436f / 1125f;

		/// <summary>
		/// イベントで番号指定する色 (フェード色・テロップ色・フラッシュ色)
		/// </summary>
		public static readonly Color[] colorList = new Color[] {
			Color.black,								// 0
			Color.white,								// 1
			Color.red,									// 2
			Color.green,								// 3
			Color.blue,									// 4
			new Color(1f, 0.92f, 0.016f, 1f),			// 5 黄
			new Color(0f, 1f, 1f, 1f),					// 6 水色
			new Color(1f, 0f, 1f, 1f),					// 7 紫
			new Color(0.5f, 0.5f, 0.5f, 1f),			// 8 灰
			new Color(0f, 0f, 0f, 0f),					// 9 透明
		};

		/// <summary> CalcScreenAspect で求めた画面の縦横比 (横:縦 を整数比にした物) </summary>
		public static float AspectX { get; private set; }
		public static float AspectY { get; private set; }

		// ----------------------------------------
		// 遅延実行

		/// <summary> _frame フレーム後に _action を実行する (StartCoroutine に渡す) </summary>
		public static IEnumerator DelayMethodFrame(int _frame, Action _action)
		{
			for (int i = 0; i < _frame; i++)
			{
				yield return null;
			}
			_action();
		}

		/// <summary> _time 秒後に _action を実行する (StartCoroutine に渡す) </summary>
		/// <param name="_isRealTime">true なら timeScale に関係なく実時間で待つ</param>
		public static IEnumerator DelayMethodTime(float _time, Action _action, bool _isRealTime = false)
		{
			if (_isRealTime)
			{
				yield return new WaitForSecondsRealtime(_time);
			}
			else
			{
				yield return new WaitForSeconds(_time);
			}
			_action();
		}

		// ----------------------------------------
		// リスト・文字列・列挙

		/// <summary> 条件に合う要素をリストから全て外す </summary>
		public static void RemoveList<T>(List<T> _list, Predicate<T> _match)
		{
			_list.RemoveAll(_match);
		}

		/// <summary> リストを並べ替える (同じ順位の物は元の順を保つ) </summary>
		public static void SortList<T>(List<T> _list, Comparison<T> _comparison)
		{
			List<T> sorted = _list.OrderBy(_a => _a, Comparer<T>.Create(_comparison)).ToList();
			_list.Clear();
			_list.AddRange(sorted);
		}

		/// <summary> _str の中の _old を全て _new に置き換えた文字列 </summary>
		public static string StringReplace(string _str, string _old, string _new)
		{
			return _str.Replace(_old, _new);
		}

		/// <summary> _value が列挙 T に定義されている値か </summary>
		public static bool IsEnumDefined<T>(int _value) where T : struct
		{
			return Enum.IsDefined(typeof(T), _value);
		}

		// ----------------------------------------
		// コンポーネント

		/// <summary> T (派生も含む) を取る。無ければ null </summary>
		public static T GetSafeComponent<T>(GameObject _obj) where T : Component
		{
			if (_obj == null) { return null; }
			return _obj.GetComponent<T>();
		}

		/// <summary> 型がちょうど T のコンポーネントを取る (派生は含まない)。無ければ null </summary>
		public static T GetSafeComponentTypeof<T>(GameObject _obj) where T : Component
		{
			if (_obj == null) { return null; }
			foreach (T c in _obj.GetComponents<T>())
			{
				if (c.GetType() == typeof(T)) { return c; }
			}
			return null;
		}

		/// <summary> T を付ける。_isDuplicate が false なら既に付いている時はそれを返す </summary>
		public static T AddSafeComponent<T>(GameObject _obj, bool _isDuplicate) where T : Component
		{
			if (!_isDuplicate)
			{
				T c = GetSafeComponentTypeof<T>(_obj);
				if (c != null) { return c; }
			}
			return _obj.AddComponent<T>();
		}

		/// <summary> 型がちょうど T のコンポーネントを外す </summary>
		/// <param name="_isImmediate">true ならその場で消す (DestroyImmediate)</param>
		public static void RemoveComponent<T>(GameObject _obj, bool _isImmediate) where T : Component
		{
			T c = GetSafeComponentTypeof<T>(_obj);
			if (c == null) { return; }
			if (_isImmediate)
			{
				UnityEngine.Object.DestroyImmediate(c);
			}
			else
			{
				UnityEngine.Object.Destroy(c);
			}
		}

		// ----------------------------------------
		// 画面

		/// <summary> 画面の縦横比を整数比にして AspectX / AspectY に入れる </summary>
		public static void CalcScreenAspect()
		{
			int w = Screen.width;
			int h = Screen.height;
			int a = w, b = h;
			while (b != 0)
			{
				int r = a % b;
				a = b;
				b = r;
			}
			AspectX = w / a;
			AspectY = h / a;
		}

		/// <summary> 基準解像度から実画面への倍率 (x:横 y:縦) </summary>
		public static Vector2 GetRealScreenRate()
		{
			return new Vector2(Screen.width / BASE_SCREEN_WIDTH, Screen.height / BASE_SCREEN_HEIGHT);
		}

		/// <summary> 基準解像度での大きさを実画面のピクセル数にする (縦横の小さい方の倍率) </summary>
		public static float GetDisplayPixelRequiredTargetSize(float _size)
		{
			Vector2 rate = GetRealScreenRate();
			return _size * Mathf.Min(rate.x, rate.y);
		}

		/// <summary> 基準解像度での横の長さを実画面のピクセル数にする </summary>
		public static float GetDisplayPixelRequiredTargetSizeX(float _size)
		{
			return _size * GetRealScreenRate().x;
		}

		/// <summary> 基準解像度での縦の長さを実画面のピクセル数にする </summary>
		public static float GetDisplayPixelRequiredTargetSizeY(float _size)
		{
			return _size * GetRealScreenRate().y;
		}

		/// <summary> ゲームを表示する領域の幅 (ピクセル) </summary>
		public static float GetPlayDisplaySizeW()
		{
			return Screen.width;
		}

		/// <summary> ゲームを表示する領域の高さ (ピクセル) </summary>
		public static float GetPlayDisplaySizeH()
		{
			return Screen.height;
		}

		/// <summary> セーフエリアが画面より狭い端末か </summary>
		public static bool CheckUseSafeArea()
		{
			Rect area = Screen.safeArea;
			return area.width < Screen.width || area.height < Screen.height;
		}

		/// <summary> iPhoneX 系の縦横比の画面か </summary>
		public static bool CheckiPhoneX()
		{
			float w = Screen.width;
			float h = Screen.height;
			float aspect = w > h ? w / h : h / w;
			return aspect >= IPHONEX_ASPECT - 0.01f;
		}

		/// <summary> キャンバス上の RectTransform の位置をワールド座標 (メインカメラ) にする </summary>
		public static Vector2 ConvertRectToWorldPoint(Canvas _canvas, RectTransform _rect)
		{
			Vector2 screen = RectTransformUtility.WorldToScreenPoint(_canvas.worldCamera, _rect.position);
			return Camera.main.ScreenToWorldPoint(screen);
		}

		// ----------------------------------------
		// 揺れ

		/// <summary>
		/// _time 秒の間、_base を中心に _power の幅で揺らす (だんだん弱まり、最後に _base に戻す)
		/// </summary>
		/// <param name="_set">揺らした座標 (x, y) を受け取る</param>
		public static IEnumerator ShakeProc(int _power, float _time, Vector2 _base, Action<float, float> _set)
		{
			return MultiShakeProc(_power, _time, new Vector2[] { _base }, new Action<float, float>[] { _set });
		}

		/// <summary>
		/// 複数の物を同じ揺れで揺らす (_base[i] を中心に _set[i] へ渡す)
		/// </summary>
		public static IEnumerator MultiShakeProc(int _power, float _time, Vector2[] _base, Action<float, float>[] _set)
		{
			float endTime = Time.time + _time;
			while (endTime > Time.time)
			{
				float rate = (endTime - Time.time) / _time;
				float x = UnityEngine.Random.Range(-(float)_power, _power) * rate;
				float y = UnityEngine.Random.Range(-(float)_power, _power) * rate;
				for (int i = 0; i < _set.Length; i++)
				{
					_set[i](_base[i].x + x, _base[i].y + y);
				}
				yield return null;
			}
			for (int i = 0; i < _set.Length; i++)
			{
				_set[i](_base[i].x, _base[i].y);
			}
		}
	}
}
