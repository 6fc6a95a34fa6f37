/// <summary>
/// Where the points of one kind sit in a library's URI list. Each difficulty has two slots, at
/// 2 * level and 2 * level + 1. In difficultiesIntervals they are the [from, to] global indices of
/// the kind's points of that difficulty (-1, -1 when it has none); in difficultiesAdjacency they
/// are the slot of the next difficulty that has points (-1 when none follows) and the number of
/// points of that difficulty.
/// </summary>
public class TacticalPointKindIndices
{
    /// <summary>
    /// The global indices of the kind's points, ordered by difficulty.
    /// </summary>
    public readonly int[] indices;
    public readonly int[] difficultiesIntervals;
    public readonly int[] difficultiesAdjacency;

    public TacticalPointKindIndices(int[] indices, int[] difficultiesIntervals)
    {
        this.indices = indices;
        this.difficultiesIntervals = difficultiesIntervals;
        int len = difficultiesIntervals.Length;
        difficultiesAdjacency = new int[len];
        int next = -1;
        for (int slot = len - 2; slot >= 0; slot -= 2)
        {
            int from = difficultiesIntervals[slot];
            if (from < 0)
            {
                difficultiesAdjacency[slot] = -1;
                difficultiesAdjacency[slot + 1] = 0;
                continue;
            }
            difficultiesAdjacency[slot] = next;
            difficultiesAdjacency[slot + 1] = difficultiesIntervals[slot + 1] - from + 1;
            next = slot;
        }
    }

    /// <summary>
    /// The number of the kind's points with a difficulty in [from, to].
    /// </summary>
    public int Count(EGameLevel from, EGameLevel to)
    {
        int count = 0;
        for (int slot = FirstSlot(from); slot >= 0 && slot <= 2 * (int)to; slot = difficultiesAdjacency[slot])
        {
            count += difficultiesAdjacency[slot + 1];
        }
        return count;
    }

    /// <summary>
    /// The global index of the i-th of the kind's points with a difficulty in [from, to], or -1
    /// past them.
    /// </summary>
    public int GlobalIndexAt(EGameLevel from, EGameLevel to, int i)
    {
        for (int slot = FirstSlot(from); slot >= 0 && slot <= 2 * (int)to; slot = difficultiesAdjacency[slot])
        {
            int count = difficultiesAdjacency[slot + 1];
            if (i < count)
            {
                return difficultiesIntervals[slot] + i;
            }
            i -= count;
        }
        return -1;
    }

    /// <summary>
    /// The slot of the first difficulty from `from` on that has points, or -1.
    /// </summary>
    private int FirstSlot(EGameLevel from)
    {
        for (int slot = 2 * (int)from; slot < difficultiesIntervals.Length; slot += 2)
        {
            if (difficultiesIntervals[slot] >= 0)
            {
                return slot;
            }
        }
        return -1;
    }
}
