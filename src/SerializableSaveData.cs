using System;

/// <summary>
/// What a save holds: its game, its scene, the revision that wrote it, and the game's state.
/// </summary>
[Serializable]
public class SerializableSaveData
{
    public string gameGuid;
    public string sceneName;
    public string svnRevision;
    public EGameProgress gameProgress;
    public Player.Data player;
    public GameTimeLine.Data timeLine;
    public WMNodeManager.Data wmNodes;
    public EconomyManager.Data economy;
    public PersonPool.Data persons;
    public FeatureManager.Data features;
    public WMNpcManager.Data wmNpcs;
    public ItemManager.Data items;
    public Train.Data train;
    public TutorialManager.Data tutorials;
    public QuestManager.Data quests;
    public HistoryEventManager.Data historyEvents;
    public GEventManager.Data gevents;
    public MailManager.Data mail;
}
