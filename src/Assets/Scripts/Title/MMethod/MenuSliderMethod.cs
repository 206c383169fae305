/*
 * Slider handlers that take a float and write it to a system setting on the OriginalGameData
 * singleton; the BGM and SE handlers then call that singleton's matching update method, while map
 * and pad alpha are only stored.
 */
using UnityEngine;

public class MenuSliderMethod : MonoBehaviour {

	public void BgmVolumeChange( float _val )
	{
		OriginalGameData data = SingletonMonoBehaviour<OriginalGameData>.Instance;
		data.SysBgmVol = _val;
		data.UpdateSysBgm();
	}

	public void SeVolumeChange( float _val )
	{
		OriginalGameData data = SingletonMonoBehaviour<OriginalGameData>.Instance;
		data.SysSeVol = _val;
		data.UpdateSysSe();
	}

    public void MiniMapAlphaChange( float _val )
    {
        OriginalGameData data = SingletonMonoBehaviour<OriginalGameData>.Instance;
        data.SysMapAlpha = _val;
 	}

    public void PadAlphaChange(float _val)
    {
        OriginalGameData data = SingletonMonoBehaviour<OriginalGameData>.Instance;
        data.SysPadAlpha = _val;
    }
}
