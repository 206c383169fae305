/*
 * Message window class that adds no behaviour of its own: Awake forwards to the base
 * AdventureMessage, and CheckCustomScript returns true on every call, whatever its argument.
 */
using UnityEngine;

namespace UserLibrary
{
    /// <summary>
    /// メッセージウィンドウ制御用.
    /// </summary>
    public class GMessage : AdventureMessage<GMessage>
    {
		//------------------------------------------------------.
		// Awake処理.
		//------------------------------------------------------.
		protected void Awake() {
			// 基底抽象クラスの実装を同時に行う為、親も呼びます.
			base.Awake();
		}

		//---------------------------------------------------------.
		/// <summary>
		/// エグゼ側で割り込み処理を行う場合.
		/// ユーザのスクリプト処理に入る前にフックされます。
		/// trueを返した場合、ファイナルプロジェクトの処理は行われない.
		/// </summary>
        public override bool  CheckCustomScript(bool _isGoNext)
		{
			return true;
		}
    }
}
