/// <summary>
/// How a dialog customizes its frame when shown: its caption.
/// </summary>
public class DialogCustomize
{
    public readonly string caption;

    public DialogCustomize(string caption)
    {
        this.caption = caption;
    }
}
