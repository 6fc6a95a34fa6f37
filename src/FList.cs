using System;
using System.Collections;
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;

/// <summary>
/// A serializable list, the base of the lists of the settings and of the game's data; it is
/// saved as an object of its fields.
/// </summary>
[Serializable]
[JsonObject(MemberSerialization.Fields)]
public class FList<T> : IEnumerable<T>
{
    [SerializeField]
    protected List<T> items = new List<T>();

    public int Count
    {
        get { return items.Count; }
    }

    public T this[int index]
    {
        get { return items[index]; }
        set { items[index] = value; }
    }

    public void Add(T item)
    {
        items.Add(item);
    }

    public void AddRange(IEnumerable<T> range)
    {
        items.AddRange(range);
    }

    public bool Remove(T item)
    {
        return items.Remove(item);
    }

    public void Clear()
    {
        items.Clear();
    }

    public IEnumerator<T> GetEnumerator()
    {
        return items.GetEnumerator();
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
        return GetEnumerator();
    }
}
