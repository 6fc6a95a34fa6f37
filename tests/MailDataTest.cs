/*
 * Checks that copying mail data is deep, so the sender, quest template and action values become
 * separate objects while the guid stays the same. It also checks that Mail copies keep their state
 * and that MailRef works as a dictionary key. Last, instantiating a MailDataHolder whose list
 * repeats a guid must give the two copies different guids.
 */
using System.Collections.Generic;
using NUnit.Framework;
using UnityEngine;

[TestFixture]
public class MailDataTest
{
    [Test]
    public void MailCopiesAreDeepAndDuplicatedGuidsAreFixed()
    {
        var data = new MailData { name = "Offer", subject = "An offer", from = new PersonRef(3) };
        data.questTemplate.id = "Escort";
        data.actions.actions.Add(QuestAction.MoneyAction(5));
        var copy = new MailData(data);
        copy.from.personUID = 4;
        copy.questTemplate.id = "Other";
        copy.actions.actions[0].walue.ByIndex<VValueFloat>(0).value = 9;
        Assert.AreEqual(3, data.from.personUID);
        Assert.AreEqual("Escort", data.questTemplate.id);
        Assert.AreEqual(5, data.actions.actions[0].walue.ByIndex<VValueFloat>(0).value);
        // The copy constructor keeps the guid, which is why the holder below starts with a
        // duplicate.
        Assert.AreEqual(data.guid.strGuid, copy.guid.strGuid);
        Assert.AreEqual("An offer", copy.subject);

        var mail = new Mail(data) { shown = true, creationDay = 3 };
        var mailCopy = new Mail(mail);
        Assert.IsTrue(mailCopy.shown);
        Assert.AreEqual(3, mailCopy.creationDay);
        Assert.AreNotSame(mail.data, mailCopy.data);
        var byRef = new Dictionary<MailRef, Mail> { { new MailRef(data.guid.strGuid), mail } };
        // MailRef compares by its guid, also when it is built from another MailRef.
        Assert.IsTrue(byRef.ContainsKey(new MailRef(new MailRef(data.guid.strGuid))));

        var go = new GameObject("Mails");
        var holder = go.AddComponent<MailDataHolder>();
        holder.mails = new List<MailData> { data, new MailData(data) };
        var clone = Object.Instantiate(holder);
        Assert.AreNotEqual(clone.mails[0].guid.strGuid, clone.mails[1].guid.strGuid);
        Object.Destroy(go);
        Object.Destroy(clone.gameObject);
    }
}
