/// <summary>
/// Holder for CharacterContext.
/// </summary>
public class CharacterHolder : BaseHolder<CharacterContext>
{
}
