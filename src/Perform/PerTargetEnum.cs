/*
 * Target kinds BuMen at 1 and YuanGong at 2; zero matches no member.
 */
namespace TelleLia.Perform
{
    public enum PerTargetEnum
    {
        BuMen=1,
        YuanGong=2
    }
}
