/// <summary>
/// The game's main settings.
/// </summary>
public class SpecialModifiers : BaseSpecialModifiers<SpecialModifiers, SpecialModifiersContextHolder, SpecialModifiersContext>
{
    protected override string DbPath { get { return "Database/System/SpecialModifiersStorage"; } }
}
