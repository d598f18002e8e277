/*
 * Case states numbered 0 to 3, with unknown set apart at 8.
 */
namespace TelleLia.Perform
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
