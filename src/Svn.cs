/// <summary>
/// The source revision this build was made from.
/// </summary>
public static class Svn
{
    public const string Revision = "1";
}
