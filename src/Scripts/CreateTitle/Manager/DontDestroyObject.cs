/*
 * Keeps its object alive across scene loads and tags it DontDestroyObject.
 */
using UnityEngine;

[DisallowMultipleComponent]
public class DontDestroyObject : MonoBehaviour {
	public const string TAG_NAME = "DontDestroyObject";

	void Awake(){
		DontDestroyOnLoad( this );
		gameObject.tag = TAG_NAME;
	}
}
