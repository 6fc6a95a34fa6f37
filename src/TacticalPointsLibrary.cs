using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// The tactical points of a library asset (TacticalPointsLibraryHolder), by their URIs, indexed
/// by kind and difficulty. The asset lists the points of one kind and difficulty next to each
/// other, as the editor writes it.
/// </summary>
public class TacticalPointsLibrary
{
    private static readonly EGameLevel[] Levels = (EGameLevel[])Enum.GetValues(typeof(EGameLevel));

    private readonly string[] _uris;
    private readonly TacticalPointKindIndices[] _kinds = new TacticalPointKindIndices[(int)ETacticalPointKind.Count];
    private int _lastRandomIndex = -1;

    public TacticalPointsLibrary(string path)
    {
        GameObject go = Preloader.LoadGameObject(path);
        // A library or a point whose asset can't be loaded counts as none.
        IEnumerable<string> uris = go == null ? new string[0] : go.GetComponent<TacticalPointsLibraryHolder>().entries.Select(entry => entry.uri);
        _uris = uris.Where(uri => TacticalPoint.Factory.Instance.GetContextFromUri(uri) != null).ToArray();
        TacticalPointContext[] contexts = _uris.Select(uri => TacticalPoint.Factory.Instance.GetContextFromUri(uri)).ToArray();
        for (int kind = 0; kind < _kinds.Length; ++kind)
        {
            int[] indices = Enumerable.Range(0, _uris.Length)
                .Where(i => (int)contexts[i].kind == kind)
                .OrderBy(i => (int)contexts[i].difficulty)
                .ToArray();
            int[] intervals = new int[Levels.Length * 2];
            ArrayHelper.Fill(intervals, -1, 0);
            foreach (int i in indices)
            {
                int slot = 2 * (int)contexts[i].difficulty;
                if (intervals[slot] < 0)
                {
                    intervals[slot] = i;
                }
                intervals[slot + 1] = i;
            }
            _kinds[kind] = new TacticalPointKindIndices(indices, intervals);
        }
    }

    public int Count
    {
        get { return _uris.Length; }
    }

    public string[] GetURIs()
    {
        return _uris;
    }

    /// <summary>
    /// The global indices of the kind's points, ordered by difficulty.
    /// </summary>
    public int[] GetIndicesOfKind(ETacticalPointKind kind)
    {
        return _kinds[(int)kind].indices;
    }

    /// <summary>
    /// The [from, to] global indices of the kind's points per difficulty, -1 where there are none.
    /// </summary>
    public int[] GetDifficultiesIndicesOfKind(ETacticalPointKind kind)
    {
        return _kinds[(int)kind].difficultiesIntervals;
    }

    public int GetTpCountByKind(ETacticalPointKind kind)
    {
        return _kinds[(int)kind].indices.Length;
    }

    public int GetTpCountByKind(ETacticalPointKind kind, EGameLevel from, EGameLevel to)
    {
        return _kinds[(int)kind].Count(from, to);
    }

    /// <summary>
    /// The number of the kind's points with a difficulty in [from, to], with the kind's intervals
    /// and adjacency (see TacticalPointKindIndices).
    /// </summary>
    public int GetTpCountByKind(ETacticalPointKind kind, EGameLevel from, EGameLevel to, out int[] difficultiesIntervals, out int[] difficultiesAdjacency)
    {
        TacticalPointKindIndices kindIndices = _kinds[(int)kind];
        difficultiesIntervals = kindIndices.difficultiesIntervals;
        difficultiesAdjacency = kindIndices.difficultiesAdjacency;
        return kindIndices.Count(from, to);
    }

    /// <summary>
    /// The global index of the kind's index-th point by difficulty.
    /// </summary>
    public int GetTpGlobalIndexOfKind(ETacticalPointKind kind, int index)
    {
        return _kinds[(int)kind].indices[index];
    }

    /// <summary>
    /// The URI of the kind's index-th point by difficulty, or null out of range.
    /// </summary>
    public string GetTpUriOfKindAt(ETacticalPointKind kind, int index)
    {
        int[] indices = _kinds[(int)kind].indices;
        return index >= 0 && index < indices.Length ? _uris[indices[index]] : null;
    }

    public string GetRandomTpUriOfKind(ETacticalPointKind kind)
    {
        return GetRandomTpUriOfKind(kind, Levels[0], Levels[Levels.Length - 1]);
    }

    /// <summary>
    /// The URI of a point of the kind picked through GameRandom.random among those with a
    /// difficulty in [from, to], or null when there is none. The point given last is not given
    /// again while there is another.
    /// </summary>
    public string GetRandomTpUriOfKind(ETacticalPointKind kind, EGameLevel from, EGameLevel to)
    {
        TacticalPointKindIndices kindIndices = _kinds[(int)kind];
        int count = kindIndices.Count(from, to);
        if (count == 0)
        {
            return null;
        }
        int i = GameRandom.random.Range(0, count);
        int index = kindIndices.GlobalIndexAt(from, to, i);
        if (index == _lastRandomIndex && count > 1)
        {
            index = kindIndices.GlobalIndexAt(from, to, (i + 1) % count);
        }
        _lastRandomIndex = index;
        return _uris[index];
    }

    /// <summary>
    /// Adds index to the list of the point's kind in indices (made when missing), once.
    /// </summary>
    public static void InsertIndicesForTacticalPoint(TacticalPoint tp, int index, List<int>[] indices)
    {
        List<int> kindIndices = indices[tp.KindIndex];
        if (kindIndices == null)
        {
            indices[tp.KindIndex] = kindIndices = new List<int>();
        }
        if (!kindIndices.Contains(index))
        {
            kindIndices.Add(index);
        }
    }
}
