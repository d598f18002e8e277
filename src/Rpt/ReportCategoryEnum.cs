/*
 * Report layouts simple, group and cross-tab at 0 to 2, with RtNone placed last at 3 rather than
 * at 0.
 */
namespace TelleLia.Rpt
{
    public enum ReportCategoryEnum
    {
        RtSimple = 0,
        RtGroup = 1,
        RtCrossTab = 2,
        RtNone = 3
    }
}
