/*
 * Returns a flow execution to draft; only a non-empty Flag other than "草稿" (draft) or "撤销"
 * (cancelled) qualifies. The header is saved as draft before the RunSql hook runs, so a failing
 * hook leaves the draft flag saved.
 */
namespace TelleLia.WorkFlow
{
    public abstract class SpFlowUnCheckBase
    {
        public void Sp_FlowUnCheck(eWorkFlow2 eWorkFlow2, int exeId)
        {
            var flowExeMain = eWorkFlow2.GetFlowExeMain(exeId);
            if ((!string.IsNullOrEmpty(flowExeMain.Flag) && (flowExeMain.Flag != "草稿")) && (flowExeMain.Flag != "撤销"))
            {
                var flowTable = flowExeMain.FlowTable;
                var keyField = flowExeMain.KeyField;
                var keyFieldValue = flowExeMain.KeyFieldValue;
                var flowId = flowExeMain.FlowId;
                flowExeMain.Flag = "草稿";
                flowExeMain.DataState = (int)DataStateEnum.Changed;
                eWorkFlow2.Save();
                this.RunSql(eWorkFlow2, flowId, flowTable, keyField, keyFieldValue, exeId);
            }
        }

        protected virtual  void RunSql(eWorkFlow2 eWorkFlow2, int FlowID, string Tab, string KeyField, string KeyFieldValue, int exeId)
        {
        }
    }
}
