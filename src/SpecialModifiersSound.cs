/// <summary>
/// The sound settings.
/// </summary>
public class SpecialModifiersSound : BaseSpecialModifiers<SpecialModifiersSound, SpecialModifiersSoundHolder, SpecialModifiersSoundContext>
{
    /// <summary>
    /// Resource path of the asset that holds the sound settings, apart from the main settings'
    /// storage.
    /// </summary>
    protected override string DbPath { get { return "Database/System/SpecialModifiersSoundStorage"; } }
}
