/*
 * Finishes a workflow execution as approved and, for a sub-flow whose parent node has SubFlowAsync
 * 0, advances the parent. Sp_FlowApproved reads the execution header and may queue a notice for
 * the record's owner. It then runs the RunFlowSql hook that subclasses override, appends the end
 * record, marks the header passed and saves. Only after that save does it load the parent
 * execution and call SpFindDealer to pick the parent's next dealers.
 */
namespace TelleLia.WorkFlow
{
    using System;

    public class SpFlowApprovedBase
    {
        public void Sp_FlowApproved(eWorkFlow2 eWorkFlow2, string PassType, int ExeID, string PreNodeCode)
        {
            string tabName = string.Empty;
            string keyField = string.Empty;
            string keyFieldValue = string.Empty;
            string formCode = string.Empty;
            var readAccess = eWorkFlow2.ReadAccess;
            var flowExeMain = eWorkFlow2.GetFlowExeMain(ExeID);
            // tabName is the mapped table name and is used only for the column lookup; the SQL
            // below uses the raw FlowTable value.
            tabName = eWorkFlow2.GetFlowTable(flowExeMain.FlowTable);
            var flowTableName = flowExeMain.FlowTable;
            keyField = flowExeMain.KeyField;
            keyFieldValue = flowExeMain.KeyFieldValue;
            formCode = flowExeMain.FormCode;
            var value = Pub.WebParams.GetParamValueByName("FlowOverNoticeA0188");
            var a0188Column = TelleLia.DBObject.HrWebColumns.GetFeild(tabName, "A0188");
            // The owner notice is added only when the web parameter equals "1" and the table has
            // an A0188 column.
            if (value == "1" && a0188Column != null)
            {
                var cmd = new MyHRDAL.THRCommand("Select A0188 From " + flowTableName + " Where " + keyField + "=@KeyFieldValue");
                cmd.Parameters.Add("@KeyFieldValue", System.Data.SqlDbType.VarChar, 100).Value = keyFieldValue;
                var scalar = readAccess.ExecuteScalar(cmd);
                // ExecuteScalar yields null when no row matches and DBNull for a null column.
                // Convert.ToInt32 turns null into 0 and DBNull is mapped to 0 here, so in both
                // cases the notice goes to dealer "0".
                var ownerA0188 = scalar is DBNull ? 0 : Convert.ToInt32(scalar);
                var ownerNotice = eWorkFlow2.NewFlowOnApprove(Guid.NewGuid().ToString(), ExeID, "end", ownerA0188.ToString(), DateTime.Now, "通知", (PassType + "，请您查阅"), PreNodeCode);
                eWorkFlow2.FlowOnApproves.Add(ownerNotice);
            }
            this.RunFlowSql(eWorkFlow2, tabName, formCode, keyField, keyFieldValue, ExeID, readAccess);
            // The closing record sits at node "end" with dealer "-1" and status "结束" (end), and
            // uses PassType as its comment text.
            var item = eWorkFlow2.NewFlowOnApprove(Guid.NewGuid().ToString(), ExeID, "end", "-1", DateTime.Now, "结束", PassType, PreNodeCode);
            eWorkFlow2.FlowOnApproves.Add(item);
            flowExeMain.Flag = "通过";
            flowExeMain.PassType = PassType;
            flowExeMain.DataState = (int)DataStateEnum.Changed;
            eWorkFlow2.Save();
            var parentExeId = 0;
            var parentPreApproveId = 0;
            if (flowExeMain.ParentExeId != null)
            {
                parentExeId = flowExeMain.ParentExeId.Value;
            }
            var parentNodeCode = flowExeMain.ParentNodeCode;
            if (flowExeMain.ParentPreApproveId != null)
            {
                parentPreApproveId = flowExeMain.ParentPreApproveId.Value;
            }
            // Parent handling needs all three links: parent execution id, parent node code and
            // parent approve id. If any one is missing, the parent is left untouched.
            if (((parentExeId != 0) && !string.IsNullOrEmpty(parentNodeCode)) && (parentPreApproveId != 0))
            {
                var flowExeMainByParentExeId = eWorkFlow2.GetFlowExeMain(parentExeId);
                // The parent is advanced here only when its node's SubFlowAsync is 0, starting
                // from the parent approve record; the out results of Sp_FindDealer are discarded.
                if (eWorkFlow2.GetFlowNode(flowExeMainByParentExeId.FlowId, parentNodeCode).SubFlowAsync == 0)
                {
                    string dealer = string.Empty;
                    var flowOnApprove = eWorkFlow2.GetFlowOnApprove(parentPreApproveId);
                    SpFindDealer.Sp_FindDealer(eWorkFlow2, flowOnApprove, parentNodeCode, out _, ref dealer, out _, out _, out _);
                    eWorkFlow2.Save();
                }
            }
        }

        protected virtual  void RunFlowSql(eWorkFlow2 eWorkFlow2, string Tab, string FormCode, string GUID, string GUIDValue, int ExeID, MyHRDAL.THRDAL access)
        {
        }
    }
}
