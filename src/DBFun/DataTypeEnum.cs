/*
 * Column data types numbered implicitly from None at 0 to Float at 5, so inserting a member shifts
 * every later value.
 */
namespace TelleLia.DBFun
{
    public enum DataTypeEnum
    {
        None,
        Int,
        String,
        Image,
        Date,
        Float
    }
}
