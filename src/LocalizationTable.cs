using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The texts of one language, by category and key.
/// </summary>
public class LocalizationTable : MonoBehaviour
{
    [Serializable]
    public class Entry
    {
        public ELCategory category;
        public string key;
        public string text;
    }

    public List<Entry> entries = new List<Entry>();
}
