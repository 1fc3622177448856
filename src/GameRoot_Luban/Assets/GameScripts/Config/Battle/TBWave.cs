/*
 * Parses a JSON array of Wave rows into a list in file order without any keyed index, so rows with
 * equal fields are all kept. ResolveRef passes Tables to each row after construction.
 */
using System.Collections.Generic;
using SimpleJSON;
using Luban;

namespace cfg.Battle
{
public class TBWave
{
    private readonly System.Collections.Generic.List<Wave> _dataList;
    
    public TBWave(JSONNode _buf)
    {
        _dataList = new System.Collections.Generic.List<Wave>();
        foreach(JSONNode _ele in _buf.Children)
        {
            // Only JSON objects are accepted; anything else throws SerializationException.
            if(!_ele.IsObject) { throw new SerializationException(); }
            Wave _v;
            _v = Wave.DeserializeWave(_ele);
            _dataList.Add(_v);
        }
    }

    public System.Collections.Generic.List<Wave> DataList => _dataList;
    
    public void ResolveRef(Tables tables)
    {
        foreach(var _v in _dataList)
        {
            _v.ResolveRef(tables);
        }
    }
}
}
