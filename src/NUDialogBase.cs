using UnityEngine;

/// <summary>
/// A dialog under the UI's root. While shown it is on the dimmer's stack, above the dimmer.
/// </summary>
public class NUDialogBase : MonoBehaviour
{
    public virtual void Show(bool show)
    {
        gameObject.SetActive(show);
        if (show)
        {
            UIManager.instance.Dimmer.Activate(this);
        }
        else
        {
            UIManager.instance.Dimmer.Deactivate(this);
        }
    }

    /// <summary>
    /// What closing the dialog does: it hides it.
    /// </summary>
    public virtual void OnCloseAction()
    {
        Show(false);
    }
}
