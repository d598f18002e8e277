/*
 * Cell display formats from cftDefault at 0 to cftImage at 4.
 */
namespace TelleLia.Rpt
{
    public enum CellFormatEnum
    {
        cftDefault = 0,
        cftNumber = 1,
        cftTime = 2,
        cftText = 3,
        cftImage = 4
    }
}
