/*
 * Keeps Tower rows from a JSON array as a plain list in file order, with no key lookup. Callers
 * search DataList themselves, and ResolveRef forwards Tables to each row in that order.
 */
using System.Collections.Generic;
using SimpleJSON;
using Luban;

namespace cfg.Battle
{
public class TBTower
{
    private readonly System.Collections.Generic.List<Tower> _dataList;
    
    public TBTower(JSONNode _buf)
    {
        _dataList = new System.Collections.Generic.List<Tower>();
        foreach(JSONNode _ele in _buf.Children)
        {
            // Non-object children abort the load with SerializationException.
            if(!_ele.IsObject) { throw new SerializationException(); }
            Tower _v;
            _v = Tower.DeserializeTower(_ele);
            _dataList.Add(_v);
        }
    }

    public System.Collections.Generic.List<Tower> DataList => _dataList;
    
    public void ResolveRef(Tables tables)
    {
        foreach(var _v in _dataList)
        {
            _v.ResolveRef(tables);
        }
    }
}
}
