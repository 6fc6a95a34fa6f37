/// <summary>
/// Holds a quest item's type.
/// </summary>
public class QuestItemHolder : ItemHolder<ItemContext>
{
}
