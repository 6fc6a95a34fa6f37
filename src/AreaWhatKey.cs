/// <summary>
/// The feature that turns a world-map NPC area on or off, by the area's name.
/// </summary>
public class AreaWhatKey : FeatureRef
{
    public AreaWhatKey(string areaName)
    {
        name = "Area." + areaName;
    }
}
