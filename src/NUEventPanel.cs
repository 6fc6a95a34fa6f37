using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A side panel of the game's tasks or events: an entry for each of the allowed kinds, with the
/// time left; entries with less than a day left blink.
/// </summary>
public class NUEventPanel : MonoBehaviour
{
    [Flags]
    public enum EEventType
    {
        Quests = 1,
        BankOps = 2,
        Fees = 4,
        Events = 8,
        Announcements = 16
    }

    private class Entry
    {
        public string caption;
        public DateTime end;
        public Text view;
    }

    public EEventType allowedEvents;
    public Text noContentMessage;
    /// <summary>
    /// The inactive entry that each entry is made from, beside them.
    /// </summary>
    public Text entryTemplate;

    private readonly List<Entry> _entries = new List<Entry>();

    public int BlinkingCount
    {
        get { return _entries.Count(e => e.end - Game.timeLine.Date < TimeSpan.FromDays(1)); }
    }

    public int EntriesCount
    {
        get { return _entries.Count; }
    }

    public void ClearPanel()
    {
        foreach (Entry entry in _entries)
        {
            Destroy(entry.view.gameObject);
        }
        _entries.Clear();
        noContentMessage.gameObject.SetActive(true);
    }

    /// <summary>
    /// Makes the entries again from the game's quests, events and auctions of the allowed kinds.
    /// </summary>
    public void RebuildPanel()
    {
        ClearPanel();
        if ((allowedEvents & EEventType.Quests) != 0)
        {
            foreach (Quest quest in Game.questManager.Quests.Where(q => q.IsActive))
            {
                Add(quest.name.Localize(ELCategory.Quest), GameTimeLine.startDate.AddDays(quest.timeActivated + quest.daysLeft));
            }
        }
        if ((allowedEvents & EEventType.Events) != 0)
        {
            foreach (GEvent e in Game.geventManager.Events)
            {
                Add(e.actions.ToString(), e.date);
            }
        }
        if ((allowedEvents & EEventType.Announcements) != 0)
        {
            foreach (Auction auction in Game.economyManager.auctionManager.auctions)
            {
                Add(("Auction in " + auction.townName).Localize(ELCategory.UGUI), auction.endDate);
            }
        }
        noContentMessage.gameObject.SetActive(_entries.Count == 0);
        UpdateTime();
    }

    private void Add(string caption, DateTime end)
    {
        Text view = Instantiate(entryTemplate, entryTemplate.transform.parent);
        view.gameObject.SetActive(true);
        _entries.Add(new Entry { caption = caption, end = end, view = view });
    }

    /// <summary>
    /// Shows each entry's time left.
    /// </summary>
    public void UpdateTime()
    {
        foreach (Entry entry in _entries)
        {
            entry.view.text = entry.caption + " " + UIHelper.DaysHoursToString((float)(entry.end - Game.timeLine.Date).TotalDays, 2);
        }
    }
}
