using System;

/// <summary>
/// An auction of shares or of a station company in a town, with the actions that run when it ends.
/// </summary>
[Serializable]
public class Auction
{
    public int shares;
    public bool isCompany;
    public EStationCompanyType companyType;
    public string townName;
    public int radius;
    public DateTime endDate;
    public ActionSet actions;
}
