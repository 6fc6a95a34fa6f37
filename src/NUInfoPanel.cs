using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The panel of information for the player: texts are added to it, and it shows.
/// </summary>
public class NUInfoPanel : MonoBehaviour
{
    public Text text;

    /// <summary>
    /// Adds a text as a line of its own; with clear, the panel's earlier texts go first.
    /// </summary>
    public void AddText(string line, bool clear = false)
    {
        text.text = clear || string.IsNullOrEmpty(text.text) ? line : text.text + "\n" + line;
        gameObject.SetActive(true);
    }
}
