/*
 * Field roles in a change record; RYType jumps to 21, so the values 8 through 20 match no member.
 */
namespace TelleLia.Change
{
    public enum ChangeFieldTypeEnum
    {
        None = 0,
        TargetBefore = 1,
        TargetAfter = 2,
        Log = 3,
        Show = 4,
        Flow = 5,
        Affect = 6,
        Reserve = 7,
        RYType = 21
    }
 
}
