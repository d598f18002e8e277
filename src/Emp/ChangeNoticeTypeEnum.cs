using System.ComponentModel;

namespace TelleLia.Emp
{
    public enum ChangeNoticeTypeEnum
    {
        /// <summary>
        /// Display text lives in the Description attributes, so renaming a member leaves the shown
        /// text as it is.
        /// </summary>
        [Description("激活")]
        Active = 0,
        [Description("未激活")]
        Apply = 1,
        [Description("暂停")]
        Suspend = 2
    }
}
