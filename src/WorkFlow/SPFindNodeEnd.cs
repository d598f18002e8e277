/*
 * Passes one approval record's execution id, node code, comment, approval id, dealer and browse
 * device to the SP_FindNodeEnd stored procedure through a new data-access object.
 * SpFindNode.Sp_FindNode calls it as its final step, after the record's status has been set.
 */
namespace TelleLia.WorkFlow
{
	public class SPFindNodeEnd
	{
		public static void SP_FindNodeEnd(FlowOnApprove approve)
		{
			var dal = new MyHRDAL.THRDAL();
			var cmd = new MyHRDAL.THRCommand("Exec SP_FindNodeEnd @ExeID,@NodeCode,@Comment,@ApproveId,@DealerA0188,@BrowseDevice");
			cmd.Parameters.Add("@ExeID", System.Data.SqlDbType.Int).Value = approve.ExeId;
			cmd.Parameters.Add("@NodeCode", System.Data.SqlDbType.VarChar, 38).Value = approve.NodeCode;
			cmd.Parameters.Add("@Comment", System.Data.SqlDbType.VarChar,1000).Value = approve.Comment; 
			cmd.Parameters.Add("@ApproveId", System.Data.SqlDbType.Int).Value = approve.ApproveId;
			cmd.Parameters.Add("@DealerA0188", System.Data.SqlDbType.Int).Value = approve.Dealer;
			cmd.Parameters.Add("@BrowseDevice", System.Data.SqlDbType.VarChar).Value = approve.BrowseDevice;

			dal.ExecuteNonQuery(cmd);

		}
	}
}
