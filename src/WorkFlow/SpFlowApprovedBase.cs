namespace TelleLia.WorkFlow
{
    using System;

    public class SpFlowApprovedBase
    {
        /// <summary>
        /// Closes an approved execution: optionally notifies the form's owner, runs the subclass
        /// SQL hook, appends the "end" record, marks the main row passed and saves, then resumes a
        /// waiting parent flow if this is a synchronous sub-flow.
        /// </summary>
        public void Sp_FlowApproved(eWorkFlow2 eWorkFlow2, string PassType, int ExeID, string PreNodeCode)
        {
            string tabName = string.Empty;
            string keyField = string.Empty;
            string str3 = string.Empty;
            string formCode = string.Empty;
            var readAccess = eWorkFlow2.ReadAccess;
            var flowExeMain = eWorkFlow2.GetFlowExeMain(ExeID);
            tabName = eWorkFlow2.GetFlowTable(flowExeMain.FlowTable);
            var flowTableName = flowExeMain.FlowTable;
            keyField = flowExeMain.KeyField;
            str3 = flowExeMain.KeyFieldValue;
            formCode = flowExeMain.FormCode;
            var value = Pub.WebParams.GetParamValueByName("FlowOverNoticeA0188");
            var win2kColumn = TelleLia.DBObject.HrWebColumns.GetFeild(tabName, "A0188");
            // The owner notice is added only when the "FlowOverNoticeA0188" parameter is "1" and
            // the form table has an A0188 column; otherwise the select below would fail.
            if (value == "1" && win2kColumn != null)
            {
                var cmd = new MyHRDAL.THRCommand("Select A0188 From " + flowTableName + " Where " + keyField + "=@KeyFieldValue");
                cmd.Parameters.Add("@KeyFieldValue", System.Data.SqlDbType.VarChar, 100).Value = str3;
                // A null or DBNull owner converts to 0, so the notice would then go to dealer "0".
                var scalar = readAccess.ExecuteScalar(cmd);
                var obj2 = scalar is DBNull ? 0 : Convert.ToInt32(scalar);
                var flowOnApprove2 = eWorkFlow2.NewFlowOnApprove(Guid.NewGuid().ToString(), ExeID, "end", obj2.ToString(), DateTime.Now, "通知", (PassType + "，请您查阅"), PreNodeCode);
                eWorkFlow2.FlowOnApproves.Add(flowOnApprove2);
            }
            // The hook runs before the main row is marked passed, so an exception here leaves the
            // flag unchanged and nothing saved.
            this.RunFlowSql(eWorkFlow2, tabName, formCode, keyField, str3, ExeID, readAccess);
            var item = eWorkFlow2.NewFlowOnApprove(Guid.NewGuid().ToString(), ExeID, "end", "-1", DateTime.Now, "结束", PassType, PreNodeCode);
            eWorkFlow2.FlowOnApproves.Add(item);
            flowExeMain.Flag = "通过";
            flowExeMain.PassType = PassType;
            flowExeMain.DataState = 0;
            // Saved before the parent is resumed so the parent lookup and dealer search see this
            // execution as finished.
            eWorkFlow2.Save();
            var val = 0;
            var id = 0;
            if (flowExeMain.ParentExeId != null)
            {
                val = flowExeMain.ParentExeId.Value;
            }
            var parentNodeCode = flowExeMain.ParentNodeCode;
            if (flowExeMain.ParentPreApproveId != null)
            {
                id = flowExeMain.ParentPreApproveId.Value;
            }
            // All three parent links must be set; a missing one means this is not a sub-flow and
            // nothing more happens.
            if (((val != 0) && !string.IsNullOrEmpty(parentNodeCode)) && (id != 0))
            {
                var flowExeMainByParentExeId = eWorkFlow2.GetFlowExeMain(val);
                // Only a synchronous sub-flow (SubFlowAsync == 0) pushes the parent forward; an
                // asynchronous parent moved on when the sub-flow started.
                if (eWorkFlow2.GetFlowNode(flowExeMainByParentExeId.FlowId, parentNodeCode).SubFlowAsync == 0)
                {
                    int num3;
                    string dealer = string.Empty;
                    string str4;
                    string str5;
                    int num5;
                    var flowOnApprove = eWorkFlow2.GetFlowOnApprove(id);
                    // Re-runs the dealer search from the parent's pending approval record; the out
                    // values are not used here.
                    SpFindDealer.Sp_FindDealer(eWorkFlow2, flowOnApprove, parentNodeCode, out num3, ref dealer, out str4, out str5, out num5);
                    eWorkFlow2.Save();
                }
            }
        }

        protected virtual  void RunFlowSql(eWorkFlow2 eWorkFlow2, string Tab, string FormCode, string GUID, string GUIDValue, int ExeID, MyHRDAL.THRDAL access)
        {
        }
    }
}
