/*
 * Chooses the flow definition that applies to a started execution and opens its first approval
 * step. Sp_FindFlow loads the execution header and walks the definitions of the header's flow type
 * in the order they are returned. It takes the first definition whose condition is empty, or whose
 * count query over the business table finds the execution's key row. When both a foreign table and
 * a join key are set, that query also joins the foreign table. On a match it lets a subclass
 * adjust data through DoCheckAndSet, stamps the flow id and disable flags on the header, and
 * records and saves a "begin" approval. It then hands that record to SpFindNode.Sp_FindNode to
 * route onward. With no match it stores flow id 0 and finishes the execution through
 * Sp_FlowApproved.
 */
namespace TelleLia.WorkFlow
{
	public abstract class SpFindFlowBase
	{
		public void Sp_FindFlow(eWorkFlow2 eWorkFlow2, int ExeID, out int Result, out int RFlowId, out string RNodeCode, out string RDealer, out int RSelByHandNodeCount, string BrowseDevice = "01")
		{
            // On the not-found path the outputs keep these values, so the caller sees Result 1 and
            // RFlowId -1. On a match RFlowId gets the chosen flow id and Sp_FindNode overwrites
            // the rest.
            Result = 1;
            RFlowId = -1;
            RNodeCode = string.Empty;
            RDealer = string.Empty;
            RSelByHandNodeCount = 0;

            string tFlowTable = string.Empty;
            string tKeyField = string.Empty;
            string tKeyFieldValue = string.Empty;
            string tApplyA0188 = string.Empty;
            string tFormCode = string.Empty;
            int tFlowId;
            string tFlowCondition;
            int tDisableMobile;
            int tDisableMultiApprove;
            string sqlstr = string.Empty;
            string tForeignTable = string.Empty;
            string tJoinKey = string.Empty;

            var dal = new MyHRDAL.THRDAL();

            FlowExeMain fem = eWorkFlow2.GetFlowExeMain(ExeID);
            // The table name is passed through GetFlowTable before it is spliced into SQL; the raw
            // header value is not used in the queries.
            tFlowTable = eWorkFlow2.GetFlowTable(fem.FlowTable);
            tKeyField = fem.KeyField;
            tKeyFieldValue = fem.KeyFieldValue;
            tApplyA0188 = fem.ApplyA0188.ToString();
            tFormCode = fem.FormCode;

            int found = 0;
            FlowMain findFlowMain = null;
            int tDisableMobileForLast = 0;
            int tDisableMultiApproveForLast = 0;

            FlowType flowType = eWorkFlow2.GetFlowType(tFlowTable, tFormCode);
            if (flowType != null)
            {
                tForeignTable = flowType.ForeignTable;
                tJoinKey = flowType.JoinKey;
                foreach (var findFlow in FlowMain.GetFlowMains(flowType.BM0000))
                {
                    tFlowId = findFlow.FlowId;
                    tFlowCondition = findFlow.FlowCondition;
                    tDisableMobile = findFlow.DisableMobile;
                    tDisableMultiApprove = findFlow.DisableMultiApprove;
                    // An empty condition matches unconditionally. Because the loop stops at the
                    // first match, a condition-less definition shadows every definition returned
                    // after it.
                    if (string.IsNullOrEmpty(tFlowCondition))
                    {
                        found = 1;
                        findFlowMain = findFlow;
                        RFlowId = tFlowId;
                        tDisableMobileForLast = tDisableMobile;
                        tDisableMultiApproveForLast = tDisableMultiApprove;
                        break;
                    }
                    else
                    {
                        if (string.IsNullOrEmpty(tForeignTable) || string.IsNullOrEmpty(tJoinKey
                            ))
                        {
                            // The condition text is spliced into the WHERE clause as SQL; only the
                            // key value is a parameter. Example: table T, key ID and condition
                            // "Amount>100" give "Select count(*) From T Where T.ID=@KeyFieldValue
                            // And (Amount>100)".
                            sqlstr = "Select count(*) From " + tFlowTable + " Where " + tFlowTable +
                                "." + tKeyField + "=@KeyFieldValue And (" + tFlowCondition + ")";
                        }
                        else
                        {
                            sqlstr = "Select count(*) From " + tFlowTable + "," + tForeignTable + " Where " +
                                tFlowTable + "." + tKeyField + "=@KeyFieldValue And " + tJoinKey + " And (" + tFlowCondition
                                + ")";
                        }
                        var countCmd = new MyHRDAL.THRCommand(sqlstr);
                        countCmd.Parameters.Add("@KeyFieldValue", System.Data.SqlDbType.VarChar).Value = tKeyFieldValue;
                        // Any positive count selects this definition, and the break keeps the
                        // first one found.
                        if (System.Convert.ToInt32(dal.ExecuteScalar(countCmd)) > 0)
                        {
                            found = 1;
                            findFlowMain = findFlow;
                            RFlowId = tFlowId;
                            tDisableMobileForLast = tDisableMobile;
                            tDisableMultiApproveForLast = tDisableMultiApprove;
                            break;
                        }
                    }
                }
            }
            if (found == 1)
            {
                // The hook runs before the header is changed, so an override still sees the
                // header's previous flow id and flags.
                DoCheckAndSet(eWorkFlow2, findFlowMain, fem, flowType);

                fem.FlowId = findFlowMain.FlowId;
                fem.DisableMobile = tDisableMobileForLast;
                fem.DisableMultiApprove = tDisableMultiApproveForLast;
                fem.DataState = (int)DataStateEnum.Changed;

                // The new record uses node code "begin" and the applicant id; Sp_FindNode checks
                // that node code to skip its completion checks.
                FlowOnApprove fo = eWorkFlow2.NewFlowOnApprove((System.Guid.NewGuid().ToString()), ExeID, "begin", tApplyA0188, System.DateTime.Now, "审批中", "发起流程（选择下一级审批人）");
                fo.Comment = "提出申请";
                fo.BrowseDevice = BrowseDevice;
                eWorkFlow2.FlowOnApproves.Add(fo);
                // The header change and the new record are saved before Sp_FindNode continues from
                // this record.
                eWorkFlow2.Save();

                SpFindNode.Sp_FindNode(eWorkFlow2, fo, out Result, out RNodeCode, out RDealer, out RSelByHandNodeCount);
            }
            else
            {
                // Flow id 0 marks that no definition matched; Sp_FlowApproved then finishes the
                // execution with the reason text passed in.
                fem.FlowId = 0;
                fem.DataState = (int)DataStateEnum.Changed;
                FlowOnApprove fo = eWorkFlow2.NewFlowOnApprove((System.Guid.NewGuid().ToString()), ExeID, "begin", tApplyA0188, System.DateTime.Now, "发起", "找不到流程");
                eWorkFlow2.FlowOnApproves.Add(fo);
                eWorkFlow2.SpFlowApproved.Sp_FlowApproved(eWorkFlow2, "找不到流程", ExeID, "begin");
            }

		}
		/// <summary>
		/// Extension point for subclasses; the base version does nothing.
		/// </summary>
		protected virtual void DoCheckAndSet(eWorkFlow2 eWorkFlow2, FlowMain findFlowMain, FlowExeMain flowExeMain, FlowType flowType)
		{
		}
	}
}
