/*
 * Keeps TowerTech rows from a JSON array as a list in file order with no keyed lookup, so finding
 * a row means scanning DataList. ResolveRef then passes Tables to each row in turn.
 */
using System.Collections.Generic;
using SimpleJSON;
using Luban;

namespace cfg.Game
{
public class TBTowerTech
{
    private readonly System.Collections.Generic.List<TowerTech> _dataList;
    
    public TBTowerTech(JSONNode _buf)
    {
        _dataList = new System.Collections.Generic.List<TowerTech>();
        foreach(JSONNode _ele in _buf.Children)
        {
            // Any non-object element aborts the load.
            if(!_ele.IsObject) { throw new SerializationException(); }
            TowerTech _v;
            _v = TowerTech.DeserializeTowerTech(_ele);
            _dataList.Add(_v);
        }
    }

    public System.Collections.Generic.List<TowerTech> DataList => _dataList;
    
    public void ResolveRef(Tables tables)
    {
        foreach(var _v in _dataList)
        {
            _v.ResolveRef(tables);
        }
    }
}
}
