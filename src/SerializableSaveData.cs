using System;

/// <summary>
/// What a save holds: its game, its scene and the revision that wrote it.
/// </summary>
[Serializable]
public class SerializableSaveData
{
    public string gameGuid;
    public string sceneName;
    public string svnRevision;
}
