/// <summary>
/// Holds the display strings for an advanced weapon stat: total, base and skill values, and their
/// tooltips.
/// </summary>
public class AdvancedWeaponData {
    public string totalValue;
    public string captionTooltip;
    public string baseValue;
    public string skillValue;
    public string tooltipText;
}
