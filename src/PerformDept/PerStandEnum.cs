/*
 * Same values as TelleLia.Perform.PerStandEnum but a distinct type, so converting between them
 * needs a cast.
 */
namespace TelleLia.PerformDept
{
    public enum PerStandEnum
    {
        text = 1,
        grade = 2,
        error = 3
    }
}
