/*
 * Forwards an execution's GUID, node code, execution and flow ids, business table, key field and
 * key value to the Sp_FlowApproveChecking stored procedure through a new data-access object.
 * String parameters have fixed sizes: 38 for the GUID and node code, 60 for the table, and 50 for
 * the key field and value.
 */
namespace TelleLia.WorkFlow
{
	public class SpFlowApproveChecking
	{
        /// <summary>
        /// 流程归档
        /// 解决：审批进入下一个节点时，不能及时更新流程状态等信息问题
        /// </summary>
        public static void Sp_FlowApproveChecking(string GUID, string NodeCode, int ExeID, int FlowID, string FlowTable, string KeyField, string KeyFieldValue)
        {
            var dal = new MyHRDAL.THRDAL();
            var cmd = new MyHRDAL.THRCommand("Exec Sp_FlowApproveChecking @GUID,@NodeCode,@ExeID,@FlowID,@FlowTable,@KeyField,@KeyFieldValue");
            cmd.Parameters.Add("@GUID", System.Data.SqlDbType.VarChar, 38).Value = GUID;
            cmd.Parameters.Add("@NodeCode", System.Data.SqlDbType.VarChar, 38).Value = NodeCode;
            cmd.Parameters.Add("@ExeID", System.Data.SqlDbType.Int).Value = ExeID;
            cmd.Parameters.Add("@FlowID", System.Data.SqlDbType.Int).Value = FlowID;
            cmd.Parameters.Add("@FlowTable", System.Data.SqlDbType.VarChar, 60).Value = FlowTable;
            cmd.Parameters.Add("@KeyField", System.Data.SqlDbType.VarChar, 50).Value = KeyField;
            cmd.Parameters.Add("@KeyFieldValue", System.Data.SqlDbType.VarChar, 50).Value = KeyFieldValue;
            dal.ExecuteNonQuery(cmd);
        }
    }
}
