/// <summary>
/// Holds the GUI settings.
/// </summary>
public class SpecialModifiersGUIHolder : BaseSpecialModifiersContextHolder<SpecialModifiersGUIContext>
{
}
