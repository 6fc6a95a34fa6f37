/// <summary>
/// A random that gives the values it was made with, in turn (Range gives them as ints), then the
/// numbers of a generator with the given seed.
/// </summary>
public class DummyRandom : BaseRandom
{
    private readonly float[] _values;
    private int _next;

    public DummyRandom(float[] values, int seed) : base(seed)
    {
        _values = values;
    }

    public override float Value
    {
        get { return _next < _values.Length ? _values[_next++] : base.Value; }
    }

    public override int Range(int min, int max)
    {
        return _next < _values.Length ? (int)_values[_next++] : base.Range(min, max);
    }
}
