using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A dialog with a caption and a close button. Showing it applies its customization; the close
/// button calls OnCloseAction.
/// </summary>
public class NUDialog<T> : NUDialogBase where T : NUDialog<T>
{
    [SerializeField]
    private Text caption;
    [SerializeField]
    private Button closeButton;

    public string Caption
    {
        get { return caption.text; }
        set { caption.text = value; }
    }

    public bool CloseButtonShown
    {
        get { return closeButton.gameObject.activeSelf; }
        set { closeButton.gameObject.SetActive(value); }
    }

    /// <summary>
    /// The dialog's own caption and frame, or null to keep them as they are.
    /// </summary>
    protected virtual DialogCustomize Customize()
    {
        return null;
    }

    public void SetDialogLocalizedCaption(string text)
    {
        Caption = text;
    }

    public void Show()
    {
        Show(true);
    }

    public override void Show(bool show)
    {
        DialogCustomize customize = show ? Customize() : null;
        if (customize != null)
        {
            Caption = customize.caption;
        }
        base.Show(show);
    }
}
