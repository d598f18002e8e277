/*
 * Moves an execution forward after an approval record at a node completes. Sp_FindNode first
 * handles queued multi-approver nodes by passing this record and reopening the next one. Otherwise
 * it decides whether the node is complete from the node's inside relation and from the split type
 * of the node leading into it. When the node is complete, it evaluates each outgoing action,
 * either as a SQL predicate on the business row or as raw SQL with placeholders. Each action that
 * is taken either ends the flow, starts a sub-flow, or asks SpFindDealer for next dealers. These
 * are collected as "|"-separated lists in RDealer and RNodeCode. Finally it sets this record's
 * status and calls SPFindNodeEnd. DoRyTransSubFlow creates the sub-flow row by reusing the main
 * flow's change record when both flow type codes start with "0302".
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MyHRDAL;
namespace TelleLia.WorkFlow
{
	public class SpFindNode
	{
		public static void Sp_FindNode(eWorkFlow2 eWorkFlow2, FlowOnApprove flowOnApprove, out int Result, out string RNodeCode, out string RDealer, out int RSelByHandNodeCount)
		{
			// Result 0 means the execution is left waiting: other approvers or branches are still
			// open, or a synchronous sub-flow was started. Other values come from SpFindDealer or
			// mark a normal end.
			Result = 1;
			RNodeCode = string.Empty;
			RDealer = string.Empty;
			RSelByHandNodeCount = 0;
			int exeId = flowOnApprove.ExeId;
			string tNodeCode = flowOnApprove.NodeCode;
			string aBrowseDevice = flowOnApprove.BrowseDevice;
			string tFlowTable = string.Empty;
			string tKeyField = string.Empty;
			string tKeyFieldValue = string.Empty;
			int tFlowId = 0;
			int tApplyA0188 = -1;
			string tFlowTitle = string.Empty;

			THRDAL access = eWorkFlow2.ReadAccess;
			FlowExeMain fem = eWorkFlow2.GetFlowExeMain(exeId);
			tFlowTable = fem.FlowTable;
			tKeyField = fem.KeyField;
			tKeyFieldValue = fem.KeyFieldValue;
			tFlowId = fem.FlowId;
			tApplyA0188 = fem.ApplyA0188;
			tFlowTitle = fem.FlowTitle;
			// This node definition drives the multi-approver check, the inside relation and the
			// split type of the outgoing actions.
			FlowNode fn = eWorkFlow2.GetFlowNode(tFlowId, tNodeCode);
			//相同审批人，审批通过
			if (fn.MApprove == 1)
			{
				int aMApproveId = flowOnApprove.MApproveId;
				int aMOrder = flowOnApprove.MOrder;
				// With MApproveId 0, or when no record is found for the chain and order, control
				// falls through to normal routing.
				if (aMApproveId != 0)
				{
					// If a further record exists in the same chain, this record is passed,
					// items[0] is reopened as "审批中", and the method returns. In that case it
					// neither routes nor calls SP_FindNodeEnd, so the node stays open until the
					// chain runs out.
					List<FlowOnApprove> items = eWorkFlow2.GetFlowOnApproves(exeId, aMApproveId, aMOrder);
					if (items.Count > 0)
					{
						flowOnApprove.BrowseDevice = aBrowseDevice;
						flowOnApprove.Stat = "通过";
                        flowOnApprove.ApproveTime = new DateTime?(DateTime.Now);
						flowOnApprove.DataState = (int)DataStateEnum.Changed;
						FlowOnApprove fo = items[0];
						FlowOnApprove flowOnApprove2 = eWorkFlow2.GetFlowOnApprove(fo.ApproveId);
						flowOnApprove2.Stat = "审批中";
						flowOnApprove2.DataState = (int)DataStateEnum.Changed;
						return;
					}
				}
			}
			// Decision 1 means the node is complete and its outgoing actions are evaluated; 0
			// leaves the execution waiting at this node.
			int Decision = 0;
			// The "begin" node has no co-approvers or sibling branches to check.
			if (tNodeCode == "begin")
			{
				Decision = 1;
			}
			else
			{
				int NodeRelation = fn.InsideRelation;
				// These are the other records at this node that are still "审批中"; the current
				// record is excluded.
				var flowOnApproves = from t in eWorkFlow2.GetFlowOnApproves(exeId, tNodeCode)
				where t.Stat == "审批中" && !(t.ApproveId == flowOnApprove.ApproveId)
				select t;
				// Relation 1 needs every approver at the node, so any other pending record gives
				// Result 0. Example: three approvers with two still pending leaves Decision 0.
				// Relation 2 lets the first approval win and sets the rest to "作废". Any other
				// value leaves Decision 0 with Result 1.
				if (NodeRelation == 1)
				{
					if (flowOnApproves.Count<FlowOnApprove>() == 0)
					{
						Decision = 1;
					}
					else
					{
						Result = 0;
					}
				}
				else
				{
                    if (NodeRelation == 2)
                    {
                        foreach (var pending in flowOnApproves)
                        {
                            FlowOnApprove item = eWorkFlow2.GetFlowOnApprove(pending.ApproveId);
                            item.BrowseDevice = aBrowseDevice;
                            item.Stat = "作废";
                            item.ApproveTime = new DateTime?(DateTime.Now);
                            item.DataState = (int)DataStateEnum.Changed;
                        }
                        Decision = 1;
                    }
                }
				if (Decision == 1)
				{
					// Only the first action ending at this node is used to find its predecessor,
					// and at least one such action must exist. The predecessor's NodeRelation says
					// how it split into branches.
					string tBegin = eWorkFlow2.GetFlowActionsByEnd(tFlowId, tNodeCode)[0].Begin;
					string sNodeRelation = eWorkFlow2.GetFlowNode(tFlowId, tBegin).NodeRelation;
					if (sNodeRelation == "普通")
					{
						Decision = 1;
					}
					else if (sNodeRelation == "与")
					{
						// "与": the node completes only when no sibling branch from the same
						// predecessor still has a "审批中" record. Example: predecessor P splits to A
						// and B; A finishing while B is pending leaves Decision and Result at 0.
						List<FlowAction> flowActions = eWorkFlow2.GetFlowActionsByBegin(tFlowId, tBegin);
						List<FlowOnApprove> sFlowOnApprove = eWorkFlow2.GetFlowOnApproves(exeId);
						bool exists = false;
						foreach (FlowOnApprove sfo in sFlowOnApprove)
						{
							// The double negation means the status equals "审批中".
							if (!(sfo.Stat != "审批中"))
							{
								if (!(sfo.NodeCode == tNodeCode))
								{
									int branchIndex = flowActions.FindIndex((FlowAction t) => t.End == sfo.NodeCode);
									if (branchIndex != -1)
									{
										exists = true;
										break;
									}
								}
							}
						}
						if (!exists)
						{
							Decision = 1;
						}
						else
						{
							Decision = 0;
							Result = 0;
						}
					}
					else
					{
						// "或": the first branch to finish wins, and pending records on sibling
						// branches are set to "作废". Any other split type keeps Decision at 1.
						if (sNodeRelation == "或")
						{
							List<FlowAction> flowActions = eWorkFlow2.GetFlowActionsByBegin(tFlowId, tBegin);
							List<FlowOnApprove> sFlowOnApprove = eWorkFlow2.GetFlowOnApproves(exeId);
							foreach (FlowOnApprove sfo in sFlowOnApprove)
							{
								if (!(sfo.Stat != "审批中"))
								{
									if (!(sfo.NodeCode == tNodeCode))
									{
										if (flowActions.FindIndex((FlowAction t) => t.End == sfo.NodeCode) != -1)
										{
											sfo.BrowseDevice = aBrowseDevice;
											sfo.Stat = "作废";
											sfo.ApproveTime = new DateTime?(DateTime.Now);
											sfo.DataState = (int)DataStateEnum.Changed;
										}
									}
								}
							}
							Decision = 1;
						}
					}
				}
			}
			
			// This list is fetched outside the Decision block because the hand-selection check
			// near the end uses it even when the node is not complete.
			List<FlowAction> flowActions2 = eWorkFlow2.GetFlowActionsByBegin(tFlowId, tNodeCode);
			if (Decision > 0)
			{
				// This node's own split type decides how many of its outgoing actions are routed
				// below.
				string tNodeRelation = fn.NodeRelation;
				string aNodeCondition;
				string tPrimaryTable = string.Empty;
				string tFormTable = string.Empty;
				string tJoinKey = string.Empty;
				string tDealerCondition = string.Empty;
				// noExplain stays true until a non-notify target has been routed under "普通", or
				// until a synchronous sub-flow is started. ExplainTerminated records that at least
				// one action was taken.
				bool noExplain = true;
				bool conditionMet = false;
				bool ExplainTerminated = false;
				int tResult;
				string tSelectDealerByHand = string.Empty;
				string tStartNodeCondition;
				string tNodeSql = string.Empty;
				string SubFlowType = string.Empty;
				int SubFlowAsync = 0;
				string aSubFlowTitle = string.Empty;
				string aSubFlowFieldMap = string.Empty;
				
				foreach (FlowAction fa in flowActions2)
				{
					aNodeCondition = fa.End;
					int conditionType = fa.ConditionType;
					// "是" means the next dealer is picked by hand. In that case the target node
					// code goes into RNodeCode instead of a dealer into RDealer.
					tSelectDealerByHand = eWorkFlow2.GetFlowNode(tFlowId, aNodeCondition).SelectDealerByHand;
					// With ConditionType 0 the condition is a predicate tested against the
					// business row; otherwise it is a complete SQL statement.
					if (conditionType == 0)
					{
						// An empty condition becomes "1=1", which matches whenever the key row
						// exists.
						tDealerCondition = (string.IsNullOrEmpty(fa.Condition) ? "1=1" : fa.Condition);
						FlowMain aFlowMain2 = eWorkFlow2.GetFlowMain(tFlowId);
						FlowType aFlowType = eWorkFlow2.GetFlowType(aFlowMain2.FlowType);
						tPrimaryTable = aFlowType.PrimaryTable;
						tFormTable = aFlowType.ForeignTable;
						tJoinKey = aFlowType.JoinKey;
						string sqlstr;
						// The flow type's primary table is used here, not the header's table.
						if (string.IsNullOrEmpty(tFormTable) || string.IsNullOrEmpty(tJoinKey))
						{
							sqlstr = "Select 1 From " + tPrimaryTable + " Where " + tPrimaryTable + "." + tKeyField +
								 "=@KeyFieldValue And (" + tDealerCondition + ")";
							THRCommand cmd = new THRCommand(sqlstr);
							cmd.Parameters.Add("@KeyFieldValue", System.Data.SqlDbType.VarChar).Value = tKeyFieldValue;
							// The query selects the constant 1, so any non-null scalar means the
							// condition is met.
							if (access.ExecuteScalar(cmd) != null)
							{
								conditionMet = true;
							}
						}
						else
						{
							sqlstr = "Select 1 From " + tPrimaryTable + "," + tFormTable + " Where " + tPrimaryTable + "." +
								tKeyField + "=@KeyFieldValue And " + tJoinKey + " And (" + tDealerCondition + ")";
							THRCommand cmd = new THRCommand(sqlstr);
							cmd.Parameters.Add("@KeyFieldValue", System.Data.SqlDbType.VarChar).Value = tKeyFieldValue;
							if (access.ExecuteScalar(cmd) != null)
							{
								conditionMet = true;
							}
						}
					}
					else
					{
						tDealerCondition = fa.Condition;
						if (string.IsNullOrEmpty(tDealerCondition))
						{
							conditionMet = true;
						}
						else
						{
							// The placeholders are replaced by plain text before execution.
							// Example: "Select 1 From X Where ID='[关键字段值]'" with key value 42
							// becomes "Select 1 From X Where ID='42'".
							string sqlstr2 = tDealerCondition.Replace("[关键字段值]", tKeyFieldValue).Replace("[前FlowOnApprove.AproveID]", flowOnApprove.ApproveId.ToString()).Replace("[前FlowOnApprove.Dealer]", flowOnApprove.Dealer.ToString());
							if (access.ExecuteScalar(sqlstr2) != null)
							{
								conditionMet = true;
							}
						}
					}
					// Under "普通" an "end" target is taken only while noExplain is still true.
					// Other targets, and any target under other split types, are taken whenever
					// their condition holds.
					if (conditionMet && (aNodeCondition != "end" || tNodeRelation != "普通" || noExplain))
					{
						ExplainTerminated = true;
						if (aNodeCondition == "end")
						{
							// Reaching "end" finishes the execution with Result 1, but the loop
							// still evaluates the remaining actions.
							eWorkFlow2.SpFlowApproved.Sp_FlowApproved(eWorkFlow2, "流程正常结束", exeId, tNodeCode);
							Result = 1;
						}
						else
						{
							FlowNode aFlowNode = eWorkFlow2.GetFlowNode(tFlowId, aNodeCondition);
							// From here tDealerCondition holds the target node's deal type, which
							// is compared with "通知" below.
							tDealerCondition = aFlowNode.NodeDealType;
							SubFlowType = aFlowNode.SubFlowType;
							SubFlowAsync = aFlowNode.SubFlowAsync;
							// "[主题]" in the configured sub-flow title is replaced by the main
							// flow's title.
							aSubFlowTitle = aFlowNode.SubFlowTitle.Replace("[主题]", tFlowTitle);
							aSubFlowFieldMap = aFlowNode.SubFlowFieldMap;
							// A target with a sub-flow type starts a sub-flow, and the node's
							// SubFlowAsync decides whether the main flow goes on (1) or waits.
							// Without a sub-flow type the value is forced to 1, so dealers are
							// looked up normally.
							if (!string.IsNullOrEmpty(SubFlowType))
							{
								string aPrimaryTable = string.Empty;
								string aPrimaryKey = string.Empty;
								int aKeyValueType = 0;
								string aFormCode = string.Empty;
								FlowType ySubFlowType = eWorkFlow2.GetFlowType(SubFlowType);
								aPrimaryTable = ySubFlowType.PrimaryTable;
								aPrimaryKey = ySubFlowType.PrimaryKey;
								aKeyValueType = ySubFlowType.KeyValueType;
								aFormCode = ySubFlowType.FormCode;
								// The map holds sub-flow columns and main-flow expressions
								// separated by "|||", each side a comma list matched by position.
								// Example: "A,B|||X,Y" copies X into A and Y into B. Without "|||"
								// no sub-flow row or header is created.
								if (aSubFlowFieldMap.Contains("|||"))
								{
									var aFlowNodeMapFields = aSubFlowFieldMap.Split(new[] { "|||" }, StringSplitOptions.RemoveEmptyEntries);
									string aSubFlowFields = aFlowNodeMapFields[0];
									string aMainFlowFields = aFlowNodeMapFields[1];
									string transactionID;
									// With KeyValueType 0 the sub-flow key comes from the database
									// identity; any other value writes a new GUID string as the
									// key.
									if (aKeyValueType == 0)
									{
										//人员业务变动做特殊处理：复用主流程的业务变动记录
										transactionID = DoRyTransSubFlow(access, eWorkFlow2, tFlowId, ySubFlowType, aSubFlowFields, aMainFlowFields, tFlowTable, tKeyField, tKeyFieldValue);
										// "0" means the change-record path did not apply, so the
										// main row is copied by an insert and SCOPE_IDENTITY
										// returns the new key.
										if (transactionID == "0")
										{
											THRCommand cmdInsert = new THRCommand("Insert Into " + aPrimaryTable + "(" + aSubFlowFields +
												") Select " + aMainFlowFields + " From " + tFlowTable + " Where " + tKeyField +
												"=@KeyFieldValue; Select SCOPE_IDENTITY();");
											cmdInsert.Parameters.Add("@KeyFieldValue", System.Data.SqlDbType.VarChar).Value = tKeyFieldValue;
											object identity = access.ExecuteScalar(cmdInsert);
											if (access.LastException != null)
											{
												throw access.LastException;
											}
											transactionID = identity.ToString();
										}
									}
									else
									{
										// The GUID is written into the insert as a quoted literal
										// in front of the copied columns.
										transactionID = Guid.NewGuid().ToString();
										string sqlstrInsert = "Insert Into " + aPrimaryTable + "(" + aPrimaryKey + "," + aSubFlowFields +
											") Select '" + transactionID + "'," + aMainFlowFields + " From " + tFlowTable + " Where " +
											tKeyField + "=@KeyFieldValue";
										THRCommand cmdInsertGuid = new THRCommand(sqlstrInsert);
										cmdInsertGuid.Parameters.Add("@KeyFieldValue", System.Data.SqlDbType.VarChar).Value = tKeyFieldValue;
										if (!access.ExecuteNonQuery(cmdInsertGuid) && access.LastException != null)
										{
											throw access.LastException;
										}
									}
									DateTime aApplyTime = DateTime.Now;
									int SubExeID = 0;
									// A "table." prefix is removed from the key name, e.g. "T.ID"
									// becomes "ID", because it is stored as the sub-flow's key
									// field.
									int pos = aPrimaryKey.IndexOf('.');
									if (pos >= 0)
									{
										aPrimaryKey = aPrimaryKey.Substring(pos + 1);
									}
									FlowExeMain yFlowExeMain = null;
									// With a form code, the header is created and saved here, so
									// Sp_FlowApply gets a non-zero ExeID and reuses it. Without a
									// form code, Sp_FlowApply creates the header itself.
									if (!string.IsNullOrEmpty(aFormCode))
									{
										yFlowExeMain = eWorkFlow2.NewFlowExeMain(0, aSubFlowTitle, tApplyA0188,
											aApplyTime, "交接子流程", aPrimaryTable, aPrimaryKey, transactionID, "审批中", aFormCode);
										eWorkFlow2.FlowExeMains.Add(yFlowExeMain);
										eWorkFlow2.Save();
										SubExeID = yFlowExeMain.ExeId;
									}
									SpFlowApply.Sp_FlowApply(eWorkFlow2, aSubFlowTitle, tApplyA0188, aApplyTime, "交接子流程",
										aPrimaryTable, aPrimaryKey, transactionID, out var subResult, ref SubExeID,
										out var subFlowId, out var subNodeCode, out var subDealer, out var subSelByHandNodeCount);
									// The header is reloaded by id and linked to the parent
									// execution, to the target node and to the approval that
									// started it.
									yFlowExeMain = eWorkFlow2.GetFlowExeMain(SubExeID);
									yFlowExeMain.ParentExeId = exeId;
									yFlowExeMain.ParentNodeCode = aNodeCondition;
                                    yFlowExeMain.ParentPreApproveId = flowOnApprove.ApproveId;
									yFlowExeMain.DataState = (int)DataStateEnum.Changed;
									// A sub-flow that found no definition is already finished, so
									// the main flow must not wait for it.
									if (yFlowExeMain.Flag == "通过" && yFlowExeMain.PassType == "找不到流程")
									{
										SubFlowAsync = 1; //异步
									}
								}
							}
							else
							{
								SubFlowAsync = 1; //异步
							}
							string sDealer = string.Empty;
							string SelectDealerByHandNodeCode = string.Empty;
							int sSelByHandNodeCount = 0;
							if (SubFlowAsync == 1)
							{
								// "普通": only one non-notify target gets dealers, and noExplain
								// false blocks later ones. "通知" targets always get dealers but
								// never change Result.
								if (tNodeRelation == "普通")
								{
									if (tDealerCondition == "通知" || noExplain)
									{
										SpFindDealer.Sp_FindDealer(eWorkFlow2, flowOnApprove, aNodeCondition, out tResult, ref sDealer, out tStartNodeCondition, out SelectDealerByHandNodeCode, out sSelByHandNodeCount);
										RSelByHandNodeCount += sSelByHandNodeCount;
										if (tSelectDealerByHand == "是")
										{
											RSelByHandNodeCount += 1;
											RNodeCode = RNodeCode + SelectDealerByHandNodeCode + aNodeCondition + "|";
										}
										else
										{
											RDealer = RDealer + sDealer + "|";
										}
										if (tDealerCondition != "通知")
										{
											Result = tResult;
											noExplain = false;
										}
									}
								}
								else if (tNodeRelation == "与")
								{
									// "与": every met target gets dealers. A start-node condition
									// other than "1" is SQL appended to tNodeSql and run once
									// after the loop. A non-notify Result of 1 or 2 stops the
									// loop.
									tStartNodeCondition = "1";
									SpFindDealer.Sp_FindDealer(eWorkFlow2, flowOnApprove, aNodeCondition, out tResult, ref sDealer, out tStartNodeCondition, out SelectDealerByHandNodeCode, out sSelByHandNodeCount);
									RSelByHandNodeCount += sSelByHandNodeCount;
									if (tSelectDealerByHand == "是")
									{
										RSelByHandNodeCount += 1;
										RNodeCode = RNodeCode + SelectDealerByHandNodeCode + aNodeCondition + "|";
									}
									else
									{
										RDealer = RDealer + sDealer + "|";
									}
									if (tStartNodeCondition != "1")
									{
										tNodeSql += tStartNodeCondition;
									}
									if (tDealerCondition != "通知")
									{
										Result = tResult;
										if (Result == 1 || Result == 2)
										{
											break;
										}
									}
								}
								else
								{
									// Other split types stop at the first non-notify target whose
									// tResult is 1. Otherwise Result takes tResult unless it is
									// already 0. Example: tResult 2 and then 1 gives Result 2,
									// then Result 1 and a break.
									SpFindDealer.Sp_FindDealer(eWorkFlow2, flowOnApprove, aNodeCondition, out tResult, ref sDealer, out tStartNodeCondition, out SelectDealerByHandNodeCode, out sSelByHandNodeCount);
									RSelByHandNodeCount += sSelByHandNodeCount;
									if (tSelectDealerByHand == "是")
									{
										RSelByHandNodeCount ++;
										RNodeCode = RNodeCode + SelectDealerByHandNodeCode + aNodeCondition + "|";
									}
									else
									{
										RDealer = RDealer + sDealer + "|";
									}
									if (tDealerCondition != "通知")
									{
										if (tResult == 1)
										{
											Result = 1;
											break;
										}
										else if (Result != 0)
										{
											Result = tResult;
										}
									}
								}
                            }
							else
							{
								//同步子流程：主流程等子流程结束，此连线已走
								Result = 0;
								// Clearing noExplain also keeps later non-notify targets under
								// "普通" from being routed.
								noExplain = false;
							}
						}
					}
					// The flag is reset so that each action's condition is judged on its own.
					conditionMet = false;
				}
				// Start-node SQL gathered from "与" targets runs once, after all actions have been
				// evaluated.
				if (!string.IsNullOrEmpty(tNodeSql) && !access.ExecuteNonQuery(tNodeSql) && access.LastException != null)
				{
					throw access.LastException;
				}
				// When no outgoing action was taken, the execution is finished with the reason
				// text below.
				if (!ExplainTerminated)
				{
					eWorkFlow2.SpFlowApproved.Sp_FlowApproved(eWorkFlow2, "找不到节点，流程结束", exeId, tNodeCode);
				}
			}

			// RNodeCode ends with "|", so the split leaves a trailing empty item that matches no
			// action.
			string[] RNodeCodeList = RNodeCode.Split('|');
			//当前选定的节点，能与要作为下一步的节点对上
			var IsCorrect = flowActions2.FirstOrDefault(t => RNodeCodeList.Contains(t.End)) != null;
			// Hand selection counts only when a collected entry equals a target of this node's
			// actions; otherwise no by-hand step is reported.
			if (IsCorrect == false)
			{
				RSelByHandNodeCount = 0;
			}

			// "待选审批人" stays while a hand selection is pending. Otherwise the status is "发起" for
			// begin and "通过" for other nodes; for example, begin with no hand selection gives
			// "发起".
			string aStat = "待选审批人";
			if (IsCorrect == false || RSelByHandNodeCount == 0)
			{
				if (tNodeCode == "begin")
				{
					aStat = "发起";
				}
				else
				{
					aStat = "通过";
				}
			}
			//前流程尚未有审批意见，而此时调用本方法，说明前节点已通过
			if (flowOnApprove.Stat == null || !flowOnApprove.Stat.Contains(aStat))
			{
				// The Contains check leaves the status and time unchanged when the current status
				// already includes the chosen text.
				flowOnApprove.Stat = aStat;
				flowOnApprove.ApproveTime = new DateTime?(DateTime.Now);
				flowOnApprove.DataState = (int)DataStateEnum.Changed;
			}

			// Every path except the multi-approver early return ends here.
			SPFindNodeEnd.SP_FindNodeEnd(flowOnApprove);

		}

		//人员业务变动，调整处理，复用主流程的业务变动记录
		private static string DoRyTransSubFlow(THRDAL access, eWorkFlow2 eWorkFlow2, int flowId,
			FlowType subFlowType, string subFlowFields, string mainFlowFields, string flowTable,
			string keyField, string keyFieldValue)
		{
			// Only applies when both the sub-flow and main flow type codes start with "0302";
			// otherwise "0" tells the caller to do a plain insert.
			FlowMain flowMain = eWorkFlow2.GetFlowMain(flowId);
			if (!subFlowType.BM0000.StartsWith("0302") || !flowMain.FlowType.StartsWith("0302")) //是人员业务变动流程
			{
				return "0";
			}
			// Takes the first active kind "03" template whose table matches the sub-flow's primary
			// table, compared case-insensitively; templateId stays 0 if none matches.
			var list = new TelleLia.Change.ChangeTemplateClass().GetTransList("03", TelleLia.DBFun.DataStatEnum.Yes);
			int templateId = 0;
			foreach (TelleLia.Change.ChangeTemplateClass change in list)
			{
				if (change.TransTableName.ToUpper() == subFlowType.PrimaryTable.ToUpper()) //模板类型是当前申请类型
				{
					templateId = change.TemplateID;
					break;
				}
			}
			//取当前业务变动记录的A0188,Applyer
			int a0188 = 0;
			int applyer = 0;
			using (access) //不可漏了
			{
				// Both lookups read the main flow's RYTransInstances row by the main key field and
				// value.
				THRCommand cmdA0188 = new THRCommand("Select A0188 From RYTransInstances Where " + keyField + "=@KeyFieldValue");
				cmdA0188.Parameters.Add("@KeyFieldValue", System.Data.SqlDbType.VarChar).Value = keyFieldValue;
				object a0188Value = access.ExecuteScalar(cmdA0188);
				if (a0188Value == null && access.LastException != null)
				{
					throw access.LastException;
				}
				if (a0188Value != null)
				{
					THRCommand cmdApplyer = new THRCommand("Select Applyer From RYTransInstances Where " + keyField + "=@KeyFieldValue");
					cmdApplyer.Parameters.Add("@KeyFieldValue", System.Data.SqlDbType.VarChar).Value = keyFieldValue;
					object applyerValue = access.ExecuteScalar(cmdApplyer);
					if (applyerValue == null && access.LastException != null)
					{
						throw access.LastException;
					}
					a0188 = (int)a0188Value;
					applyer = (int)applyerValue;
				}
			}
			// a0188 stays 0 when no main row is found, which raises this exception.
			if (a0188 == 0)
			{
				throw new Exception("不存在主流程的业务变动记录！");
			}
			var instance = new TelleLia.Change.ChangeInstanceClass { UserID = applyer };
			// The returned transaction id is spliced into the IN list of the update below.
			string transactionId = instance.InsertTrans(templateId, a0188.ToString());

			//更新字段内容
			string[] subFlowFieldList = subFlowFields.Split(',');
			string[] mainFlowFieldList = mainFlowFields.Split(',');
			var aSubFieldList = new System.Text.StringBuilder();
			// Columns are paired by position. Example: sub "P,Q" and main "X,Y" give
			// "A.P=B.X,A.Q=B.Y". The main list must be at least as long as the sub list.
			for (int i = 0; i < subFlowFieldList.Length; i++)
			{
				const string SymbolPattern = ",";
				if (i != 0) //不是第一个
				{
					aSubFieldList.Append(SymbolPattern);
				}
				aSubFieldList.AppendFormat("A.{0}=B.{1}", subFlowFieldList[i], mainFlowFieldList[i]);
			}
			// Copies main-flow values onto the new change record through an update join on the
			// main key.
			string sqlstr = string.Format("Update A Set {0} From {1} As A,{2} As B Where A.TransactionID In ({3}) And B.{4}=@KeyFieldValue",
				aSubFieldList, subFlowType.PrimaryTable, flowTable, transactionId, keyField);
			THRCommand cmdUpdate = new THRCommand(sqlstr);
			cmdUpdate.Parameters.Add("@KeyFieldValue", System.Data.SqlDbType.VarChar).Value = keyFieldValue;
			if (!access.ExecuteNonQuery(cmdUpdate) && access.LastException != null)
			{
				throw access.LastException;
			}
			// A value other than "0" tells the caller to skip its own insert.
			return transactionId;

		}
	}
}
