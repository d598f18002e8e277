namespace TelleLia.WorkFlow
{
    using TelleLia.Emp;
    using System;
    using MyHRDAL;

    /// <summary>
    /// Lets an administrator force an execution through the normal approval path.
    /// </summary>
    public class SpFlowGrantByAdmin
    {
        public static void FlowGrantByAdmin(eWorkFlow2 eWorkFlow2, int ExeID, string Msg, string Dealer)
        {
            // Clears pending dealer selections so no one is asked to choose a next approver
            // afterwards.
            eWorkFlow2.GetFlowWaitSelDealers(ExeID).ForEach(t => t.DataState = (int)DataStateEnum.NeedDelete);
            string str = "管理员";
            int num = 0;
            string cmdText = "SELECT ApproveShowOp FROM dbo.WorkFlowParas WHERE ParaName = '默认'";
            var access = new MyHRDAL.THRDAL();
            object obj2 = access.ExecuteScalar(cmdText);
            if ((obj2 != null) && (obj2 != DBNull.Value))
            {
                num = Convert.ToInt32(obj2);
            }
            // ApproveShowOp == 1 shows the real operator; Dealer must then parse as an employee
            // id, or int.Parse throws.
            if (num == 1)
            {
                var employee = new Employee(int.Parse(Dealer));
                str = employee.ChineseName + "[" + employee.EmployeeNo + "]";
            }
            foreach (var approve in eWorkFlow2.GetFlowOnApproves(ExeID))
            {
                // Open records are voided before approval so they are not left pending after the
                // end record.
                if (approve.Stat == "审批中")
                {
                    approve.Stat = "作废";
                    approve.Dealer = (num == 1) ? Dealer : "-1";
                    approve.DataState = (int)DataStateEnum.Changed;
                }
            }
            eWorkFlow2.SpFlowApproved.Sp_FlowApproved(eWorkFlow2, "由" + str + "强行通过，附加信息：" + Msg, ExeID, string.Empty);
            eWorkFlow2.Save();
        }
    }
}
