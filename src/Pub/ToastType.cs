/*
 * Toast message levels numbered implicitly from Success at 0 to Error at 3.
 */
using Microsoft.VisualBasic;

namespace TelleLia.Pub
{
    public enum ToastType
    {
        Success,
        Info,
        Warning,
        Error
    }
}
