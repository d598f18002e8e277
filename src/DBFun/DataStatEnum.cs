/*
 * Yes/no flag where No is 0, Yes is 1 and None is -1.
 */
namespace TelleLia.DBFun
{
    public enum DataStatEnum
    {
        No,
        Yes,
        None = -1
    }
}
