/*
 * Singleton that keeps a list of registered BaseScene objects and looks them up by their
 * SceneKind. Lookups scan from the start and return the first match, so if two scenes share a
 * kind, only the earlier one is found. Removal by kind is passed to Util.RemoveList with a
 * matching predicate.
 */
using UnityEngine;

public class SceneManager : SingletonMonoBehaviour<SceneManager> {

	public System.Collections.Generic.List<BaseScene> SceneList
    {
        get;
        set;
    }

	void Awake()
	{
		CheckInstance();
        // The list is created here in Awake, so any call made before Awake finds it null.
        SceneList = new System.Collections.Generic.List<BaseScene>();
		Init();
	}

	void Init()
	{
	}// Init

    //検索が必要なシーンを取る
    int FindSceneGetIndex( UserScene.eSceneKind _e )
    {
        int max_num = SceneList.Count;
        for( int i = 0; i < max_num; ++i )
        {
            if( SceneList[i].SceneKind != _e )
            {
                continue;
            }
            return i;
        }
        // -1 means no scene of that kind is registered.
        return -1;
    }

    //リストにシーンを入れる※※※
    public void EntrySceneList( BaseScene _obj )
    {
        SceneList.Add( _obj );
    }

    public void RemoveSceneList( UserScene.eSceneKind _e )
    {
        Util.RemoveList(SceneList, a => a.SceneKind == _e);
    }


    //シーンを返す※※※
    public BaseScene GetScene( UserScene.eSceneKind _e )
    {
        int index = FindSceneGetIndex( _e );
        if( index < 0 )
        {
            return null;
        }
        return SceneList[index];
    }

    //ジェネリック
    public T GetScene<T>( UserScene.eSceneKind _e ) where T : MonoBehaviour
    {

        int index = FindSceneGetIndex( _e );
        if( index < 0 )
        {
            return default(T);
        }
        // The as cast yields null when the scene is not a T, the same result as when no scene
        // matches.
        return SceneList[index] as T;
    }
}
