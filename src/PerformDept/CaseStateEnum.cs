/*
 * Same values as TelleLia.Perform.CaseStateEnum but a distinct type, so converting between them
 * needs a cast.
 */
namespace TelleLia.PerformDept
{
    public enum CaseStateEnum
    {
        init = 0,
        used = 1,
        complete = 2,
        noway = 3,
        unknown = 8
    }
}
