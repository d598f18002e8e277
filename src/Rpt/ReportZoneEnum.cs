/*
 * Report zones: title, header, detail, page sum and total sum at 0 to 4, then rbGroupHn and
 * rbGroupTn pairs for levels 1 to 10, and rbNone last at 25. A level n header is 2n+3 and its
 * partner is 2n+4; for level 3, rbGroupH3 is 9 and rbGroupT3 is 10.
 */
namespace TelleLia.Rpt
{
    public enum ReportZoneEnum
    {
        rbTitle = 0,
        rbHeader = 1,
        rbDetail = 2,
        rbPageSum = 3,
        rbTotalSum = 4,
        rbGroupH1 = 5,
        rbGroupT1 = 6,
        rbGroupH2 = 7,
        rbGroupT2 = 8,
        rbGroupH3 = 9,
        rbGroupT3 = 10,
        rbGroupH4 = 11,
        rbGroupT4 = 12,
        rbGroupH5 = 13,
        rbGroupT5 = 14,
        rbGroupH6 = 15,
        rbGroupT6 = 16,
        rbGroupH7 = 17,
        rbGroupT7 = 18,
        rbGroupH8 = 19,
        rbGroupT8 = 20,
        rbGroupH9 = 21,
        rbGroupT9 = 22,
        rbGroupH10 = 23,
        rbGroupT10 = 24,
        rbNone = 25
    }
}
