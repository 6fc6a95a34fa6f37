/// <summary>
/// Holds the sound settings.
/// </summary>
public class SpecialModifiersSoundHolder : BaseSpecialModifiersContextHolder<SpecialModifiersSoundContext>
{
}
