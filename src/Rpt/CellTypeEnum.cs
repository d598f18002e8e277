/*
 * Cell content sources from ctAuto at 0 to ctAutoExpand at 7, with ctAuto as the default.
 */
namespace TelleLia.Rpt
{
    public enum CellTypeEnum
    {
        ctAuto = 0,
        ctField = 1,
        ctSysVar = 2,
        ctSQL = 3,
        ctFomula = 4,
        ctDeptName = 5,
        ctGraph = 6,
        ctAutoExpand = 7
    }
}
