/*
 * Keeps a named, ordered set of typed fields in two forms: values holds each field as a compact
 * JSON string, which is the persisted form, and _realValues holds the parsed VValue objects built
 * from those strings. EnsureSynched parses values into _realValues on first use or when forced.
 * Each mutating method edits _realValues and then calls ApplyValues to write the strings back, so
 * the two lists agree after each public edit. On top of lookup and editing, the class merges
 * fields from another set, substitutes field text into "{name}" placeholders, and adds town, area
 * or person fields for "{#word}" tokens found in text.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;

[Serializable]
public class Wariant : ICloneable
{
    /// <summary>
    /// Copied by the copy constructor but not compared by Equals.
    /// </summary>
    public bool showName;
    public String name;
    /// <summary>
    /// One JSON object string per field, each holding the "type", "name" and "value" keys written
    /// by VValue.Serialize. Count and Equals read this list, not the parsed cache.
    /// </summary>
    public List<string> values;

    /// <summary>
    /// Parsed mirror of values, rebuilt by EnsureSynched. Edits made to these objects reach values
    /// only through ApplyValues, and a forced EnsureSynched discards any edits that have not been
    /// applied yet.
    /// </summary>
    [JsonIgnore] private List<VValue> _realValues;
    /// <summary>
    /// Starts false and is not serialized, so a freshly loaded instance parses values on its first
    /// read.
    /// </summary>
    [JsonIgnore] private bool _ready;

    public Wariant()
    {
        name = string.Empty;
        values = new List<string>();
        _realValues = new List<VValue>();
    }

    public Wariant(string _name)
    {
        name = _name;
        values = new List<string>();
        _realValues = new List<VValue>();
    }

    /// <summary>
    /// Copies the strings and re-parses them, so the copy gets its own VValue objects. Edits to
    /// other's parsed values that were never applied do not carry over.
    /// </summary>
    public Wariant(Wariant other)
    {
        name = other.name;
        showName = other.showName;
        values = new List<string>(other.values);
        EnsureSynched(true);
    }

    /// <summary>
    /// Returns null past the end of values. If the cache is shorter than values, for example
    /// because strings were added without a resync, it forces a reparse before indexing.
    /// </summary>
    public VValue ByIndex(int idx)
    {
        EnsureSynched();
        if (_realValues == null || idx >= _realValues.Count)
        {
            if (idx < values.Count)
                EnsureSynched(true);
            else
                return null;
        }

        return _realValues?[idx];
    }

    /// <summary>
    /// Returns null when the field at idx is not a T, because the lookup is an as-cast. ApplyToText
    /// relies on this to probe each type in turn.
    /// </summary>
    public T ByIndex<T>(int idx) where T : VValue
    {
        EnsureSynched();
        if (idx >= _realValues.Count)
            return null;
        return _realValues[idx] as T;
    }

    /// <summary>
    /// Scans by position for a T named fieldName. A field with that name but another type does not
    /// match, so the fallback AddValue&lt;T&gt; then finds the name and, with errorIfExists at its
    /// default of true, logs an error and returns null. When no field has that name and
    /// createIfAbsent is true, a new default T is appended and returned.
    /// </summary>
    public T Value<T>(string fieldName, bool createIfAbsent = true) where T : VValue, new()
    {
        T result = null;
        for (int i = 0; i < Count; i++)
        {
            T val = ByIndex<T>(i);
            if (val != null && val.name == fieldName)
            {
                result = val;
                break;
            }
        }

        if (!createIfAbsent && result == null)
            return null;

        return result ?? AddValue<T>(fieldName);
    }

    [JsonIgnore]
    public int Count
    {
        get { return values.Count; }
    }

    /// <summary>
    /// Rewrites every string from the cache with Formatting.None, so each field becomes one line of
    /// compact JSON. A caller that changes a VValue in place must call this for the change to
    /// persist.
    /// </summary>
    public void ApplyValues()
    {
        values.Clear();
        for (var i = 0; i < _realValues.Count; i++)
            values.Add(_realValues[i].Serialize().ToString(Formatting.None));
    }

    /// <summary>
    /// Each string is parsed and turned into a VValue by VValue.Create, which dispatches on the
    /// string's "type" number. Without forced, a ready cache is reused even if values was edited
    /// directly.
    /// </summary>
    public void EnsureSynched(bool forced = false)
    {
        if (_ready && !forced)
            return;

        if (_realValues == null)
            _realValues = new List<VValue>();
        _realValues.Clear();

        foreach (string value in values)
        {
            JObject jObj = JObject.Parse(value);
            _realValues.Add(VValue.Create(jObj));
        }

        _ready = true;
    }

    /// <summary>
    /// Returns the first field with that name, or null if none has it.
    /// </summary>
    public VValue ByName(string _name)
    {
        EnsureSynched();
        foreach (VValue vValue in _realValues)
            if (vValue.name == _name)
                return vValue;
        return null;
    }

    /// <summary>
    /// Returns the first field of the given type regardless of its name, or null.
    /// </summary>
    public VValue ByType(VValue.EType _type)
    {
        EnsureSynched();
        foreach (VValue vValue in _realValues)
            if (vValue.type == _type)
                return vValue;
        return null;
    }

    /// <summary>
    /// Replaces all fields with fresh default values built from the parallel arrays, so names needs
    /// at least types.Length entries. Example: types {Int, String} with names {"count", "title"}
    /// gives an Int 0 named count followed by an empty String named title.
    /// </summary>
    public void FormValues(VValue.EType[] types, string[] names)
    {
        if (_realValues == null)
            _realValues = new List<VValue>();
        _realValues.Clear();

        for (int i = 0; i < types.Length; i++)
            _realValues.Add(VValue.Create(types[i], names[i]));

        ApplyValues();
        _ready = true;
    }

    /// <summary>
    /// With errorIfExists false, a field of the same name is replaced by addValue at its current
    /// position rather than appended. With true, the call logs an error and leaves the set
    /// unchanged. The object passed in is stored as it is, not copied.
    /// </summary>
    public void AddValue(VValue addValue, bool errorIfExists = true)
    {
        EnsureSynched();

        int index = 0;
        for (int imax = _realValues.Count; index != imax; ++index)
        {
            VValue v = _realValues[index];
            if (v.name == addValue.name)
            {
                if (errorIfExists)
                {
                    Debug.LogError("Wariant field already exists: " + addValue.name);
                    return;
                }
                else
                {
                    break;
                }
            }
        }

        if (index >= _realValues.Count)
            _realValues.Add(addValue);
        else
            _realValues[index] = addValue;

        ApplyValues();
        _ready = true;
    }

    /// <summary>
    /// An out-of-range index removes nothing, but values is still rewritten from the cache.
    /// Removing a field shifts the later fields down by one, so indices held for them go stale.
    /// </summary>
    public void RemoveValue(int index)
    {
        EnsureSynched();
        if (index >= 0 && index < _realValues.Count)
        {
            _realValues.RemoveAt(index);
        }
        
        ApplyValues();
        _ready = true;
    }

    /// <summary>
    /// Returns the position of the first field with that name, or -1. The position is the same
    /// index that ByIndex and ReplaceValue use.
    /// </summary>
    public int IndexOf(string _name)
    {
        EnsureSynched();
        for (int i = 0, imax = _realValues.Count; i != imax; ++i)
        {
            VValue v = _realValues[i];
            if (v.name == _name)
                return i;
        }
        return -1;
    }

    /// <summary>
    /// The scan either stops at the first same-named field, leaving index at its slot, or runs to
    /// the end, where index equals the count and the new field is appended. Example: with fields
    /// [gold:Int], AddValue(Int, "gold", false) returns the existing gold unchanged, while
    /// AddValue(Float, "gold", false) puts a new Float 0 at index 0.
    /// </summary>
    public VValue AddValue(VValue.EType type, string _name, bool errorIfExists = true)
    {
        EnsureSynched();

        int index = 0;
        for (int imax = _realValues.Count; index != imax; ++index)
        {
            VValue v = _realValues[index];
            if (v.name == _name)
            {
                if (errorIfExists)
                {
                    Debug.LogError("Wariant field already exists: " + _name);
                    return null;
                }
                else
                {
                    break;
                }
            }
        }

        VValue addValue = VValue.Create(type, _name);

        // An existing entry of the same type is kept as it is, and returned.
        if (index >= _realValues.Count)
            _realValues.Add(addValue);
        else if (_realValues[index].type != type)
            _realValues[index] = addValue;
        else
            addValue = _realValues[index];

        ApplyValues();
        _ready = true;
        return addValue;
    }

    /// <summary>
    /// Types are compared by the EType each subclass sets, and the stored object is cast to T only
    /// after its tag matches.
    /// </summary>
    public T AddValue<T>(string _name, bool errorIfExists = true) where T : VValue, new()
    {
        EnsureSynched();

        int index = 0;
        for (int imax = _realValues.Count; index != imax; ++index)
        {
            VValue v = _realValues[index];
            if (v.name == _name)
            {
                if (errorIfExists)
                {
                    Debug.LogError("Wariant field already exists: " + _name);
                    return null;
                }
                else
                {
                    break;
                }
            }
        }

        // Same rule as above.
        T value = VValue.Create<T>(_name);

        if (index >= _realValues.Count)
            _realValues.Add(value);
        else if (_realValues[index].type != value.type)
            _realValues[index] = value;
        else
            value = (T)_realValues[index];
        
        ApplyValues();
        _ready = true;
        return value;
    }

    /// <summary>
    /// Overwrites the slot with newValue without checking its name, and returns the stored object.
    /// Returns null when idx is past the end.
    /// </summary>
    public VValue ReplaceValue(int idx, VValue newValue)
    {
        EnsureSynched();

        if (idx >= _realValues.Count)
            return null;

        _realValues[idx] = newValue;
        ApplyValues();
        _ready = true;
        return _realValues[idx];
    }

    /// <summary>
    /// Puts a fresh default T named _name at idx and returns it.
    /// </summary>
    public T ReplaceValue<T>(int idx, string _name) where T : VValue, new()
    {
        EnsureSynched();

        if (idx >= _realValues.Count)
            return null;

        T value = VValue.Create<T>(_name);

        _realValues[idx] = value;
        ApplyValues();
        _ready = true;
        return value;
    }

    /// <summary>
    /// For each own field, scans the fields of other. The first same-named field not yet taken is
    /// copied in when the types match, or converted when one is Int and the other Float.
    /// Convert.ToInt32 rounds to nearest with ties to even, so 2.5 becomes 2 and 3.7 becomes 4. The
    /// absorbed set lets each field of other feed at most one own field. Fields of other whose
    /// names appear nowhere here are not added. Always returns true.
    /// </summary>
    public bool TryToAbsorb(Wariant other)
    {
        EnsureSynched();
        other.EnsureSynched();
        HashSet<int> absorbed = new HashSet<int>();
        for (int myIdx = 0; myIdx < _realValues.Count; myIdx++)
        {
            for (int otherIdx = 0; otherIdx < other._realValues.Count; otherIdx++)
            {
                bool myIsFloat = _realValues[myIdx].type == VValue.EType.Float;
                bool otherIsFloat = other._realValues[otherIdx].type == VValue.EType.Float;
                bool myIsInt = _realValues[myIdx].type == VValue.EType.Int;
                bool otherIsInt = other._realValues[otherIdx].type == VValue.EType.Int;

                if (_realValues[myIdx].name == other._realValues[otherIdx].name &&
                    !absorbed.Contains(otherIdx))
                {
                    if (_realValues[myIdx].type == other._realValues[otherIdx].type)
                    {
                        // Stores a copy of other's value, so the two Wariants don't share it.
                        _realValues[myIdx] = VValue.Create(other._realValues[otherIdx].Serialize());
                        absorbed.Add(otherIdx);
                    }
                    else
                    {
                        if ((myIsFloat && otherIsInt) || (myIsInt && otherIsFloat))
                        {
                            if (myIsInt)
                            {
                                // The existing object is changed in place, which is why
                                // ApplyValues runs at the end.
                                VValueInt val = _realValues[myIdx] as VValueInt;
                                val.value = Convert.ToInt32(((VValueFloat)other._realValues[otherIdx]).value);
                            }
                            else
                            {
                                VValueFloat val = _realValues[myIdx] as VValueFloat;
                                val.value = ((VValueInt) other._realValues[otherIdx]).value;
                            }
                            absorbed.Add(otherIdx);
                        }
                    }
                }
                else
                {
                    // Runs when the names differ or other's field was already taken. Each nested
                    // Wariant in a WariantFList field then absorbs from other, once for each such
                    // entry of other.
                    if (_realValues[myIdx].type == VValue.EType.WariantFList)
                    {
                        VValueWariantFList v = _realValues[myIdx] as VValueWariantFList;
                        foreach (Wariant wariant in v.value)
                        {
                            wariant.TryToAbsorb(other);
                        }
                    }
                }
            }
        }

        ApplyValues();
        _ready = true;

        return true;
    }

    /// <summary>
    /// Each field is tried against every supported type with ByIndex&lt;T&gt;, and at most one of
    /// them matches because each is an as-cast. A field whose type has no branch, or whose text
    /// stays null, leaves its "{name}" placeholder as it is. localize turns on formatting chosen by
    /// substrings of the lowercased field name, and recolor takes effect only together with
    /// localize.
    /// </summary>
    public string ApplyToText(string text, bool localize = false, bool recolor = false, string good = null, string bad = null)
    {
        if (good == null)
            good = UIHelper.ClrHighlightDarkHex;

        if (bad == null)
            bad = "#551111";

        string bodyText = text;

        for (int idx = 0; idx < this.Count; idx++)
        {
            // Set for each value, so only a negative number takes the bad colour.
            string color = good;
            VValue value = ByIndex(idx);

            string fieldName = value.name;
            string replText = null;
            bool isTranslatableString = false;

            VValueString asString = ByIndex<VValueString>(idx);
            if (asString != null)
            {
                isTranslatableString = true;
                replText = asString.value;
                if (localize)
                {
                    if(fieldName.ToLower().Contains("name"))
                        replText = UIHelper.LocalizedPersonName(replText);
                    else
                        replText = replText.Localize(ELCategory.Quest);
                }
            }

            VValueBool asBool = ByIndex<VValueBool>(idx);
            if (asBool != null)
                replText = asBool.value ? "true" : "false";

            VValueInt asInt = ByIndex<VValueInt>(idx);
            if (asInt != null)
            {
                int value32 = asInt.value;
                // The checks run in order, so the first matching word decides: a field named
                // "timePrice" is formatted as money. A positive attitude gets a plus sign, so 5
                // becomes "+5". A negative one falls through to the later checks and usually to
                // the plain number, so -3 becomes "-3".
                if (localize)
                {
                    string key = fieldName.ToLower();
                    if (key.Contains("price") || key.Contains("money"))
                    {
                        replText = UIHelper.MoneyToString(value32);
                    }
                    else if (key.Contains("attitude") && value32 > 0)
                    {
                        replText = "+" + value32;
                    }
                    else if (key.Contains("time") || key.Contains("duration") || key.Contains("days"))
                    {
                        replText = UIHelper.DaysHoursToString(value32, 2);
                    }
                    else if (key.Contains("percent"))
                    {
                        replText = UIHelper.IntPercentToString(value32);
                    }
                }

                replText ??= value32.ToString();
                if (value32 < 0 && recolor)
                    color = bad;
            }

            VValueFloat asFloat = ByIndex<VValueFloat>(idx);
            if (asFloat != null)
            {
                float value32 = asFloat.value;

                if (localize)
                {
                    string key = fieldName.ToLower();
                    if (key.Contains("price") || key.Contains("money"))
                    {
                        replText = UIHelper.MoneyToString(value32);
                    }
                    else if (key.Contains("attitude") && value32 > 0)
                    {
                        replText = "+" + value32;
                    }
                    else if (key.Contains("time") || key.Contains("duration") || key.Contains("days"))
                    {
                        replText = UIHelper.DaysHoursToString(value32, 2);
                    }
                    else if (fieldName.ToLower().Contains("percent"))
                    {
                        replText = UIHelper.PercentToString(value32);
                    }
                }

                // Without formatted text, the value is shown with one decimal place in the current
                // culture, so 3.14159 becomes "3.1".
                replText ??= value32.ToString("F1");
                if (value32 < 0 && recolor)
                    color = bad;
            }


            VValueTownRef asTown = ByIndex<VValueTownRef>(idx);
            if (asTown != null)
            {
                replText = asTown.value.TownName;
                if(localize)
                    replText = replText.Localize(ELCategory.Name);
            }

            VValueNpcAreaRef asNpcArea = ByIndex<VValueNpcAreaRef>(idx);
            if (asNpcArea != null)
            {
                // If the area is not found, replText stays null and the placeholder is left as it
                // is.
                WMNpcArea area = Game.wmNpcManager.GetNpcArea(asNpcArea.value);
                if (area != null)
                {
                    SpanRef span = area.Span;
                    replText = span.Name(localize);
                }
            }

            VValueSpanRef asSpan = ByIndex<VValueSpanRef>(idx);
            if (asSpan != null)
                replText = asSpan.value.Name(localize);

            VValueOrganizationRef asOrg = ByIndex<VValueOrganizationRef>(idx);
            if (asOrg != null)
            {
                replText = asOrg.value.Name;
                if (localize && replText != null)
                    replText = replText.Localize(ELCategory.Name);
            }

            VValuePersonRef asPerson = ByIndex<VValuePersonRef>(idx);
            if (asPerson != null)
            {
                replText = asPerson.value.Name;
                if (localize && replText != null)
                    replText = UIHelper.LocalizedPersonName(replText);
            }

            VValueQuestRef asQuest = ByIndex<VValueQuestRef>(idx);
            if (asQuest != null)
                replText = asQuest.value.questId;

            VValueGoods asGoods = ByIndex<VValueGoods>(idx);
            if (asGoods != null)
                replText = asGoods.value.ToString();

            VValueItemRef asItem = ByIndex<VValueItemRef>(idx);
            if (asItem != null)
                replText = asItem.value.itemTypeUID.ToString();

            if (replText != null && fieldName != null)
            {
                // This is the only place recolor is used.
                if (localize)
                    bodyText = bodyText.SmartReplace("{" + fieldName + "}",
                        recolor ? replText.SetColor(color) : replText);
                else
                {
                    // Unlocalized string values that contain a space are quoted, so Old Mill
                    // becomes "Old Mill". Values of other types are never quoted.
                    if (isTranslatableString && replText.Contains(" "))
                        bodyText = bodyText.SmartReplace("{" + fieldName + "}", "\"" + replText + "\"");
                    else
                        bodyText = bodyText.SmartReplace("{" + fieldName + "}", replText);
                }
            }
        }

        return bodyText;
    }

    /// <summary>
    /// Match evaluator for ExpandByBracketedValues. Groups holds the whole match plus the named
    /// word group, so every match of that pattern has a Count of 2, and the key is "#" plus the
    /// word. An existing field keeps its value. Otherwise the key is looked up as a town name, then
    /// as an NPC area, then as a person, and the first hit becomes a new field of that name. The
    /// returned key is the replacement text.
    /// </summary>
    string RandomBracketsMatchFound(Match m)
    {
        string randomNameKey;
        if (m.Groups.Count == 2)
        {
            randomNameKey = "#" + m.Groups[1].Value; //skip first group at 0
            if (ByName(randomNameKey) != null)
                return randomNameKey;

            string replacedName = Game.personPool.RandomTownNameById(randomNameKey);
            // A result other than the key itself is treated as a hit.
            if (replacedName != randomNameKey)
            {
                // The value is set after AddValue has already serialized the field, so ApplyValues
                // is needed to persist it.
                AddValue<VValueTownRef>(randomNameKey, false).value.townName = replacedName;
                ApplyValues();
                return randomNameKey;
            }

            WMNpcArea area = Game.wmNpcManager.GetNpcArea(new WMNpcAreaAsset(randomNameKey));
            if (area != null)
            {
                AddValue<VValueSpanRef>(randomNameKey, false).value = new SpanRef(area.Span);
                ApplyValues();
                return randomNameKey;
            }

            int personUID = Game.personPool.RandomPersonUIDById(randomNameKey);

            if (Game.personPool.PersonExists(personUID))
            {
                AddValue<VValuePersonRef>(randomNameKey, false).value = new PersonRef(personUID);
                ApplyValues();
                return randomNameKey;
            }


            return randomNameKey;
        }

        return string.Empty;
    }

    /// <summary>
    /// Example: "Meet {#smith} at {#mill}" visits the words smith and mill and may add the fields
    /// "#smith" and "#mill", while "{#}" does not match. The replaced string is not kept, and the
    /// call runs for the fields the evaluator adds.
    /// </summary>
    public void ExpandByBracketedValues(string text)
    {
        try
        {
            Regex regex = new Regex("{#\\b(?<word>\\w+)}");
            regex.Replace(text, RandomBracketsMatchFound);
        }
        catch (ArgumentException)
        {
            Debug.LogError("Syntax error in the regular expression");
        }
    }

    /// <summary>
    /// Compares the name and the serialized strings in order. showName and unapplied cache edits
    /// are ignored, and the same fields in another order are unequal. This is an overload taking
    /// Wariant, so object.Equals and GetHashCode are unaffected.
    /// </summary>
    public bool Equals(Wariant other)
    {
        if (values.Count != other.values.Count)
            return false;

        if (name != other.name)
            return false;

        for (int i = 0, imax = values.Count; i != imax; ++i)
            if (values[i] != other.values[i])
                return false;

        return true;
    }

    /// <summary>
    /// Goes through the copy constructor, so the clone holds separate VValue objects.
    /// </summary>
    public object Clone()
    {
        return new Wariant(this);
    }
}
