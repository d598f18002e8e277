/*
 * Starts an execution. When ExeID is 0 it creates and saves an "审批中" header and returns the new id
 * through ExeID; a non-zero ExeID reuses an existing header, as SpFindNode does for sub-flows. It
 * then runs the flow's Sp_FindFlow and copies its outputs to the out parameters.
 */
using System;
namespace TelleLia.WorkFlow
{
	public class SpFlowApply
	{
		public static void Sp_FlowApply(eWorkFlow2 eWorkFlow2, string FlowTitle, int ApplyA0188, DateTime ApplyTime, string Memo, string FlowTable, string KeyField, string KeyFieldValue, out int Result, ref int ExeID, out int FlowID, out string NodeCode, out string Dealer, out int RSelByHandNodeCount, string BrowseDevice = "01")
		{
			int tFlowId;
			string tNodeCode;
			string tDealer;
			int tSelByHandNodeCount;
			if (ExeID == 0)
			{
				FlowExeMain fem = eWorkFlow2.NewFlowExeMain(0, FlowTitle, ApplyA0188, DateTime.Now, Memo, FlowTable, KeyField, KeyFieldValue, "审批中");
				eWorkFlow2.FlowExeMains.Add(fem);
				eWorkFlow2.Save();
				ExeID = fem.ExeId;
			}
			eWorkFlow2.SpFindFlow.Sp_FindFlow(eWorkFlow2, ExeID, out Result, out tFlowId, out tNodeCode, out tDealer, out tSelByHandNodeCount, BrowseDevice);
			FlowID = tFlowId;
			NodeCode = tNodeCode;
			Dealer = tDealer;
			RSelByHandNodeCount = tSelByHandNodeCount;
		}
	}
}
