/// <summary>
/// Binds the GUI holder and context types to the base modifiers class and overrides DbPath with a
/// fixed database storage path.
/// </summary>
public class SpecialModifiersGUI : BaseSpecialModifiers<SpecialModifiersGUI, SpecialModifiersGUIHolder, SpecialModifiersGUIContext> {

    protected override string DbPath{
        get { return "Database/System/SpecialModifiersGUIStorage"; }
    }
}
