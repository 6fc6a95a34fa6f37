// Stand-in for the I2 Localization asset's LocalizationManager: it keeps the current language name.
namespace I2.Loc
{
    public static class LocalizationManager
    {
        public static string CurrentLanguage { get; set; }
    }
}
