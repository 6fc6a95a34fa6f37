/// <summary>
/// Pairs a caption with a value, without any type or comparison data.
/// </summary>
public class ItemInfoShort
{
    public string caption, value;

    public ItemInfoShort(string caption, string value)
    {
        this.caption = caption;
        this.value = value;
    }
}
