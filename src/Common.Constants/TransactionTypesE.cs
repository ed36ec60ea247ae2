/*
 * Five request kinds numbered 1 to 5 in declaration order. The default value, 0, matches none of
 * them.
 */
namespace Common.Constants
{
    /// <summary>The YellowBird delivery requests.</summary>
    public enum TransactionTypesE
    {
        PlaceDelivery = 1,
        PriceEstimation = 2,
        NearestDriver = 3,
        CurrentRequestStatus = 4,
        DriverLocationCall = 5
    }
}
