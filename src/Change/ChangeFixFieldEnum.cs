/*
 * Fixed change-record fields numbered from zero, so TranID is the default value.
 */
namespace TelleLia.Change
{
    public enum ChangeFixFieldEnum
    {
        TranID = 0,
        Applyer = 1,
        ApplyDate = 2,
        Signer = 3,
        SignTime = 4,
        OPName = 5,
        EnableTime = 6,
    }
}
