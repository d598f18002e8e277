/*
 * Same values as TelleLia.Perform.PerTargetEnum but a distinct type, so converting between them
 * needs a cast.
 */
namespace TelleLia.PerformDept
{
    public enum PerTargetEnum
    {
        BuMen=1,
        YuanGong=2
    }
}
