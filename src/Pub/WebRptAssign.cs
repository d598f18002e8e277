/*
 * Carries one report assignment as plain integer auto-properties, with no logic, so each value is
 * 0 until set.
 */
namespace TelleLia.Pub
{
    /// <summary>
    /// 系统管理－报表权限分配逻辑层类。
    /// </summary>
    public class WebRptAssign
    {
        #region 字段及属性

        public int RptAssignID { get; set; }
        public int Rpt_ID { get; set; }
        public int ActorId { get; set; }
        public int RightType { get; set; }
        public int Inherited { get; set; }
        public int ReadOnlyType { get; set; }
        #endregion
    }
}
