/*
 * Reassigns the open step of a flow execution to new dealers given as a comma-separated list. It
 * cancels every open approve record and remembers the last one as the predecessor. It then creates
 * new in-approval records at the chosen node, as an ordered chain for sequential multi-approval or
 * all at once, and saves.
 */
namespace TelleLia.WorkFlow
{
    using TelleLia.Emp;
    using System;

    public class SpFlowChangeDealer
    {
        public static void FlowChangeDealer(eWorkFlow2 eWorkFlow2, int ExeID, string NodeCode, string Dealer, int WhoChange)
        {
            Employee employee = new Employee(WhoChange);
            string changerName = employee.ChineseName ?? "";
            FlowOnApprove preApprove = null;
            string preNodeCode = string.Empty;
            foreach (var approve2 in eWorkFlow2.GetFlowOnApproves(ExeID))
            {
                // Each match overwrites preApprove, so the predecessor is the last open record in
                // the order GetFlowOnApproves returns them.
                if (((approve2.Stat == "审批中") || (approve2.Stat == "待选审批人")) || (approve2.Stat == "等待"))
                {
                    preApprove = approve2;
                    preNodeCode = approve2.PreNodeCode;
                    approve2.Stat = "被取消";
                    approve2.DataState = (int)DataStateEnum.Changed;
                }
            }
            var flowExeMain = eWorkFlow2.GetFlowExeMain(ExeID);
            // This check comes after the cancel marks, which stay in memory unsaved when it
            // throws.
            if (flowExeMain.ExeId == 0) throw new Exception("不存在ExeID为" + ExeID + "的流程！");
            // With MApprove 1, the records share one MApproveId and run in order. Example: Dealer
            // "12,34,56" gives MOrder 1, 2, 3 with statuses in approval, waiting, waiting, because
            // stat switches to "等待" after the first.
            if (eWorkFlow2.GetFlowNode(flowExeMain.FlowId, NodeCode).MApprove == 1)
            {
                var stat = "审批中";
                int mApproveId = eWorkFlow2.GenMAppoveId(ExeID);
                int order = 1;
                foreach (var dealer in Dealer.Split(new char[] { ',' }))
                {
                    string comment = "由" + changerName + "进行异常处理，流转到您这里";
                    var flowOnApprove = eWorkFlow2.NewFlowOnApprove(Guid.NewGuid().ToString(), ExeID, NodeCode, dealer, DateTime.Now, stat, comment);
                    flowOnApprove.PreDealer = 0;
                    flowOnApprove.MOrder = order;
                    if (preApprove != null)
                    {
                        flowOnApprove.PreApprove = preApprove;
                        flowOnApprove.PreNodeCode = preNodeCode;
                    }
                    eWorkFlow2.FlowOnApproves.Add(flowOnApprove);
                    flowOnApprove.MApproveId = mApproveId;
                    flowOnApprove.DataState = (int)DataStateEnum.Changed;
                    order++;
                    stat = "等待";
                }
            }
            else
            {
                // Otherwise every listed dealer gets an in-approval record at once; an empty
                // Dealer still yields one record with an empty dealer.
                foreach (var dealer in Dealer.Split(new char[] { ',' }))
                {
                    string comment = "由" + changerName + "进行异常处理，流转到您这里";
                    var flowOnApprove = eWorkFlow2.NewFlowOnApprove(Guid.NewGuid().ToString(), ExeID, NodeCode, dealer, DateTime.Now, "审批中", comment, string.Empty, 0);
                    if (preApprove != null)
                    {
                        flowOnApprove.PreApprove = preApprove;
                        flowOnApprove.PreNodeCode = preNodeCode;
                    }
                    eWorkFlow2.FlowOnApproves.Add(flowOnApprove);
                }
            }
            eWorkFlow2.Save();
        }
    }
}
