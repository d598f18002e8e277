/*
 * Employee change kinds Add, Delete and Resume, with Description labels, numbered 1 to 3.
 */
using System.ComponentModel;

namespace TelleLia.Emp
{
    public enum ChangeTypeEnum
    {
        [Description("新增")]
        Add = 1,
        [Description("删除")]
        Delete = 2,
        [Description("恢复")]
        Resume = 3
    }
}
