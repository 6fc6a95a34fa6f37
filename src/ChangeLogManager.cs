using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The change log of this version, shown once: it is enabled until the player has seen it.
/// </summary>
public class ChangeLogManager : MonoBehaviour
{
    private const string SeenVersionKey = "ChangeLogVersion";

    public string version;
    [Multiline]
    public string changeLog;

    public bool Enabled
    {
        get { return PlayerPrefs.GetString(SeenVersionKey, string.Empty) != version; }
    }

    public void CallChangeLog()
    {
        UIManager.messagePool.AddMessages(new List<Message> { new Message(changeLog) });
        PlayerPrefs.SetString(SeenVersionKey, version);
    }
}
