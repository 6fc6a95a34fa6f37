/*
 * Defines mail records. Mail wraps a MailData with a shown flag and a creation day. Its copy
 * constructors build a new MailData from the source, and MailData's own copy constructor creates
 * new reference objects from each of the source's. MailDataHolder keeps a list of MailData on a
 * Unity component and checks their GUID strings for repeats on every serialize and deserialize.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class Mail
{
	public MailData data;
    public bool shown;
	public float creationDay;	// day for mail deadline

	public Mail()
	{
        data = new MailData();
    }

	public Mail(Mail other)
	{
		data = new MailData(other.data);
        shown = other.shown;
		creationDay = other.creationDay;
    }

	/// <summary>
	/// shown and creationDay keep their defaults, false and 0, here.
	/// </summary>
	public Mail(MailData mailData)
	{
		data = new MailData(mailData);
	}
}


[System.Serializable]
public class MailRef : GuidRef<Mail>
{
	public MailRef() : base()
	{
	}
	public MailRef(MailRef other) : base(other)
	{
	}
	public MailRef(string strGuid) : base(strGuid)
	{
	}
}

[System.Serializable]
public class MailData 
{
    public string name;
	public GuidContext guid;

    public EMailType type;

    public PersonRef from;

    public SpriteRef watermark;
    public bool usePersonOrgAsWatermark;

    public string subject;
    [Multiline]
    public string body;

    public QuestRef quest;
    public QuestTemplateRef questTemplate;
    public WariantFList questTemplateArgs;

    public ActionSet actions;

    /// <summary>
    /// Each reference field gets its own object, so a new mail shares none of them; type starts as
    /// FYI.
    /// </summary>
    public MailData()
    {
		guid = new GuidContext();            

        type = EMailType.FYI;

        from = new PersonRef();

        watermark = new SpriteRef();

        quest = new QuestRef();
        questTemplate = new QuestTemplateRef();
        questTemplateArgs = new WariantFList();

        actions = new ActionSet();
    }

    public MailData(MailData other)
    {
		guid = new GuidContext(other.guid);

        type = other.type;
        
        from = new PersonRef(other.from);

        watermark = new SpriteRef(other.watermark);

        usePersonOrgAsWatermark = other.usePersonOrgAsWatermark;

        subject = other.subject;
        body = other.body;

        quest = new QuestRef(other.quest);
        questTemplate = new QuestTemplateRef(other.questTemplate);
        questTemplateArgs = new WariantFList(other.questTemplateArgs);

        actions = new ActionSet(other.actions);
    }
}

[System.Serializable]
public class MailDataHolder : MonoBehaviour, ISerializationCallbackReceiver
{
	public List<MailData> mails;

    /// <summary>
    /// Walks the mails collecting GUID strings. The first mail whose string was already seen gets
    /// its GUID reset and the walk stops, so at most one repeat is handled per call.
    /// </summary>
    private void _checkAndFixGuids()
    {
		HashSet<string> guids = new HashSet<string>();
        foreach (var mdata in mails) {
			if (guids.Contains(mdata.guid.strGuid)) {
                Debug.Log("<color=blue>Mail " + mdata.name + " has duplicated GUID, fixed</color>");
				mdata.guid.Reset();
				break;
			}
			guids.Add(mdata.guid.strGuid);
        }
    }

    /// <summary>
    /// Runs the same check on both sides of Unity serialization, so repeats are handled whichever
    /// way the data flows.
    /// </summary>
    public void OnBeforeSerialize()
    {
        _checkAndFixGuids();
    }

    public void OnAfterDeserialize()
    {
        _checkAndFixGuids();
    }
}
