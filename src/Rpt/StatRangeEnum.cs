/*
 * Statistic scopes: crAll at 0, crPage at 1, then group levels where crGroupN equals N+1, so
 * crGroup3 is 4 and crGroup10 is 11.
 */
namespace TelleLia.Rpt
{
    public enum StatRangeEnum
    {
        crAll = 0,
        crPage = 1,
        crGroup1 = 2,
        crGroup2 = 3,
        crGroup3 = 4,
        crGroup4 = 5,
        crGroup5 = 6,
        crGroup6 = 7,
        crGroup7 = 8,
        crGroup8 = 9,
        crGroup9 = 10,
        crGroup10 = 11
    }
}
