using System;

/// <summary>
/// Marks a string field whose text is not localized.
/// </summary>
[AttributeUsage(AttributeTargets.Field)]
public class NonLocalizableAttribute : Attribute
{
}
