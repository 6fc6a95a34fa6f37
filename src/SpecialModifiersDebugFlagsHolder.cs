using System;

/// <summary>
/// Класс, хранящий в себе набор контекстов.
/// </summary>
[Serializable]
public class SpecialModifiersDebugFlagsHolder : BaseSpecialModifiersContextHolder<SpecialModifiersDebugFlagsContext> {
}
