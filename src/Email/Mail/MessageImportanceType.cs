/*
 * Mail importance levels using the odd values 1, 3 and 5.
 */
namespace TelleLia.Email.Mail
{
    public enum MessageImportanceType
    {
        LOW = 1,
        NORMAL = 3,
        HIGH = 5
    }
}
