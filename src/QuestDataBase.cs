using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The quests of the game as a new game finds them, the templates that quests are made from, and
/// the counters.
/// </summary>
public class QuestDataBase : MonoBehaviour
{
    public List<Quest> quests = new List<Quest>();
    public List<Quest> templates = new List<Quest>();
    public List<QuestCounter> counters = new List<QuestCounter>();
}
