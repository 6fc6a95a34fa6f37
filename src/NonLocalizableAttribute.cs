using System;

/// <summary>
/// Marks a string field whose text is not shown to the player (a path or a URI), so it is not
/// localized.
/// </summary>
[AttributeUsage(AttributeTargets.Field)]
public class NonLocalizableAttribute : Attribute
{
}
