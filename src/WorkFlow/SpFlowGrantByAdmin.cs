/*
 * Forces a flow execution through as approved by an administrator. It drops pending dealer
 * selections, voids in-approval records, and completes the flow through Sp_FlowApproved with a
 * pass note that names the operator.
 */
namespace TelleLia.WorkFlow
{
    using TelleLia.Emp;
    using System;
    using MyHRDAL;

    public class SpFlowGrantByAdmin
    {
        public static void FlowGrantByAdmin(eWorkFlow2 eWorkFlow2, int ExeID, string Msg, string Dealer)
        {
            eWorkFlow2.GetFlowWaitSelDealers(ExeID).ForEach(t => t.DataState = (int)DataStateEnum.NeedDelete);
            string operatorName = "管理员";
            int approveShowOp = 0;
            string cmdText = "SELECT ApproveShowOp FROM dbo.WorkFlowParas WHERE ParaName = '默认'";
            var access = new MyHRDAL.THRDAL();
            object showOpValue = access.ExecuteScalar(cmdText);
            if ((showOpValue != null) && (showOpValue != DBNull.Value))
            {
                approveShowOp = Convert.ToInt32(showOpValue);
            }
            // With ApproveShowOp 1, Dealer must parse as an integer employee id, and both the note
            // and the voided records show that person. Otherwise the note says "管理员"
            // (administrator) and the dealer becomes "-1".
            if (approveShowOp == 1)
            {
                var employee = new Employee(int.Parse(Dealer));
                operatorName = employee.ChineseName + "[" + employee.EmployeeNo + "]";
            }
            foreach (var approve in eWorkFlow2.GetFlowOnApproves(ExeID))
            {
                if (approve.Stat == "审批中")
                {
                    approve.Stat = "作废";
                    approve.Dealer = (approveShowOp == 1) ? Dealer : "-1";
                    approve.DataState = (int)DataStateEnum.Changed;
                }
            }
            eWorkFlow2.SpFlowApproved.Sp_FlowApproved(eWorkFlow2, "由" + operatorName + "强行通过，附加信息：" + Msg, ExeID, string.Empty);
            eWorkFlow2.Save();
        }
    }
}
