/*
 * No/Yes flag stored as 0 and 1, with No as the default.
 */
namespace TelleLia.Qry
{
    public enum PreConEnum
    { 
        No = 0,
        Yes = 1
    }
}
