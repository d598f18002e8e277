/*
 * Notice states with Description labels; NotExec and Cancel share Active's value 0, so ToString or
 * a Description lookup on 0 cannot tell the three names apart.
 */
using System.ComponentModel;

namespace TelleLia.Emp
{
    public enum ChangeNoticeTypeEnum
    {
        [Description("激活")]
        Active = 0,
        [Description("未激活")]
        Apply = 1,
        [Description("暂停")]
        Suspend = 2,
        /// <summary>
        /// 未执行(待处理):与Active同值,取消已做的通知后回到此状态
        /// </summary>
        NotExec = Active,
        /// <summary>
        /// 撤销挂起/通知,回到待处理:与Active同值
        /// </summary>
        Cancel = Active
    }
}
