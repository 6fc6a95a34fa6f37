/// <summary>
/// Something whose texts follow the language: LocalizationHelper tells it when the language
/// changes.
/// </summary>
public interface ILocalized
{
    void LocalizationChanged();
}
