using System.Collections;

namespace TelleLia.Qry
{
    /// <summary>
    /// QryCase 对象集合类
    /// </summary>
    public class QryCaseList : ArrayList
    {
        /// <summary>
        /// 查询方案集合
        /// </summary>
        public QryCaseList()
        {
        }
    }
}
