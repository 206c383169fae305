using UnityEngine;
using AUDIO;

/// <summary>
/// システムで鳴らす BGM の割り当て
/// </summary>
public class BgmList : SingletonMonoBehaviour<BgmList>
{
	[SerializeField] private eBgmName resultJingle = eBgmName.jingle_result;	// 戦闘結果

	public eBgmName ResultJingle { get { return resultJingle; } }

	void Awake(){
		CheckInstance();
	}
}
