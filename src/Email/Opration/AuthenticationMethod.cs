/*
 * Mailbox login methods USERPASS, APOP and TRYBOTH, with USERPASS as the zero default.
 */
namespace TelleLia.Email.Opration
{
    public enum AuthenticationMethod
    {
        USERPASS = 0,
        APOP = 1,
        TRYBOTH = 2
    }
}
