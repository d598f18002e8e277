/*
 * Paging modes from PnNone at 0 to PnMaxRow at 5.
 */
namespace TelleLia.Rpt
{
    public enum PageModeEnum
    {
        PnNone = 0,
        PnGroup = 1,
        PnGroupFix = 2,
        PnGroupMax = 3,
        PnFixRow = 4,
        PnMaxRow = 5
    }
}
