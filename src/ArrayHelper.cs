/// <summary>
/// The game's array helpers.
/// </summary>
public static class ArrayHelper
{
    /// <summary>
    /// Sets every item from startIndex on to value.
    /// </summary>
    public static void Fill<T>(T[] array, T value, int startIndex)
    {
        for (int i = startIndex; i < array.Length; ++i)
        {
            array[i] = value;
        }
    }

    /// <summary>
    /// Sets to value every item whose index gives remainder when divided by mod.
    /// </summary>
    public static void FillByIndexMod<T>(T[] array, T value, int mod, int remainder)
    {
        for (int i = remainder; i < array.Length; i += mod)
        {
            array[i] = value;
        }
    }
}
