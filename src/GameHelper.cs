/// <summary>
/// The game's build information.
/// </summary>
public static class GameHelper
{
    public static string SvnRevision
    {
        get { return Svn.Revision; }
    }
}
