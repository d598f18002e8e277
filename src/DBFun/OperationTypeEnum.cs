/*
 * Operator groups; LogicalGroup aliases OnlyEqual, so both are 0 and cannot be told apart at
 * runtime.
 */
namespace TelleLia.DBFun
{
    public enum OperationTypeEnum
    {
        OnlyEqual = 0,
        LogicalGroup = OnlyEqual,
        BasicGroup = 1,
        NumericGroup = 2,
        CharGroup = 3,

    }
}
