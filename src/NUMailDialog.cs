using UnityEngine.UI;

/// <summary>
/// The dialog of a mail: its sender, subject and body. It reports back when closed.
/// </summary>
public class NUMailDialog : NUDialog<NUMailDialog>
{
    public Text sender;
    public Text subject;
    public Text body;

    private DialogResultInt _callback;

    public void Show(Mail mail, DialogResultInt callback)
    {
        _callback = callback;
        Person from = Game.personPool.PersonByRef(mail.data.from);
        sender.text = from == null ? string.Empty : UIHelper.LocalizedPersonName(from.name);
        subject.text = mail.data.subject.Localize(ELCategory.Quest);
        body.text = mail.data.body.Localize(ELCategory.Quest);
        Show(true);
    }

    public override void OnCloseAction()
    {
        Show(false);
        if (_callback != null)
        {
            DialogResultInt callback = _callback;
            _callback = null;
            callback(true, 0);
        }
    }
}
