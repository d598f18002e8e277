namespace TelleLia.WorkFlow
{
    using System;
    using MyHRDAL;
    using System.Data;

    public class SpFlowCancle : SpFlowCancleBase
    {
        private static readonly SpFlowCancle instance = new SpFlowCancle();

        private SpFlowCancle()
        {
        }

        protected override void RunSql(eWorkFlow2 eWorkFlow2, int FlowID, string Tab, string KeyField, string KeyFieldValue, FlowExeMain flowExeMain, int ExeID)
        {
            string updateSql = null;
            string refuseSp = null;
            string noTransactionSql = string.Empty;
            var flowMain = eWorkFlow2.GetFlowMain(FlowID);
            var flowType = eWorkFlow2.GetFlowType(flowMain.FlowType);
            updateSql = flowType.RefuseUpdateSql.Trim();
            refuseSp = flowType.RefuseSp.Trim();
            var strSql = string.Empty;
            var cmd = new MyHRDAL.THRCommand();
            var access = eWorkFlow2.ReadAccess;
            if (!string.IsNullOrEmpty(updateSql))
            {
                if (updateSql.StartsWith("/*NoTransaction*/", StringComparison.OrdinalIgnoreCase))
                {
                    noTransactionSql = "Update " + Tab + " Set " + updateSql + " Where " + KeyField + "=@KeyFieldValue;\n";
                }
                else
                {
                    strSql = "Update " + Tab + " Set " + updateSql + " Where " + KeyField + "=@KeyFieldValue;\n";
                }
            }
            if (!string.IsNullOrEmpty(refuseSp))
            {
                if (refuseSp.StartsWith("/*NoTransaction*/", StringComparison.OrdinalIgnoreCase))
                {
                    // MySQL calls the procedure with CALL and parentheses; any other DBType uses
                    // Exec. Either way the procedure receives @ExeID.
                    noTransactionSql = noTransactionSql + ((MyHRDAL.THRDAL.DBType == DBType.MySql) ? ("CALL " + refuseSp + " (@ExeID);\n") : ("Exec " + refuseSp + " @ExeID;\n"));
                }
                else
                {
                    strSql = strSql + ((MyHRDAL.THRDAL.DBType == DBType.MySql) ? ("CALL " + refuseSp + " (@ExeID);\n") : ("Exec " + refuseSp + " @ExeID;\n"));
                }
            }
            if (!string.IsNullOrEmpty(flowExeMain.FormCode))
            {
                var formMain = eWorkFlow2.GetFormMain(flowExeMain.FormCode);
                if (!string.IsNullOrEmpty(formMain.AfterCancle))
                {
                    if (formMain.AfterCancle.StartsWith("/*NoTransaction*/", StringComparison.OrdinalIgnoreCase))
                    {
                        noTransactionSql = noTransactionSql + formMain.AfterCancle;
                    }
                    else
                    {
                        strSql = strSql + formMain.AfterCancle;
                    }
                    // These three parameters are added only when an AfterCancle script exists, so
                    // only that script can refer to them.
                    cmd.Parameters.Add("@FlowTable", SqlDbType.VarChar, 60).Value = Tab;
                    cmd.Parameters.Add("@KeyField", SqlDbType.VarChar, 50).Value = KeyField;
                    cmd.Parameters.Add("@FormCode", SqlDbType.VarChar, 20).Value = flowExeMain.FormCode;
                }
            }
            // @ExeID and @KeyFieldValue are bound every time, even for a batch that uses neither.
            cmd.Parameters.Add("@ExeID", SqlDbType.VarChar, 100).Value = ExeID;
            cmd.Parameters.Add("@KeyFieldValue", SqlDbType.VarChar, 100).Value = KeyFieldValue;
            if (!string.IsNullOrEmpty(strSql))
            {
                access.BeginTransaction();
                try
                {
                    cmd.CommandText = strSql;
                    // A failure counts only when ExecuteNonQuery returns false and LastException
                    // is set; false with no exception still commits.
                    if (!access.ExecuteNonQuery(cmd) && (access.LastException != null))
                    {
                        access.RollBack();
                        throw access.LastException;
                    }
                    access.Commit();
                }
                finally
                {
                    // Close runs after commit or rollback alike; a thrown exception stops the
                    // method here, before the non-transactional batch.
                    access.Close();
                }
            }
            if (!string.IsNullOrEmpty(noTransactionSql))
            {
                // This batch runs after the transactional one with nothing to roll back; a failure
                // is only rethrown.
                cmd.CommandText = noTransactionSql;
                if (!access.ExecuteNonQuery(cmd) && (access.LastException != null))
                {
                    throw access.LastException;
                }
            }
        }

        public static SpFlowCancle Instance
        {
            get
            {
                return instance;
            }
        }
    }
}
