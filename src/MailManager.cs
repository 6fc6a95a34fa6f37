/*
 * Keeps the game's received mails in a dictionary keyed by each mail's guid, and offers one shared
 * instance through Instance(). SpawnMail builds a mail from a template in the prefab catalogue. It
 * may first create and register a quest for that mail, then stores it and tries to show it at
 * once. ShowMailIfAny shows at most one unshown mail at a time. Because it also runs on every
 * game-minute tick, queued mails keep being tried once the blocking conditions clear. Load and
 * GetSaveData move the mail set to and from the serializable Data container.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

#region Serialization class
public class MailManager : ITimeMinuteUpdateable, IObjManager<Mail, MailRef>
{
    [Serializable]
    public class Data
    {
        public List<Mail> mails = new List<Mail>();
    }
    #endregion

    private const string prefabPath = "Database/System/Mail";
    /// <summary>
    /// Lazily created by Instance() and cleared by Destroy(), so the next Instance() call builds a
    /// fresh manager with an empty map.
    /// </summary>
    private static MailManager _instance = null;
    /// <summary>
    /// The mail whose dialog is open now. While it is non-null, ShowMailIfAny exits early, so only
    /// one mail dialog is open at a time.
    /// </summary>
    private Mail _exposingMail;

//-----------------------------------------------------------------------------
    protected MailManager()
    {
        Reset();

        // Registration is skipped when no timeline exists yet. In that case minute ticks never
        // reach this instance, and mails are only shown from SpawnMail.
        if (Game.timeLine != null)
            Game.timeLine.RegisterOneMinuteListener(this);
    }

//-----------------------------------------------------------------------------
    public static MailManager Instance()
    {
        if (_instance == null)
        {
            _instance= new MailManager();
        }
        return _instance;
    }

//-----------------------------------------------------------------------------
    public static void Destroy()
    {
        if (_instance == null)
        {
            Debug.LogError("Destroy() called on null _instance");
            return;
        }

        // Unregistering before dropping the reference stops the timeline from ticking a manager
        // that Instance() no longer returns.
        if (Game.timeLine != null)
            Game.timeLine.UnregisterOneMinuteListener(_instance);

        _instance= null;
    }

//-----------------------------------------------------------------------------
    private static List<MailData> prefabMailDatasCached = null;

    /// <summary>
    /// Loads the mail catalogue once and reuses it. It instantiates the prefab, reads the
    /// MailDataHolder's list, destroys the temporary object and caches the list reference. Any
    /// failure logs an error and returns null without caching, so the next call tries again.
    /// </summary>
    public static List<MailData>
    PrefabMails()
    {
        if (prefabMailDatasCached != null)
            return prefabMailDatasCached;

        GameObject prefab = Preloader.LoadGameObject(prefabPath, false);
        if (prefab == null)
        {
            Debug.LogError("Can't load prefab: " + prefabPath);
            return null;
        }

        GameObject go = UnityEngine.Object.Instantiate(prefab);
        if (go == null)
        {
            Debug.LogError("Can't instantiate prefab: " + prefabPath);
            return null;
        }

        MailDataHolder holder = go.GetComponent<MailDataHolder>();
        if (holder == null)
        {
            Debug.LogError("Invalid prefab: " + prefabPath);
            return null;
        }

        // The holder's list reference is kept after its GameObject is destroyed; only that list is
        // used from here on.
        UnityEngine.Object.DestroyImmediate(go);

        prefabMailDatasCached = holder.mails;
        return holder.mails;
    }

//-----------------------------------------------------------------------------
    public void Reset()
    {
        _mailMap.Clear();
    }

//-----------------------------------------------------------------------------
    public static Data GetInitData()
    {
        return new Data();
    }

//-----------------------------------------------------------------------------
    public void Load(Data data)
    {
        // Clearing first means loading replaces the current mail set instead of merging into it.
        Reset();
        if (data != null)
        {
            foreach (Mail mail in data.mails)
            {
                // Dictionary.Add throws if two saved mails share a guid.
                _mailMap.Add(new MailRef(mail.data.guid.strGuid), mail);
            }
        }
    }

//-----------------------------------------------------------------------------
    public Data GetSaveData()
    {
        Data ret = new Data();

        foreach (Mail mail in _mailMap.Values)
        {
            // The returned list is new, but it holds the same Mail instances as the map, not
            // copies.
            ret.mails.Add(mail);
        }

        return ret;
    }
#region Mail Management


    /// <summary>
    /// Key: a MailRef built from the mail's guid string. Value: the live Mail. Every insert path
    /// builds the key the same way, from mail.data.guid.strGuid.
    /// </summary>
    readonly Dictionary<MailRef, Mail> _mailMap = new Dictionary<MailRef, Mail>();

//-----------------------------------------------------------------------------
    public List<Mail>
    Mails()
    {
        // Returns a snapshot list, so callers can change it without touching the map.
        return new List<Mail>(_mailMap.Values);
    }

//-----------------------------------------------------------------------------
    public void
    SpawnMail(MailRef mailRef)
    {
        // Spawning is idempotent: a mail already present is not created again, and no second quest
        // is made for it.
        if (_mailMap.ContainsKey(mailRef))
            return;

        List<MailData> mails = PrefabMails();
        // Finds the catalogue template whose guid matches the requested id. The stored key later
        // comes from the copy's guid, which therefore equals mailRef.Id.
        int index = Array.FindIndex(mails.ToArray(), o=>o.guid.strGuid == mailRef.Id);
        if (index == -1)
        {
            Debug.LogError("Unknown mail Id " + mailRef.Id);
            return;
        }
        // Works on a copy so the quest ref and subject set below do not change the cached
        // catalogue template.
        MailData data = new MailData( mails[index] );
        var from = Game.personPool.PersonByRef(data.from);
        // A missing or dead sender drops the mail silently; it is not queued for later.
        if (from == null || from.status == Person.EStatus.Dead)
            return;
        if (data.questTemplate.IsValid)
        {
            var templateArgs = data.questTemplateArgs;
            // templateArgs is passed by ref, so the quest factory may rewrite the local copy. The
            // data's own args field is not updated.
            Quest q = Game.questManager.CreateQuestByTemplate(data.questTemplate.id, ref templateArgs);
            if (q != null)
            {
                Game.questManager.AddGeneratedQuest(q);
                data.quest = new QuestRef(q.id);
            }

        }
        Mail mail = new Mail(data) { creationDay = Game.timeLine.GameDays };
        // For quest mails the subject becomes the quest's name. If no quest was created, or the
        // lookup returns null, the template subject is kept.
        if (mail.data.type == EMailType.MandatoryQuest || mail.data.type == EMailType.OptionalQuest)
        {
            Quest quest = Game.questManager.QuestById(mail.data.quest.questId);
            if (quest != null)
            {
                mail.data.subject = quest.name;
            }
            
        }
        _mailMap.Add(new MailRef(mail.data.guid.strGuid), mail);
        // Tries to show the new mail now; if it is blocked, the minute tick retries.
        ShowMailIfAny();
    }

//-----------------------------------------------------------------------------
    public void AddMail(Mail mail)
    {
        // Adds without the duplicate check SpawnMail does, so a guid already in the map makes
        // Dictionary.Add throw.
        _mailMap.Add(new MailRef(mail.data.guid.strGuid), mail);
    }

//-----------------------------------------------------------------------------
    public void ShowMailIfAny()
    {
        // Showing is deferred unless the game is in a station, the UI manager is alive and no
        // dimmer is active. These checks are repeated every game minute.
        if (!Game.IsStation)
            return;

        if (!UIManager.IsAlive)
            return;

        if (NUDimmer.Activated())
            return;

        if (_exposingMail != null)
            return;

        // Takes the first unshown mail in dictionary enumeration order. With several pending, each
        // dialog close lets a later call pick the next one.
        foreach (Mail mail in _mailMap.Values)
        {
            if (!mail.shown)
            {
                _exposingMail = mail;
                break;
            }
        }
        if (_exposingMail != null)
        {
            Debug.Log("Exposing mail " + _exposingMail.data.guid.strGuid);
            // The callback runs whatever the dialog result. The mail is marked shown and the slot
            // is freed, so it is never shown again and the next pending mail can follow.
            UIManager.instance.MailDialog.Show(_exposingMail, new DialogResultInt(delegate(bool result, int value)
                {
                    Debug.Log("Mail exposed " + _exposingMail.data.guid.strGuid);
                    _exposingMail.shown = true;
                    _exposingMail = null;
                })
            );
        }
    }

//-----------------------------------------------------------------------------
    public void OnEnterTown()
    {
    }

//-----------------------------------------------------------------------------
    public void OnMinuteUpdate(int minutes)
    {
        // This periodic retry is what shows mails that arrived while display was blocked.
        ShowMailIfAny();
    }

//-----------------------------------------------------------------------------
    public Mail Get(MailRef guidRef)
    {
        // A missing guid logs a warning and returns null instead of throwing.
        if (_mailMap.ContainsKey(guidRef))
        {
            return _mailMap[guidRef];
        }
        else
        {
            Debug.LogWarning("[MM] Could not find mail with guid " + guidRef.Id);
        }

        return(null);
    }

//-----------------------------------------------------------------------------
    public static List<Mail>
    MailObjects()
    {
        // Builds fresh Mail objects from every catalogue template, not from the mails held in the
        // map. It expects PrefabMails to have loaded successfully.
        List<MailData> data = MailManager.PrefabMails();
        List<Mail> ret = new List<Mail>();
        data.ForEach(delegate(MailData mailData)
            {
                ret.Add(new Mail(mailData));
            }
        );
        return ret;
    }
    #endregion
}
