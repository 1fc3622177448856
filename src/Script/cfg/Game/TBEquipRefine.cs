namespace cfg.Game
{
public partial class TBEquipRefine
{
    readonly System.Collections.Generic.Dictionary<int, cfg.Game.EquipRefine> _dataMap;
    readonly System.Collections.Generic.List<cfg.Game.EquipRefine> _dataList;
    
    public TBEquipRefine(SimpleJSON.JSONNode _buf)
    {
        _dataMap = new System.Collections.Generic.Dictionary<int, cfg.Game.EquipRefine>();
        _dataList = new System.Collections.Generic.List<cfg.Game.EquipRefine>();
        
        foreach(SimpleJSON.JSONNode _ele in _buf.Children)
        {
            if(!_ele.IsObject) { throw new Luban.SerializationException(); }
            cfg.Game.EquipRefine _v;
            _v = cfg.Game.EquipRefine.DeserializeEquipRefine(_ele);
            _dataList.Add(_v);
            _dataMap.Add(_v.Id, _v);
        }
        PostInit();
    }

    public System.Collections.Generic.Dictionary<int, cfg.Game.EquipRefine> DataMap => _dataMap;
    public System.Collections.Generic.List<cfg.Game.EquipRefine> DataList => _dataList;

    public cfg.Game.EquipRefine GetOrDefault(int key) => _dataMap.TryGetValue(key, out var v) ? v : null;
    public cfg.Game.EquipRefine Get(int key) => _dataMap[key];
    public cfg.Game.EquipRefine this[int key] => _dataMap[key];

    public void ResolveRef(Tables tables)
    {
        foreach(var _v in _dataList)
        {
            _v.ResolveRef(tables);
        }
        PostResolve();
    }

    partial void PostInit();
    partial void PostResolve();
}
}
