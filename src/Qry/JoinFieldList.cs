using System;
using System.Collections;

namespace TelleLia.Qry
{
    /// <summary>
    /// 查询关联字段列表
    /// </summary>
    [Serializable]
    public class JoinFieldList : ArrayList
    {
        /// <summary>
        /// 查询关联字段列表实例
        /// </summary>
        public JoinFieldList()
        {
        }
    }
}
