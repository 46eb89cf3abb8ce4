/*
 * Asset holding an ordered list of items, each with a sprite name and a two-line text; the
 * Reorderable attribute lets the list be reordered in the inspector.
 */
using System;
using Malee;
using UnityEngine;

public class ItemSetting : ScriptableObject
{

    [Reorderable]
    public ItemDataList data;
}

[Serializable]
public class ItemData 
{
    public string sprite_name;
    [Multiline(2)]
    public string text;
}

[Serializable]
public class ItemDataList : ReorderableArray<ItemData>
{
}
