using System;

/// <summary>
/// A bank of the settings, by its organization.
/// </summary>
[Serializable]
public class BankOrganizationContext
{
    public OrganizationRef organization;
}
