/// <summary>
/// Класс, хранящий в себе набор контекстов.
/// </summary>
public class SpecialModifiersContextHolder : BaseSpecialModifiersContextHolder<SpecialModifiersContext> {
	
}
