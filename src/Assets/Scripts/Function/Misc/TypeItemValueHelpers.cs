/*
 * Accumulates item entries in a list, keyed by type and item id, and scales counts; because the
 * fields are readonly, any update builds a new instance.
 */
using System.Collections.Generic;

namespace cfg
{
public sealed partial class TypeItemValue
{
    public TypeItemValue(int type, int itemId, int count)
    {
        Type = type;
        ItemId = itemId;
        Count = count;
    }
    
    public static void Add(List<TypeItemValue> list, int type, int itemId, int count)
    {
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].Type == type && list[i].ItemId == itemId)
            {
               // A matching entry is replaced rather than changed: an existing count of 3 plus 2
               // stores a new entry of 5, and the scan stops there.
               list[i] = new(type, itemId, list[i].Count + count);
               return;
            }
        }
        list.Add(new(type, itemId, count));
    }
    
    public static void Add(List<TypeItemValue> list, TypeItemValue typeItemValue)
    {
        Add(list, typeItemValue.Type, typeItemValue.ItemId, typeItemValue.Count);
    }
    
    public TypeItemValue Mul(int times)
    {
        return new (Type, ItemId, Count * times);
    }
}
}
