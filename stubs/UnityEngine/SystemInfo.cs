// Stand-in for UnityEngine.SystemInfo and QualitySettings: the graphics memory that the host
// gives, and the quality settings the game sets (nothing is rendered).
namespace UnityEngine
{
    public static class SystemInfo
    {
        public static int graphicsMemorySize = 4096;
    }

    public enum ShadowQuality
    {
        Disable,
        HardOnly,
        All
    }

    public static class QualitySettings
    {
        public static ShadowQuality shadows = ShadowQuality.All;
        public static int masterTextureLimit;
    }
}
