/*
 * Standard kinds text, grade and error, numbered 1 to 3.
 */
namespace TelleLia.Perform
{
    public enum PerStandEnum
    {
        text = 1,
        grade = 2,
        error = 3
    }
}
