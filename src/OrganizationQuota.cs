using System;

/// <summary>
/// An organization's weight when a world-map NPC area picks its faction.
/// </summary>
[Serializable]
public class OrganizationQuota
{
    public OrganizationRef org;
    public float quota;
}
