using System;
namespace TelleLia.WorkFlow
{
	public class SpFlowApproved : SpFlowApprovedBase
	{
		/// <summary>
		/// The constructor is private, so Instance is the only way to get an object.
		/// </summary>
		private static readonly SpFlowApproved instance = new SpFlowApproved();
		private SpFlowApproved()
		{
		}
		public static SpFlowApproved Instance
		{
			get
			{
				return SpFlowApproved.instance;
			}
		}
		protected override void RunFlowSql(eWorkFlow2 eWorkFlow2, string Tab, string FormCode, string GUID, string GUIDValue, int ExeID, MyHRDAL.THRDAL access)
		{
            // Tab and GUID are a table name and a key column name spliced into the SQL; GUIDValue
            // is bound as @KeyFieldValue.
            string sqlstr = string.Empty;
            string tApproveSp = string.Empty;
            string tApproveUpdateSql = string.Empty;
            string noTransactionSql = string.Empty;
            MyHRDAL.THRCommand cmd = new MyHRDAL.THRCommand();
            FlowType flowType = eWorkFlow2.GetFlowType(Tab, FormCode);
            if (flowType != null)
            {
                tApproveUpdateSql = flowType.ApproveUpdateSql.Trim();
                tApproveSp = flowType.ApproveSp.Trim();
            }
            // Without a matching flow type both texts stay empty, and only form SQL can run.
            if (!string.IsNullOrEmpty(tApproveUpdateSql))
            {
                if (tApproveUpdateSql.StartsWith(@"/*NoTransaction*/", StringComparison.OrdinalIgnoreCase))
                {
                    // Example: Tab "A001", GUID "A0188" and update "BM1039='x'" give "Update A001
                    // Set BM1039='x' Where A0188=@KeyFieldValue;". The marker is a SQL comment, so
                    // it can stay in the SET text.
                    noTransactionSql += "Update " + Tab + " Set " + tApproveUpdateSql + " Where " + GUID + "=@KeyFieldValue;\n";
                }
                else
                {
                    sqlstr = sqlstr + "Update " + Tab + " Set " + tApproveUpdateSql + " Where " + GUID + "=@KeyFieldValue;\n";
                }
            }
            if (!string.IsNullOrEmpty(tApproveSp))
            {
                if (tApproveSp.StartsWith(@"/*NoTransaction*/", StringComparison.OrdinalIgnoreCase))
                {
                    // MySQL uses CALL with the argument in parentheses, and other databases use
                    // Exec; both pass the execution id.
                    noTransactionSql += (MyHRDAL.THRDAL.DBType == MyHRDAL.DBType.mysql ? "CALL " + tApproveSp + " (@ExeID);\n" : "Exec " + tApproveSp + " @ExeID;\n");
                }
                else
                {
                    sqlstr += (MyHRDAL.THRDAL.DBType == MyHRDAL.DBType.mysql ? "CALL " + tApproveSp + " (@ExeID);\n" : "Exec " + tApproveSp + " @ExeID;\n");
                }
            }

            if (!string.IsNullOrEmpty(FormCode))
            {
                string formSql = eWorkFlow2.GetFormMain(FormCode).AfterApprove;
                if (!string.IsNullOrEmpty(formSql))
                {
                    if (formSql.StartsWith(@"/*NoTransaction*/", StringComparison.OrdinalIgnoreCase))
                    {
                        noTransactionSql += formSql;
                    }
                    else
                    {
                        sqlstr += formSql;
                    }
                    // These parameters are added only when form SQL exists, so form SQL can use
                    // @FlowTable, @KeyField and @FormCode. @ExeID and @KeyFieldValue are always
                    // added.
                    cmd.Parameters.Add("@FlowTable", System.Data.SqlDbType.VarChar, 60).Value = Tab;
                    cmd.Parameters.Add("@KeyField", System.Data.SqlDbType.VarChar, 50).Value = GUID;
                    cmd.Parameters.Add("@FormCode", System.Data.SqlDbType.VarChar, 20).Value = FormCode;
                }
            }
            //可处理 Update A001 Set BM1039='测试数据发起1' Where  A0188=@KeyFieldValue
            //A001 中的主键是字符型可行
            cmd.Parameters.Add("@ExeID", System.Data.SqlDbType.Int).Value = ExeID;
            cmd.Parameters.Add("@KeyFieldValue", System.Data.SqlDbType.VarChar, 50).Value = GUIDValue;

            MyHRDAL.THRDAL dal = new MyHRDAL.THRDAL();
            if (!string.IsNullOrEmpty(sqlstr))
            {
                // The transactional batch runs first; if it throws, the other batch is never run.
                // The finally block closes dal on both paths.
                dal.BeginTransaction();
                try
                {
                    cmd.CommandText = sqlstr;
                    if (!dal.ExecuteNonQuery(cmd) && dal.LastException != null)
                    {
                        dal.RollBack();
                        throw dal.LastException;
                    }
                    dal.Commit();
                }
                finally
                {
                    dal.Close();
                }
            }
            if (!string.IsNullOrEmpty(noTransactionSql))
            {
                // The same command and parameters are reused, but run on the caller's access
                // object instead of dal.
                cmd.CommandText = noTransactionSql;
                if (!access.ExecuteNonQuery(cmd) && access.LastException != null)
                {
                    throw access.LastException;
                }
            }
        }
	}
}
