using UnityEngine;

/// <summary>
/// Shows the UI's tool tip.
/// </summary>
public class ToolTipManager : MonoBehaviour
{
    [SerializeField]
    private GameObject toolTip;

    public void HideCurrentToolTip()
    {
        toolTip.SetActive(false);
    }
}
