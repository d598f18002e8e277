/*
 * Join kinds numbered 1 to 4; zero matches no member.
 */
namespace TelleLia.DBFun
{
    public enum JoinTypeEnum
    {
        InnerJoin = 1,
        LeftJoin = 2,
        RightJoin = 3,
        FullJoin = 4
    }
}
