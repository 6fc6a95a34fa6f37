using System;
using System.Collections.Generic;

/// <summary>
/// The history events of the game's story, by id: which have been completed.
/// </summary>
public class HistoryEventManager
{
    [Serializable]
    public class Data
    {
        public List<string> completed = new List<string>();
    }

    private Data _data;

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

    public void CompleteEvent(string id)
    {
        if (!_data.completed.Contains(id))
        {
            _data.completed.Add(id);
        }
    }

    public bool IsCompleted(string id)
    {
        return _data.completed.Contains(id);
    }
}
