using System;

/// <summary>
/// Where a person stands in a town: the person and the district.
/// </summary>
[Serializable]
public class PersonTownPlace
{
    public int personUID = -1;
    public ETownDistrict district;

    public override string ToString()
    {
        return personUID + " in " + district;
    }
}
