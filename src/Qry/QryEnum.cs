/*
 * Query kinds, with None at 0 and UserQuery, UserStat and SystemQuery at 1 to 3.
 */
namespace TelleLia.Qry
{
    public enum QryEnum
    {
        None = 0,
        UserQuery = 1,
        UserStat = 2,
        SystemQuery = 3
    }
}
