/*
 * Exclude is 0 and Include is 1, so a stored 0/1 flag casts directly.
 */
namespace TelleLia.Qry
{
    public enum IncludeEnum
    {
        Exclude = 0,
        Include = 1
    }
}
