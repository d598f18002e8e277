/*
 * Setting kinds FieldSetting at 1 and SortSetting at 2; zero matches no member.
 */
namespace TelleLia.Qry
{
    public enum FieldCaseEnum
    {
        FieldSetting = 1,
        SortSetting = 2

    }
}
