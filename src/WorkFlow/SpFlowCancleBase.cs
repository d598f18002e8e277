/*
 * Cancels a flow execution. It closes every open approve record, optionally adds an admin end
 * record, runs the RunSql hook for database work, marks the header as cancelled and saves.
 * Subclasses such as SpFlowCancle fill in RunSql; the base version does nothing.
 */
namespace TelleLia.WorkFlow
{
    using System;


    public abstract class SpFlowCancleBase
    {
        public void Sp_FlowCancle(eWorkFlow2 eWorkFlow2, int ApproveId, string Comment, int DealerA0188, bool CancelByApply = false, string BrowseDevice = "01", int ExeID = 0, bool CancelByMgr = false)
        {
            string nodeCode = string.Empty;
            int flowId = 0;
            string tabName = string.Empty;
            string keyField = string.Empty;
            string keyFieldValue = string.Empty;
            // With ExeID 0, the execution and node come from the approve record. A caller that
            // passes ExeID leaves nodeCode empty, so only CancelByApply or CancelByMgr lets the
            // cancel proceed.
            if (ExeID == 0)
            {
                var flowOnApprove = eWorkFlow2.GetFlowOnApprove(ApproveId);
                ExeID = flowOnApprove.ExeId;
                nodeCode = flowOnApprove.NodeCode;
            }
            var flowExeMain = eWorkFlow2.GetFlowExeMain(ExeID);
            tabName = flowExeMain.FlowTable;
            keyField = flowExeMain.KeyField;
            keyFieldValue = flowExeMain.KeyFieldValue;
            flowId = flowExeMain.FlowId;
            // Cancelling is allowed from the "begin" node or when either flag is set; otherwise
            // the method does nothing. The non-short-circuit | evaluates all three operands, which
            // has no side effects here.
            if ((nodeCode == "begin") | CancelByApply | CancelByMgr)
            {
                foreach (var approve in eWorkFlow2.GetFlowOnApproves(ExeID))
                {
                    // Only open states (in approval, notice, awaiting reply) become "被撤销"
                    // (revoked); finished records keep their status.
                    if ((approve.Stat == "审批中") || (approve.Stat == "通知") || (approve.Stat == "待回复"))
                    {
                        approve.Stat = "被撤销";
                        approve.Comment = Comment;
                        approve.ApproveTime = DateTime.Now;
                        approve.BrowseDevice = BrowseDevice;
                        approve.DataState = (int)DataStateEnum.Changed;
                    }
                }
                if (CancelByMgr)
                {
                    var flowOnApprove = eWorkFlow2.NewFlowOnApprove(Guid.NewGuid().ToString(), ExeID, "end", "-1", DateTime.Now, "结束", "由管理员强行结束");
                    eWorkFlow2.FlowOnApproves.Add(flowOnApprove);
                }
                this.RunSql(eWorkFlow2, flowId, tabName, keyField, keyFieldValue, flowExeMain, ExeID);
                flowExeMain.Flag = "撤销";
                flowExeMain.PassType = "被撤消：" + Comment;
                flowExeMain.DataState = (int)DataStateEnum.Changed;
                eWorkFlow2.Save();
                // These rows are only flagged for deletion after the Save above, and this method
                // calls Save no more.
                foreach (var waitSelDealer in eWorkFlow2.GetFlowWaitSelDealers(ExeID))
                {
                    waitSelDealer.DataState = (int)DataStateEnum.NeedDelete;
                }
            }
        }

        protected virtual  void RunSql(eWorkFlow2 eWorkFlow2, int FlowID, string Tab, string KeyField, string KeyFieldValue, FlowExeMain flowExeMain, int ExeID)
        {
        }
    }
}
