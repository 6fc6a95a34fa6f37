using UnityEngine;

/// <summary>
/// Marks an enum field for a flags control in the inspector.
/// </summary>
public class EnumFlagAttribute : PropertyAttribute
{
}
