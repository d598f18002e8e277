/*
 * Data handling kinds from DtAuto at 0 to DtBarcode at 5.
 */
namespace TelleLia.Rpt
{
    public enum HandleTypeEnum
    {
        DtAuto = 0,
        DtString = 1,
        DtNumber = 2,
        DtDate = 3,
        DtImage = 4,
        DtBarcode = 5
    }
}
