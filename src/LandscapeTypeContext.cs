using System;
using System.Collections.Generic;

/// <summary>
/// A kind of landscape: the world objects placed along the railroad.
/// </summary>
[Serializable]
public class LandscapeTypeContext : BaseContext
{
    public List<WorldObjectList> worldObjectList = new List<WorldObjectList>();
}
