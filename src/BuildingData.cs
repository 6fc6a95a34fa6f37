using System;

/// <summary>
/// A building of a town, with the person in it.
/// </summary>
[Serializable]
public class BuildingData
{
    public ETownBuilding type;
    public PersonRef person = new PersonRef();
}
