using System.ComponentModel;

namespace TelleLia.Emp
{
    /// <summary>
    /// 新员工签核路由条件
    /// </summary>
    public enum NewEmpSignEnum
    {
        /// <summary>
        /// 非新员工
        /// </summary>
        [Description("非新员工")]
        No = 0,
        /// <summary>
        /// 新员工（未满60天）
        /// </summary>
        [Description("未满60天")]
        Yes = 1
    }
}
