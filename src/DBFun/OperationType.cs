/*
 * Comparison operators for query conditions, numbered 1 to 11 with no zero member, so
 * default(OperationType) has no name.
 */
namespace TelleLia.DBFun
{
    public enum OperationType
    {
        Equal = 1,
        NotEqual = 2,
        MoreThan = 3,
        LessThan = 4,
        NotMoreThan = 5,
        NotLessThan = 6,
        LeftMatch = 7,
        RightMatch = 8,
        AllMatch = 9,
        Between = 10,
        SelectIn = 11
    }
}
