using System.Text;
using UnityEngine.UI;

/// <summary>
/// The credits dialog: a line for each credits row of the settings.
/// </summary>
public class Credits : NUDialog<Credits>
{
    public Text rows;

    public override void Show(bool show)
    {
        if (show)
        {
            var builder = new StringBuilder();
            foreach (SpecialModifiersContext.CreditsRow row in SpecialModifiers.Context.credits)
            {
                builder.AppendLine(row.Position + " - " + row.Name);
            }
            rows.text = builder.ToString();
        }
        base.Show(show);
    }
}
