/*
 * Recipient kinds To, Cc and Bcc, numbered 1 to 3 with no zero member.
 */
namespace TelleLia.Email.Smtp
{
    public enum AddressType
    {
        To = 1,
        Cc = 2,
        Bcc = 3
    }
}
