/// <summary>
/// A tactical point of the mini-game (a shelter, a turret, ...), made from its context.
/// </summary>
public class TacticalPoint
{
    private readonly TacticalPointContext _context;

    public TacticalPoint(TacticalPointContext context)
    {
        _context = context;
    }

    public ETacticalPointKind Kind
    {
        get { return _context.kind; }
    }

    /// <summary>
    /// The kind as an index of the arrays kept per kind.
    /// </summary>
    public int KindIndex
    {
        get { return (int)_context.kind; }
    }

    public EGameLevel Difficulty
    {
        get { return _context.difficulty; }
    }

    public class Factory : BaseFactory<TacticalPoint, TacticalPointView, TacticalPointController, TacticalPointContext, TacticalPointContextHolder, Factory>
    {
        protected override TacticalPoint CreateModel(TacticalPointContext context)
        {
            return new TacticalPoint(context);
        }
    }
}
