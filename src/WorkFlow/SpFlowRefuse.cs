/*
 * Rejects a flow step and sends it back to node RNodeCode. The rejecting record is marked rejected
 * and other open records at the current node are voided. Records from the latest pass through the
 * target node are marked "-被驳回", and new in-approval records are created for those dealers unless
 * one is already open there. Changes stay on the tracked records; this method itself does not call
 * Save.
 */
namespace TelleLia.WorkFlow
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    public class SpFlowRefuse
    {
        public static void Sp_FlowRefuse(eWorkFlow2 eWorkFlow2, int ExeID, string NodeCode, string Comment, FlowOnApprove preApprove, int DealerA0188, out int Result, string RNodeCode, out string RDealer, out int RSelByHandNodeCount, string BrowseDevice = "01")
        {
            // Result, RDealer and RSelByHandNodeCount keep these initial values on every path.
            Result = 0;
            RDealer = string.Empty;
            RSelByHandNodeCount = 0;
            var item = preApprove;
            // If either value is missing, both ExeID and NodeCode are taken from preApprove, which
            // must not be null.
            if ((ExeID == 0) || string.IsNullOrEmpty(NodeCode))
            {
                ExeID = item.ExeId;
                NodeCode = item.NodeCode;
            }
            item.BrowseDevice = BrowseDevice;
            item.Stat = "驳回";
            item.ApproveTime = DateTime.Now;
            item.Comment = Comment;
            item.DataState = (int)DataStateEnum.Changed;
            foreach (var approve2 in eWorkFlow2.GetFlowOnApproves(ExeID, NodeCode))
            {
                if ((approve2.Stat == "审批中") || (approve2.Stat == "等待"))
                {
                    approve2.BrowseDevice = BrowseDevice;
                    approve2.Stat = "作废";
                    approve2.DataState = (int)DataStateEnum.Changed;
                }
            }
            var source = eWorkFlow2.GetFlowOnApproves(ExeID, RNodeCode);
            var array = new FlowOnApprove[source.Count];
            source.CopyTo(array);
            // Keeps only the latest pass: a record is dropped when another record at the same node
            // points back, through PreApproveId, to a later approve. Example: ids 10 and 20, where
            // 20 has PreApproveId 15, drop 10. Walking i downward keeps RemoveAt from shifting
            // unvisited entries, and the array copy keeps comparisons against the full original
            // set.
            for (int i = source.Count - 1; i >= 0; i--)
            {
                foreach (var other in array)
                {
                    if ((source[i].NodeCode == other.NodeCode) && (source[i].ApproveId < other.PreApproveId))
                    {
                        source.RemoveAt(i);
                        break;
                    }
                }
            }
            // With ReApproveAfterRefuse 1, every passed record after the newest kept record is
            // marked "通过-被驳回".
            if (HrBLL.WorkFlow.WorkFlowParas.Get().ReApproveAfterRefuse == 1)
            {
                int approveID = source.Max(t => t.ApproveId);
                foreach (var laterApprove in eWorkFlow2.GetFlowOnApprovesAfter(ExeID, approveID))
                {
                    if (laterApprove.Stat == "通过")
                    {
                        laterApprove.Stat = "通过-被驳回";
                        laterApprove.DataState = (int)DataStateEnum.Changed;
                    }
                }
            }
            // Passed and initiating records at the target node get "-被驳回" appended, so "通过"
            // becomes "通过-被驳回".
            var list = source.FindAll(t => (t.Stat == "通过") || (t.Stat == "发起"));
            list.ForEach(delegate(FlowOnApprove t)
            {
                t.Stat = t.Stat + "-被驳回";
                t.DataState = (int)DataStateEnum.Changed;
            });
            // Each new record copies a dealer from list, carries the rejecter's id and name, and
            // links to preApprove.
            if (source.Find(t => t.Stat == "审批中") == null)
            {
                int preDealerId = -1;
                string preDealerName = string.Empty;
                var employee = eWorkFlow2.GetEmployee(DealerA0188);
                preDealerId = employee.EmployeeID;
                preDealerName = employee.ChineseName;
                foreach (var approve in list)
                {
                    var newApprove = eWorkFlow2.NewFlowOnApprove(Guid.NewGuid().ToString(), approve.ExeId, approve.NodeCode, approve.Dealer, DateTime.Now, "审批中", "由" + preDealerName + "驳回，请您处理", string.Empty, preDealerId, preApprove);
                    eWorkFlow2.FlowOnApproves.Add(newApprove);
                }
            }
        }
    }
}
