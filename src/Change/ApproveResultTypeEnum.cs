/*
 * Approval result states; Cancel is the only negative value and Initial is zero, the enum default.
 */
namespace TelleLia.Change
{
    public enum ApproveResultTypeEnum
    {
        Cancel = -1,
        Initial = 0,
        Signing = 1,
        Approved = 2,
        Reject = 3,
        Approved1 = 4,
    }
}
