using System.Collections.Generic;

/// <summary>
/// The game's list extensions.
/// </summary>
public static class ListExtensions
{
    /// <summary>
    /// Shuffles the list in place with the game's random.
    /// </summary>
    public static void RndPermutation<T>(this List<T> list)
    {
        for (int i = list.Count - 1; i > 0; i--)
        {
            int j = Game.random.Range(0, i + 1);
            T item = list[i];
            list[i] = list[j];
            list[j] = item;
        }
    }
}
