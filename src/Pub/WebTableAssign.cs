/*
 * Carries one table assignment as plain auto-properties, with no logic. The three Allow values are
 * ints rather than bools, so nothing here limits them to 0 or 1.
 */
namespace TelleLia.Pub
{
    /// <summary>
    /// 表权限分配业务层处理类。
    /// </summary>
    public class WebTableAssign
    {
        #region 字段及属性

        public int TableAssignID { get; set; }
        public string TableName { get; set; }
        public int ActorId { get; set; }
        public int AllowInsert { get; set; }
        public int AllowEdit { get; set; }
        public int AllowDelete { get; set; }
        public string SelectLimit { get; set; }
        public int Inherited { get; set; }
        #endregion
    }
}
