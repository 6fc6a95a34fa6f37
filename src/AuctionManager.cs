/*
 * Keeps the pending share and company auctions, each ending a number of days after the timeline's
 * date when it was created; Update is called repeatedly, and each due auction is taken off the
 * list before its actions run and the event panel refreshes.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// The auctions going on; when one ends, its actions run.
/// </summary>
[Serializable]
public class AuctionManager
{
    public List<Auction> auctions = new List<Auction>();

    public void DirectlyCreateShareAuction(int shares, float days, string townName, ActionSet actions)
    {
        // The caller's action set is copied, so later changes to it do not reach the auction.
        auctions.Add(new Auction { shares = shares, townName = townName, endDate = Game.timeLine.Date.AddDays(days), actions = new ActionSet(actions) });
    }

    public void DirectlyCreateCompanyAuction(EStationCompanyType companyType, float days, TownRef town, int radius, ActionSet actions)
    {
        auctions.Add(new Auction
        {
            isCompany = true, companyType = companyType, townName = town.TownName, radius = radius,
            endDate = Game.timeLine.Date.AddDays(days), actions = new ActionSet(actions)
        });
    }

    /// <summary>
    /// Ends the auctions whose day has come, running their actions.
    /// </summary>
    public void Update()
    {
        // Loops over a copy, so removing auctions during the loop does not break the enumeration.
        foreach (Auction auction in auctions.ToArray())
        {
            if (auction.endDate <= Game.timeLine.Date)
            {
                auctions.Remove(auction);
                auction.actions.Run();
                UIManager.instance.UpdateEventPanel();
            }
        }
    }
}
