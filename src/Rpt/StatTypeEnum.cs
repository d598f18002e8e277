/*
 * Aggregate kinds from ctNone at 0 to ctMin at 5; CellTypeEnum members also use the ct prefix, but
 * the two are separate types.
 */
namespace TelleLia.Rpt
{
    public enum StatTypeEnum
    {
        ctNone = 0,
        ctSum = 1,
        ctCount = 2,
        ctAVG = 3,
        ctMax = 4,
        ctMin = 5
    }
}
