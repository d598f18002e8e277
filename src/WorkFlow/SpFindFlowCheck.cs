/*
 * Supplies the flow-matching step for this workflow kind: it stops when the matched flow differs
 * from the one set on the eWorkFlow2Check request, then copies the form code onto the execution.
 */
using System;

namespace TelleLia.WorkFlow
{
    public class SpFindFlowCheck : SpFindFlowBase
    {
        /// <summary>
        /// Private, so Instance is the only object of this class.
        /// </summary>
        private SpFindFlowCheck() { }

        public static SpFindFlowCheck Instance
        {
            get { return instance; }
        }

        protected override void DoCheckAndSet(eWorkFlow2 eWorkFlow2, FlowMain findFlowMain, FlowExeMain flowExeMain, FlowType flowType)
        {
            eWorkFlow2Check wf = eWorkFlow2 as eWorkFlow2Check;


            // CheckFlowId 0 skips the comparison; CheckFlowId 7 with a matched FlowId 9 throws,
            // naming the matched flow.
            if (wf.CheckFlowId != 0 && findFlowMain.FlowId != wf.CheckFlowId)
                throw new Exception("选择的流程与匹配的流程(" + findFlowMain.FlowName + ")不同，已中断！");

            // Reached only when the check passes.
            flowExeMain.FormCode = flowType.FormCode;
        }

        private static readonly SpFindFlowCheck instance = new SpFindFlowCheck();
    }
}
