using System;
using System.Collections.Generic;

/// <summary>
/// The game's features, turned on or off by name; a feature never set has the value asked for by
/// default.
/// </summary>
public class FeatureManager
{
    [Serializable]
    public class Data
    {
        public Dictionary<string, bool> values = new Dictionary<string, bool>();
    }

    private Data _data = new Data();

    public bool FeatureValue(FeatureRef feature, bool defaultValue)
    {
        bool value;
        return _data.values.TryGetValue(feature.name, out value) ? value : defaultValue;
    }

    /// <summary>
    /// Sets the feature's value; a feature of an empty name is none.
    /// </summary>
    public void SetFeatureValue(FeatureRef feature, bool value)
    {
        if (!string.IsNullOrEmpty(feature.name))
        {
            _data.values[feature.name] = value;
        }
    }

    public static Data GetInitData()
    {
        return new Data();
    }

    public void Load(Data data)
    {
        _data = data;
    }

    public Data GetSaveData()
    {
        return _data;
    }
}
