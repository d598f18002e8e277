/*
 * Plain data holder with five auto-properties and no methods or checks. BM is its only string, and
 * values stay 0 or null until set.
 */
using System.Data.Common;
using MyHRDAL;

namespace TelleLia.Pub
{
    /// <summary>
    /// 系统管理－单位人员表权限分配逻辑层类。
    /// </summary>
    public class WebWorkerAssign
    {
        #region 字段及属性

        public int WorkerAssignID { get; set; }
        public int ActorId { get; set; }
        public string BM { get; set; }
        public int RightType { get; set; }
        public int Inherited { get; set; }

        #endregion
    }
}
