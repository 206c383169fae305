/*
 * Editor-side data that splits one flat list of auto tilesets into groups, each holding one
 * tileset per eTileSetKind value. Group i takes the consecutive entries starting at i times the
 * kind count, so with 3 kinds, group 2 holds entries 6, 7 and 8. GetTileSet then picks a group and
 * indexes it by the kind's integer value.
 */
using UnityEngine;

[System.Serializable]
public class TileSetGroup
{
    public CreativeSpore.RpgMapEditor.AutoTileset[] TileSetList;

    //リスナーを貰う感じで
    public void Create( System.Collections.Generic.List<CreativeSpore.RpgMapEditor.AutoTileset> _list
            ,int _index)
    {
        TileSetList = null;
        // The list must hold at least _index plus the kind count entries, or the indexer throws.
        TileSetList = new CreativeSpore.RpgMapEditor.AutoTileset[TileSetData.GetKindCount()];

        for( int i = 0; i < TileSetList.Length; ++i )
        {
            TileSetList[i] = _list[_index + i];
        }
    }//Create
    
}

public class TileSetData : ScriptableObject
{
    //ファイルの大元にします
    public TileSetGroup[] TileSetGroupList;

    //キーからタイルセットの数を返す
    public static int GetKindCount()
    {
        return System.Enum.GetNames(typeof(eTileSetKind)).Length;
    }

    //リスナーを貰って配布する
    public void Create(int _size
            ,System.Collections.Generic.List<CreativeSpore.RpgMapEditor.AutoTileset> _tileSetList )
    {
        TileSetGroupList = null;

        // A size of zero or less leaves TileSetGroupList null.
        if( _size > 0 )
        {
            TileSetGroupList = new TileSetGroup[_size];
            //一行の数字を分ける
            int kind_count = GetKindCount();

            for( int i = 0; i < _size; ++i )
            {
                TileSetGroupList[i] = new TileSetGroup();
                TileSetGroupList[i].Create(_tileSetList, i * kind_count);
            }
        }
    }//Create
    
    //ファイルからタイルのグループを絞って返す
    public CreativeSpore.RpgMapEditor.AutoTileset GetTileSet( int _group , eTileSetKind _e)
    {
        return TileSetGroupList[_group].TileSetList[(int)_e];
    }

};
