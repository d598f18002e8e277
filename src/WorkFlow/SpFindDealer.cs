/*
 * Works out who must handle a workflow node after a previous approval record. It writes the
 * outcome as FlowOnApprove or FlowWaitSelDealer records into the shared eWorkFlow2 collections.
 * Sp_FindDealer takes one of four paths: dealers already named in RDealer, manual choice by the
 * previous dealer, a node with no configured dealer, or a lookup through FindDealer. FindDealer
 * turns the node's DealType and Dealer text into rows of A0188 and A0101. DoPassDealer decides
 * whether a dealer is skipped automatically, and DoMApprove builds countersigned nodes. Whenever a
 * record is auto-passed, eWorkFlow2.Save runs and SpFindNode.Sp_FindNode then carries the flow on
 * from that record.
 */
using TelleLia.DBObject;
using TelleLia.HRPublic;
using TelleLia.Pub;
using MyHRDAL;
using System;
using System.Collections.Generic;
using System.Data;

namespace TelleLia.WorkFlow
{
    /// <summary>
    /// Holds only static methods and no fields, so every call works entirely through the eWorkFlow2
    /// object and the arguments passed in.
    /// </summary>
    public class SpFindDealer
    {
        //rDealers存储的是原始的审批人，在多个审批人的情况下使用
        public static void Sp_FindDealer(eWorkFlow2 eWorkFlow2, FlowOnApprove preApprove,
            string NodeCode, out int Result, ref string RDealer,
            out string ReFindNodeTag, out string rNodeCode, out int rSelByHandNodeCount)
        {
            // preApprove.Dealer must hold an integer employee id, or int.Parse throws
            // FormatException. Result starts at 1, but every branch below overwrites it. It
            // becomes 0, or 2 for an approval node that gets no dealer, or whatever DoMApprove or
            // Sp_FindNode hands back.
            int ExeID = preApprove.ExeId;
            string StartNodeCode = preApprove.NodeCode;
            int PreA0188 = int.Parse(preApprove.Dealer);
            Result = 1;               //返回值为0时，将只执行前面的JavaScript代码，不发送流转
            ReFindNodeTag = string.Empty;   //是否需要重新查找节点
            rNodeCode = string.Empty;           //当ReFindNode为true时返回的节点代码
            rSelByHandNodeCount = 0;

            // This read access runs the condition and record-field queries in ToNextNode and
            // DoPassDealer.
            THRDAL access = eWorkFlow2.ReadAccess;
            // The previous dealer's name opens every task message, in the form "由<name>" followed
            // by the action text.
            string PreA0101 = eWorkFlow2.GetEmployee(PreA0188).ChineseName;
            // The execution header names the business table, its key field and key value, which
            // identify the single row being approved. Those three values feed every SQL lookup
            // below, together with the flow id and the applicant's id.
            FlowExeMain eFlowExeMain = eWorkFlow2.GetFlowExeMain(ExeID);
            string FlowTable = eFlowExeMain.FlowTable;
            string KeyField = eFlowExeMain.KeyField;
            string KeyFieldValue = eFlowExeMain.KeyFieldValue;
            int FlowID = eFlowExeMain.FlowId;
            int ApplyA0188 = eFlowExeMain.ApplyA0188;

            // The node's string settings are compared below to the literals "是" (yes), "审批"
            // (approval), "进入下一节点" (go to next node) and "begin".
            FlowNode eFlowNode = eWorkFlow2.GetFlowNode(FlowID, NodeCode);
            int DealType = eFlowNode.DealType;
            string Dealer = eFlowNode.Dealer;
            string NodeDealType = eFlowNode.NodeDealType;
            string UnFindDealer = eFlowNode.UnFindDealer;
            string SelectDealerByHand = eFlowNode.SelectDealerByHand;
            string PastDealer = eFlowNode.PastDealer;
            string RecordDealer = eFlowNode.RecordDealer;
            string NoticeMsg = eFlowNode.NoticeMsg;
            string SamePrevDealerPass = eFlowNode.SamePrevDealerPass;
            string SameBefDealerPass = eFlowNode.SameBefDealerPass;
            int MApprove = eFlowNode.MApprove;

            string TaskMsg = string.Empty;
            string ActionType = string.Empty;
            string TaskAction = string.Empty;
            // Only approval nodes produce "审批中" (in approval) tasks. Any other node type gets a
            // "通知" (notice) task asking the person to read rather than approve.
            if (NodeDealType == "审批")
            {
                ActionType = "审批中";
                TaskAction = "，请您审批";
            }
            else
            {
                ActionType = "通知";
                TaskAction = "，请您查阅";
            }

            // A previous node of "begin" means the request was just submitted. For example, an
            // approval node reached from begin yields the message "由<name>发起，请您审批".
            TaskMsg = (StartNodeCode == "begin" ? "发起" : "审批通过");

            //说明前面已经有按钮的Javascript代码经确认后指定了下一节点的处理人
            if (!string.IsNullOrEmpty(RDealer))
            {
                // On a countersigned node, DoMApprove creates all the tasks and sets Result,
                // ReFindNodeTag and the other outputs itself.
                if (MApprove == (int)YesOrNo.Yes)
                {
                    string TagOfMApp = string.Empty;
                    string memoOfPass = string.Empty;
                    // For example, "12,34" becomes ["12","34"]. Each entry must parse as an
                    // integer inside DoMApprove.
                    string[] RDealers = RDealer.Split(',');
                    // The argument order differs from the DoMApprove parameter names: TaskMsg
                    // fills PreActionType and TaskAction fills TaskMsg.
                    DoMApprove(eWorkFlow2, RDealers, PreA0101, TaskMsg, TaskAction, ExeID, NodeCode, PreA0188, StartNodeCode, preApprove,
                        NoticeMsg, ApplyA0188, PastDealer, SamePrevDealerPass, SameBefDealerPass, RecordDealer,
                        FlowTable, KeyField, KeyFieldValue, access, ref memoOfPass, out ReFindNodeTag, out Result,
                        ref RDealer, out rNodeCode, out rSelByHandNodeCount);
                    // These are the waiting-selection entries that the manual-selection branch
                    // below creates for this same execution, node and previous dealer. Now that
                    // dealers have been supplied, they are flagged so that the next save removes
                    // them.
                    foreach (FlowWaitSelDealer eFlowWaitSelDealer in eWorkFlow2.GetFlowWaitSelDealers(ExeID, NodeCode, PreA0188))
                    {
                        eFlowWaitSelDealer.DataState = (int)DataStateEnum.NeedDelete;       //表示该记录已经被处理过
                    }
                }
                else
                {
                    // Without countersigning, every listed dealer gets an ordinary task, or their
                    // delegates get one. p_eFlowOnApprove ends up as the last task record created.
                    string[] RDealers = RDealer.Split(',');
                    string flowType = eWorkFlow2.GetFlowMain(FlowID).FlowType;
                    FlowOnApprove p_eFlowOnApprove = null;
                    foreach (string emp in RDealers)
                    {
                        // The flow type scopes the delegation lookup, so a person may delegate
                        // some flow types and not others. A non-numeric entry makes
                        // Convert.ToInt32 throw FormatException.
                        List<FlowProxy> eFlowProxys = eWorkFlow2.GetFlowProxys(System.Convert.ToInt32(emp), flowType);
                        // With no delegate, the named dealer receives the task directly.
                        if (eFlowProxys.Count == 0)
                        {
                            FlowOnApprove eFlowOnApprove = eWorkFlow2.NewFlowOnApprove(System.Guid.NewGuid().ToString(),
                                ExeID,
                                NodeCode,
                                emp,
                                System.DateTime.Now,
                                ActionType,
                                "由" + PreA0101 + TaskMsg + TaskAction,
                                StartNodeCode, PreA0188,
                                preApprove,
                                NoticeMsg);

                            eWorkFlow2.FlowOnApproves.Add(eFlowOnApprove);
                            p_eFlowOnApprove = eFlowOnApprove;
                        }
                        else
                        {
                            // Every delegate gets its own task under the delegate's id.
                            foreach (FlowProxy eFlowProxy in eFlowProxys)
                            {
                                FlowOnApprove eFlowOnApprove = eWorkFlow2.NewFlowOnApprove(System.Guid.NewGuid().ToString(),
                                    ExeID,
                                    NodeCode,
                                    eFlowProxy.A0188_2.ToString(),
                                    System.DateTime.Now,
                                    ActionType,
                                    "由" + PreA0101 + TaskMsg + TaskAction,
                                    StartNodeCode, PreA0188,
                                    preApprove,
                                    NoticeMsg);
                                eWorkFlow2.FlowOnApproves.Add(eFlowOnApprove);
                                p_eFlowOnApprove = eFlowOnApprove;
                            }
                            // The original dealer still gets a "通知" (notice) record, whose message
                            // says the approval was delegated.
                            FlowOnApprove eFlowOnApprove1 = eWorkFlow2.NewFlowOnApprove(System.Guid.NewGuid().ToString(),
                                ExeID,
                                NodeCode,
                                emp,
                                System.DateTime.Now,
                                "通知",
                                "由" + PreA0101 + TaskMsg + ",已委托他人审批",
                                StartNodeCode, PreA0188,
                                preApprove,
                                NoticeMsg);
                            eWorkFlow2.FlowOnApproves.Add(eFlowOnApprove1);
                        }

                    }
                    foreach (FlowWaitSelDealer eFlowWaitSelDealer in eWorkFlow2.GetFlowWaitSelDealers(ExeID, NodeCode, PreA0188))
                    {
                        eFlowWaitSelDealer.DataState = (int)DataStateEnum.NeedDelete;       //表示该记录已经被处理过
                    }
                    // Result is set to 0 before the applicant check, so if the applicant is
                    // skipped, Sp_FindNode's own Result replaces it.
                    Result = 0;

                    //如果审批人是申请人，则跳过
                    if (("," + ApplyA0188 + ",").Contains("," + RDealer + ",") && PastDealer == "是" && NodeDealType == "审批")
                    {
                        // The last task created is marked passed. It is saved and used as the
                        // starting record for finding the following node.
                        p_eFlowOnApprove.Comment = "审批人与申请人相同，直接通过";
                        p_eFlowOnApprove.Stat = "通过";
                        p_eFlowOnApprove.ApproveTime = System.DateTime.Now;
                        eWorkFlow2.Save();
                        SpFindNode.Sp_FindNode(eWorkFlow2, p_eFlowOnApprove, out Result, out rNodeCode, out RDealer, out rSelByHandNodeCount);
                    }


                }
                return;
            }
            //由当前审批人提出查找下一节点处理人
            if (SelectDealerByHand == "是")
            {
                FlowWaitSelDealer eFlowWaitSelDealer = eWorkFlow2.NewFlowWaitSelDealer(
                    PreA0188, //A0188
                    ExeID, //ExeID
                    FlowID, //FlowID
                    StartNodeCode, //ParentNodeCode
                    NodeCode, //NodeCode
                    string.Empty); //上级流转信息
                eWorkFlow2.FlowWaitSelDealers.Add(eFlowWaitSelDealer);
                Result = 0;
            }
            else
            {
                // With no Dealer configured, the node gets a single record whose dealer is "-1",
                // carrying a message that no approver was set.
                if (string.IsNullOrEmpty(Dealer))
                {
                    // Moving on without an approver is honoured only on approval nodes. Notice
                    // nodes always fall to the else branch.
                    if (UnFindDealer == "进入下一节点" && NodeDealType == "审批")
                    {
                        string strInfo = "由" + PreA0101 + "审批，流转到这里(无审批人进入下一节点)";
                        FlowOnApprove eFlowOnApprove = eWorkFlow2.NewFlowOnApprove(
                            System.Guid.NewGuid().ToString(), ExeID, NodeCode, "-1", System.DateTime.Now,
                            "无审批人通过", strInfo, StartNodeCode, PreA0188, preApprove, NoticeMsg);
                        eWorkFlow2.FlowOnApproves.Add(eFlowOnApprove);
                        // ToNextNode must confirm that all parallel branches into an "与" (and)
                        // join have arrived. Otherwise the flow waits here with Result 0.
                        if (ToNextNode(eWorkFlow2, preApprove, FlowID, StartNodeCode, KeyField, KeyFieldValue, access))
                        {
                            eWorkFlow2.Save();
                            SpFindNode.Sp_FindNode(eWorkFlow2, eFlowOnApprove, out Result, out rNodeCode, out RDealer, out rSelByHandNodeCount);
                        }
                        else
                        {
                            Result = 0;
                        }
                    }
                    else
                    {
                        // The placeholder record stays open. An approval node reports Result 2,
                        // while a notice node reports 0.
                        string strInfo = "由" + PreA0101 + "审批，流转到这里(节点未设置审批人)";
                        FlowOnApprove eFlowOnApprove = eWorkFlow2.NewFlowOnApprove(
                            System.Guid.NewGuid().ToString(), ExeID, NodeCode, "-1", System.DateTime.Now,
                            ActionType, strInfo, StartNodeCode, PreA0188, preApprove, NoticeMsg);
                        eWorkFlow2.FlowOnApproves.Add(eFlowOnApprove);
                        if (NodeDealType == "审批")
                        {
                            Result = 2;
                        }
                        else
                        {
                            Result = 0;
                        }
                    }

                }
                else
                {
                    
                    // FindDealer may return null or an empty first table. Both mean that nobody
                    // was found.
                    DataSet ds = FindDealer(eWorkFlow2, DealType, Dealer, PreA0188, FlowID, KeyField, KeyFieldValue, FlowTable, ApplyA0188);
                    if (ds == null || ds.Tables[0].Rows.Count == 0)  //查找不到审批人
                    {
                        if (UnFindDealer == "进入下一节点" && NodeDealType == "审批")
                        {
                            string strInfo = "由" + PreA0101 + "审批，流转到这里(无审批人进入下一节点)";
                            FlowOnApprove eFlowOnApprove = eWorkFlow2.NewFlowOnApprove(
                                System.Guid.NewGuid().ToString(), ExeID, NodeCode, "-1", System.DateTime.Now,
                                "无审批人则通过", strInfo, StartNodeCode, PreA0188, preApprove, NoticeMsg);
                            eWorkFlow2.FlowOnApproves.Add(eFlowOnApprove);
                            if (ToNextNode(eWorkFlow2, preApprove, FlowID, StartNodeCode, KeyField, KeyFieldValue, access))
                            {
                                eWorkFlow2.Save();
                                SpFindNode.Sp_FindNode(eWorkFlow2, eFlowOnApprove, out Result, out rNodeCode, out RDealer, out rSelByHandNodeCount);
                            }
                            else
                            {
                                Result = 0;
                            }
                        }
                        else
                        {
                            string strInfo = "由" + PreA0101 + "审批，流转到这里(无审批人)";
                            FlowOnApprove eFlowOnApprove = eWorkFlow2.NewFlowOnApprove(
                                System.Guid.NewGuid().ToString(), ExeID, NodeCode, "-1", System.DateTime.Now,
                                ActionType, strInfo, StartNodeCode, PreA0188, preApprove, NoticeMsg);
                            eWorkFlow2.FlowOnApproves.Add(eFlowOnApprove);
                            if (NodeDealType == "审批")
                            {
                                Result = 2;
                            }
                            else
                            {
                                Result = 0;
                            }
                        }
                    }
                    else  //正常查找到审批人
                    {
                        // Dealers exist, so Result defaults to 0. It is replaced only if an
                        // auto-passed record leads into Sp_FindNode.
                        Result = 0;
                        string MemoOfPass = string.Empty;

                        int p_A0188 = -1;

                        //会签
                        if (MApprove == (int)YesOrNo.Yes && NodeDealType == "审批")
                        {

                            // The A0188 column is copied as strings because DoMApprove takes the
                            // same string array that RDealer.Split produces.
                            string[] mDealer = new string[ds.Tables[0].Rows.Count];
                            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                            {
                                mDealer[i] = ds.Tables[0].Rows[i]["A0188"].ToString();
                            }
                            string TagOfMApp = string.Empty;
                            string rMemoOfPass = string.Empty;
                            DoMApprove(eWorkFlow2, mDealer, PreA0101, TaskMsg, TaskAction, ExeID, NodeCode, PreA0188, StartNodeCode, preApprove,
                                NoticeMsg, ApplyA0188, PastDealer, SamePrevDealerPass, SameBefDealerPass, RecordDealer,
                                FlowTable, KeyField, KeyFieldValue, access, ref rMemoOfPass, out ReFindNodeTag, out Result,
                                ref RDealer, out rNodeCode, out rSelByHandNodeCount);
                            // Returning here skips the trailing-comma trim, because DoMApprove
                            // does not append to RDealer.
                            return;
                        }
                        //非会签
                        else
                        {
                            // After the loop, p_eFlowOnApprove holds the last record that passed
                            // automatically, or null if none did.
                            FlowOnApprove p_eFlowOnApprove = null;
                            foreach (System.Data.DataRow dr in ds.Tables[0].Rows)
                            {
                                FlowOnApprove eFlowOnApprove1 = null;
                                //检查人是否有委托关系
                                string flowType = eWorkFlow2.GetFlowMain(FlowID).FlowType;
                                List<FlowProxy> eFlowProxys = eWorkFlow2.GetFlowProxys(System.Convert.ToInt32(dr["A0188"]), flowType);

                                if (eFlowProxys.Count == 0)
                                {
                                    // Each direct dealer's id is appended as "id,". For example,
                                    // dealers 12 and 34 build "12,34,", and the trim at the end
                                    // shortens it to "12,34".
                                    RDealer += dr["A0188"]?.ToString() + ",";
                                    FlowOnApprove eFlowOnApprove = eWorkFlow2.NewFlowOnApprove(
                                        System.Guid.NewGuid().ToString(), ExeID, NodeCode, dr["A0188"].ToString(),
                                        System.DateTime.Now, ActionType, "由" + PreA0101 + TaskMsg + TaskAction,
                                        StartNodeCode, PreA0188, preApprove, NoticeMsg);

                                    eWorkFlow2.FlowOnApproves.Add(eFlowOnApprove);
                                    eFlowOnApprove1 = eFlowOnApprove;
                                }
                                else
                                {
                                    // When delegates exist, RDealer lists the delegates' ids
                                    // rather than the original employee's.
                                    foreach (FlowProxy eFlowProxy in eFlowProxys)
                                    {
                                        RDealer += eFlowProxy.A0188_2 + ",";
                                        FlowOnApprove eFlowOnApprove = eWorkFlow2.NewFlowOnApprove(
                                            System.Guid.NewGuid().ToString(), ExeID, NodeCode, eFlowProxy.A0188_2.ToString(),
                                            System.DateTime.Now, ActionType, "由" + PreA0101 + TaskMsg + TaskAction,
                                            StartNodeCode, PreA0188, preApprove, NoticeMsg);

                                        eWorkFlow2.FlowOnApproves.Add(eFlowOnApprove);
                                        eFlowOnApprove1 = eFlowOnApprove;
                                    }
                                    // The delegating employee gets only a notice record, so they
                                    // do not hold an approval task of their own.
                                    FlowOnApprove eNoticeApprove = eWorkFlow2.NewFlowOnApprove(
                                        System.Guid.NewGuid().ToString(), ExeID, NodeCode, dr["A0188"].ToString(),
                                        System.DateTime.Now, "通知", "由" + PreA0101 + TaskMsg + ",已委托他人审批",
                                        StartNodeCode, PreA0188, preApprove, NoticeMsg);

                                    eWorkFlow2.FlowOnApproves.Add(eNoticeApprove);
                                }

                                // eFlowOnApprove1 is the last record made for this row, which is
                                // the last delegate's task when delegation applies. DoPassDealer
                                // sets MemoOfPass only when it returns true, so the comment always
                                // describes the rule that matched.
                                if (NodeDealType == "审批" && DoPassDealer(eWorkFlow2, int.Parse(eFlowOnApprove1.Dealer), ApplyA0188, PastDealer, PreA0188, SamePrevDealerPass, ExeID, SameBefDealerPass, RecordDealer, FlowTable, KeyField, KeyFieldValue, access, ref MemoOfPass))
                                {
                                    eFlowOnApprove1.Comment = MemoOfPass;
                                    eFlowOnApprove1.Stat = "通过";
                                    eFlowOnApprove1.ApproveTime = System.DateTime.Now;
                                    p_eFlowOnApprove = eFlowOnApprove1;
                                }
                            }
                            // A single auto-passed record is enough to move on, even when other
                            // dealers on the node still have open tasks.
                            if (p_eFlowOnApprove != null)
                            {
                                // The tag packs ExeID, NodeCode, the pass memo, the approval id
                                // and p_A0188, separated by "|||" and padded with empty fields.
                                if (ReFindNodeTag == "1")
                                {
                                    ReFindNodeTag = string.Format("Sp_FindNode|||{0}|||{1}|||{2}|||{3}|||{4}||||||||||||", ExeID, NodeCode, MemoOfPass, p_eFlowOnApprove.ApproveId, p_A0188);
                                }
                                else
                                {
                                    // Saving first persists the records added above before
                                    // Sp_FindNode continues from the passed record.
                                    eWorkFlow2.Save();
                                    SpFindNode.Sp_FindNode(eWorkFlow2, p_eFlowOnApprove, out Result, out rNodeCode, out RDealer, out rSelByHandNodeCount);
                                }
                            }
                        }

                    }
                }
                //去除最后的分割符
                if (RDealer.Length > 0)
                {
                    RDealer = RDealer.Substring(0, RDealer.Length - 1);
                }
            }
        }

        //判断是否从当前节点转到下一节点
        private static bool ToNextNode(eWorkFlow2 eWorkFlow2, FlowOnApprove preApprove, int flowId,
            string startNodeCode, string KeyField, string KeyFieldValue, THRDAL access)
        {
            //判断是否为汇聚节点
            if (eWorkFlow2.GetFlowNode(flowId, startNodeCode).NodeRelation != "与")
            {
                // Only a start node whose NodeRelation is "与" (and) is held back. Any other
                // relation lets the flow move on at once.
                return true;
            }

            //求同一与连接前节点的审批节点个数
            int countBrotherNode1 = 0;
            // The first count is the number of distinct approval-type node codes among the records
            // returned for the previous approval's id.
            List<FlowOnApprove> eFlowOnApproves = eWorkFlow2.GetFlowOnApprovesNotInChecking(preApprove.ApproveId);
            List<string> BrotherNodeCodes1 = new List<string>();

            eFlowOnApproves.ForEach(t =>
            {
                // A node code seen before is skipped, so several dealers on one node count once.
                if (BrotherNodeCodes1.Contains(t.NodeCode))
                {
                    return;
                }
                else if (eWorkFlow2.GetFlowNode(flowId, t.NodeCode).NodeDealType == "审批")
                {
                    // Nodes of any type other than "审批" are ignored in this count.
                    BrotherNodeCodes1.Add(t.NodeCode);
                    countBrotherNode1++;
                }
            });

            //求经过指定的条件关联可通过与连接前节点的审批节点个数
            int countBrotherNode2 = 0;
            // The flow type supplies the primary table, an optional foreign table and the join
            // text used to test SQL conditions.
            FlowMain eFlowMain = eWorkFlow2.GetFlowMain(flowId);
            FlowType eFlowType = eWorkFlow2.GetFlowType(eFlowMain.FlowType);
            string PriTable = eFlowType.PrimaryTable;
            string ForTable = eFlowType.ForeignTable;
            string JoinKey = eFlowType.JoinKey; //自主添加此参数

            // The second count covers actions leaving the start node whose condition holds for
            // this row and whose end node is an approval node.
            List<FlowAction> eFlowActions = eWorkFlow2.GetFlowActionsByBegin(flowId, startNodeCode);
            eFlowActions.ForEach(flowAction =>
            {
                bool isPass = false;
                if (flowAction.ConditionType == (int)ConditionType.SQL)
                {
                    // An empty SQL condition becomes "1=1", so that action always passes as long
                    // as the key row exists.
                    string strCondition = (string.IsNullOrEmpty(flowAction.Condition) ? "1=1" : flowAction.Condition);
                    // Without both a foreign table and a join, only the primary table is queried.
                    // Otherwise both tables are listed and JoinKey is spliced in as a raw
                    // predicate.
                    if (string.IsNullOrEmpty(ForTable) || string.IsNullOrEmpty(JoinKey))
                    {
                        // For example, with PriTable T and KeyField Id, this builds "Select 1 From
                        // T Where T.Id=@KeyFieldValue And (cond)".
                        string sqlText = "Select 1 From " + PriTable + " Where " + PriTable + "." + KeyField + "=@KeyFieldValue And (" + strCondition + ")";
                        // Any non-null scalar counts as a match. The key value is bound as a
                        // parameter rather than spliced into the text.
                        if (ExecuteScalarByKey(access, sqlText, KeyFieldValue) != null)
                        {
                            isPass = true;
                        }
                    }
                    else
                    {
                        string sqlText = "Select 1 From " + PriTable + "," + ForTable + " Where " + PriTable + "." + KeyField + "=@KeyFieldValue And " + JoinKey + " And (" + strCondition + ")";
                        if (ExecuteScalarByKey(access, sqlText, KeyFieldValue) != null)
                        {
                            isPass = true;
                        }
                    }
                }
                else
                {
                    // Any other condition type is treated as a full SQL statement with text
                    // placeholders.
                    string strJS = flowAction.Condition;
                    // A missing condition always passes.
                    if (string.IsNullOrEmpty(strJS))
                    {
                        isPass = true;
                    }
                    else   //目前的关键字段值总是以字符型传递过来
                    {
                        FlowOnApprove approve = preApprove;
                        // The key value is quote-escaped but still inserted as text. The previous
                        // approval's id and dealer are inserted without quotes.
                        string strFinal = strJS.Replace("[关键字段值]", EscapeSqlValue(KeyFieldValue)).Replace("[前FlowOnApprove.AproveID]", approve.ApproveId.ToString())
                            .Replace("[前FlowOnApprove.Dealer]", approve.Dealer.ToString());

                        // As with SQL conditions, a non-null scalar result counts as the condition
                        // holding.
                        if (access.ExecuteScalar(strFinal) != null)
                        {
                            isPass = true;
                        }
                    }
                }
                if (!isPass)
                {
                    return;
                }
                // Passing actions that end at notice nodes are not counted, which mirrors the
                // first count.
                if (eWorkFlow2.GetFlowNode(flowId, flowAction.End).NodeDealType == "审批")
                    countBrotherNode2++;
            });

            // For example, two distinct approval nodes already holding records, against two
            // passing actions into approval nodes, returns true. One against two returns false.
            return countBrotherNode1 == countBrotherNode2;
        }

        //通过节点计算出审批人,当前可以选择的审批人
        public static DataSet FlowFindDealerByNode(eWorkFlow2 eWorkFlow2, int exeId, string nodeCode)
        {

            // Computes the candidate dealers for a node outside an actual transition. The previous
            // dealer is taken from the node feeding into it, because FindDealer's previous-dealer
            // references need one.
            string FlowTable = string.Empty;
            string KeyField = string.Empty;
            string KeyFieldValue = string.Empty;
            int flowId = 0;
            int ApplyA0188 = 0;
            int DealType = 0;
            string Dealer = string.Empty;

            int PreA0188 = 0;
            // The execution header supplies the same table, key and applicant values that
            // Sp_FindDealer uses.
            FlowExeMain eFlowExeMain = eWorkFlow2.GetFlowExeMain(exeId);
            FlowTable = eFlowExeMain.FlowTable;
            KeyField = eFlowExeMain.KeyField;
            KeyFieldValue = eFlowExeMain.KeyFieldValue;
            flowId = eFlowExeMain.FlowId;
            ApplyA0188 = eFlowExeMain.ApplyA0188;

            FlowNode eFlowNode = eWorkFlow2.GetFlowNode(flowId, nodeCode);
            DealType = eFlowNode.DealType;
            Dealer = eFlowNode.Dealer;

            // Only the first incoming action is consulted, even when several actions lead into the
            // node.
            List<FlowAction> eFlowActions = eWorkFlow2.GetFlowActionsByEnd(flowId, nodeCode);
            if (eFlowActions.Count > 0)
            {
                // If that start node has no approval records yet, PreA0188 stays 0.
                List<FlowOnApprove> eFlowOnApproves0 = eWorkFlow2.GetFlowOnApproves(exeId, eFlowActions[0].Begin);
                if (eFlowOnApproves0.Count > 0)
                {
                    // The first record's dealer is used and must parse as an integer.
                    PreA0188 = int.Parse(eFlowOnApproves0[0].Dealer);
                }
            }
            return FindDealer(eWorkFlow2, DealType, Dealer, PreA0188, flowId, KeyField, KeyFieldValue, FlowTable, ApplyA0188);

        }

        //通过节点类型和公式或SQL查找出人员
        private static DataSet FindDealer(eWorkFlow2 eWorkFlow2, int DealType, string Dealer, int PreA0188, int FlowID, string KeyField,
            string KeyFieldValue, string FlowTable, int ApplyA0188)
        {
            // FindDealer dispatches on DealType. Type 0 is a literal id list, 1 is actor ids, 2 is
            // a WHERE clause on A01, 3 or 5 is a script filling SeleName, and 4 is a relation to a
            // reference person. Types 2 and 4 return the query result directly. Types 0, 1, 3 and
            // 5 pass through GetEmps, which drops unknown ids.
            List<int> tA0188s = new List<int>();

            if (DealType == 0)
            {
                // Empty entries are removed, so "12,,34," yields 12 and 34. A non-numeric entry
                // makes Convert.ToInt32 throw FormatException.
                string[] strs = Dealer.Split(',', StringSplitOptions.RemoveEmptyEntries);
                foreach (string str in strs)
                {
                    tA0188s.Add(System.Convert.ToInt32(str));
                }
                return GetEmps(tA0188s);
            }

            THRDAL access = eWorkFlow2.ReadAccess;

            string findDealerSql;
            if (DealType == 4)
            {
                THRCommand comm = new THRCommand();
                // Dealer must contain at least five "|||"-separated parts, or the indexing below
                // throws IndexOutOfRangeException.
                string[] aCmdPara = Dealer.Split(new string[] { "|||" }, StringSplitOptions.None);
                string relationName = aCmdPara[0];
                string refObject = aCmdPara[1];
                string refField = aCmdPara[2];
                string relation = aCmdPara[3];
                string relationInfo = aCmdPara[4];
                string refObjValue;

                // The reference object chooses whose id anchors the relation: the previous dealer,
                // the row's own A0188, the applicant, or a named column of the flow table.
                if (refObject == "RefObj_PreA0188")
                    refObjValue = PreA0188.ToString();
                else if (refObject == "RefObj_A0188")
                {
                    string sql1;
                    //工作异动需要重新处理,为了统一再使用异动表的A0188字段就不合理，因该使用申请字段
                    if (eWorkFlow2.GetFlowMain(FlowID).FlowType.StartsWith("0302"))
                    {
                        // Flow types starting with "0302" read A0188 from RYTransInstances instead
                        // of the flow table, matched on the same key field.
                        sql1 = "Select A0188 From RYTransInstances Where " + KeyField + "=@KeyFieldValue";
                    }
                    else
                    {
                        sql1 = "Select A0188 From " + FlowTable + " Where " + KeyField + "=@KeyFieldValue";
                    }
                    refObjValue = ExecuteScalarByKey(access, sql1, KeyFieldValue).ToString();
                }
                else if (refObject == "RefObj_ApplyA0188")
                    refObjValue = ApplyA0188.ToString();
                else
                {
                    // Any other reference object is taken as a column name, read from the flow
                    // table row selected by the key.
                    string sql1 = "select " + refField + " from " + FlowTable + " where " + KeyField + "=@KeyFieldValue";
                    refObjValue = ExecuteScalarByKey(access, sql1, KeyFieldValue).ToString();
                }
                refObjValue = refObjValue.Trim('\'');   //可通过"[关键字段值]"字符串的转换保证非数字按字符类型

                // The reference value is always bound as a string parameter, whatever its source.
                comm.Parameters.Add("@RefObject", SqlDbType.VarChar).Value = refObjValue;
                // The superior query returns employees whose E01 unit belongs to the BM_GW node
                // that is the parent of the reference person's node. The results are limited to
                // the A0191 values listed in the OnLineA0191 parameter.
                if (relation == "Relation_SuperiorA0188")
                    findDealerSql = "Select A01.a0188,A01.a0101 From A01,A01 ca, E01 ce,E01 pe, BM_GW pb,BM_GW cb Where A01.e0101=pe.E0101 And pe.BM0000=pb.BM0000 And pb.BM0000=cb.ParentBM And cb.BM0000=ce.BM0000 And ce.E0101=ca.E0101 And ca.A0188=@RefObject And A01.A0191 In(" + WebParams.GetParamValueByName("OnLineA0191") + ")";
                else if (relation == "Relation_BossE0101")
                    findDealerSql = "Select A01.a0188,A01.a0101 From A01 Where E0101 In (Select B01.BOSSE0101 From B01, A01 Where B01.Dept_Code=A01.Dept_Code AND A01.A0188=@RefObject) And A01.A0191 In(" + WebParams.GetParamValueByName("OnLineA0191") + ")";
                else if (relation == "Relation_BossA0188")
                    findDealerSql = "Select A01.A0188,A01.A0101 From A01 Where A0188 = (Select B01.BossA0188 From B01,A01 Where B01.Dept_Code=A01.Dept_Code And A01.A0188=@RefObject)";
                else if (relation == "Relation_A0188")
                    findDealerSql = "Select A01.A0188,A01.A0101 From A01 Where A0188=@RefObject";
                else if (relation == "Relation_WebEmpBoss")
                {
                    // This returns the approvers recorded for the reference person in WebEmpBoss
                    // whose ApprovalRoles equals relationInfo, which is bound as a string of at
                    // most 20 characters.
                    findDealerSql = "Select A01.A0188,A01.A0101 From A01,WebEmpBoss Where WebEmpBoss.Approver=A01.A0188 And WebEmpBoss.ApprovalRoles=@RelationInfo And WebEmpBoss.A0188=@RefObject";
                    comm.Parameters.Add("@RelationInfo", SqlDbType.VarChar, 20).Value = relationInfo;
                }
                else    //eRelation == "Relation_UserDefined"
                {
                    // relationInfo must split on "||" into table, filter field and related field.
                    // The related field holds a comma-separated list of employee ids.
                    string[] strFindInfo = relationInfo.Split(new string[] { "||" }, StringSplitOptions.RemoveEmptyEntries);
                    string tableName = strFindInfo[0];
                    string filterField = strFindInfo[1];
                    string relaField = strFindInfo[2];
                    // The name column gets the employee's trimmed A0190 appended in braces, giving
                    // "<name>{<A0190>}".
                    findDealerSql = "SELECT a01Original.a0188,CONCAT(a01Original.a0101,'{',RTRIM(a01Original.a0190),'}') as A0101 FROM a01 a01Original," + tableName;
                    if (THRDAL.DBType == DBType.MySql)
                    {
                        // Both the list and the id are wrapped in commas before searching. For
                        // example, ",3,17,42," contains ",17,", so employee 17 matches, while
                        // ",4," is not found and employee 4 does not.
                        findDealerSql = findDealerSql + " WHERE instr(CONCAT(',',Cast(" + tableName + "." + relaField + " As char),','),CONCAT(',',Cast(a01Original.a0188 As char),','))>0 and "
                            + tableName + "." + filterField + "=@RefObject";
                    }
                    else
                    {
                        findDealerSql = findDealerSql + " WHERE CharIndex(','+Cast(a01Original.a0188 As Varchar(2000))+',', ','+Cast(" + tableName + "." + relaField + " As Varchar(2000))+',')>0 and "
                            + tableName + "." + filterField + "=@RefObject";
                    }
                }
                // The chosen query runs with the parameters added above, and its rows return
                // as-is, without deduplication or the DEmp lookup.
                comm.CommandText = findDealerSql;
                DataSet eDataSet = access.ExecuteWithQuery(comm);
                return eDataSet;
            }
            else if (DealType == 1)
            {
                // Dealer is spliced in as a comma list of actor ids. Each employee assigned to any
                // of those actors is returned once.
                findDealerSql = "Select A0188 From WebActorAssign Where WebActorAssign.ActorId In(" + Dealer + ")";
                return GetEmps(access, findDealerSql);
            }
            else if (DealType == 2)
            {
                // Dealer is used verbatim as the WHERE clause, and the result is returned without
                // deduplication.
                findDealerSql = "Select A0188,A0101 From A01 Where " + Dealer;
                DataSet eDataSet = access.ExecuteWithQuery(findDealerSql);
                return eDataSet;
            }
            else             //DealType == 3 或DealType == 5
            {
                // A script containing the exact phrase "INSERT INTO SELENAME(A0188)" is treated as
                // a plain select once that phrase is removed.
                int iPos = Dealer.ToUpper().IndexOf("INSERT INTO SELENAME(A0188)");
                if (iPos != -1)
                {
                    // The 27 skipped characters are the length of that phrase. For example,
                    // "Insert Into SeleName(A0188) Select A0188 From T Where K=[关键字段值]" becomes "
                    // Select A0188 From T Where K='v'".
                    findDealerSql = Dealer.Substring(0, iPos) + Dealer.Substring(iPos + 27);
                    findDealerSql = findDealerSql.Replace("[关键字段值]", "'" + EscapeSqlValue(KeyFieldValue) + "'");
                }
                else
                {
                    // Otherwise, SeleName is redirected to a temporary table #A01, which is
                    // created first and read back at the end of the script.
                    string TempTableNameWithQuot = (THRDAL.DBType == DBType.MySql ? "`#A01`" : "#A01");
                    string TempTableSentence = (THRDAL.DBType == DBType.MySql ? "Create temporary Table " + TempTableNameWithQuot + "(A0188 int);" : "Create Table " + TempTableNameWithQuot + "(A0188 int);");
                    int iPos1 = Dealer.ToUpper().IndexOf("SELENAME");
                    // The 8 skipped characters are the length of "SeleName". Dealer must contain
                    // that word, or IndexOf returns -1 and Substring throws
                    // ArgumentOutOfRangeException.
                    string newDealer = Dealer.Substring(0, iPos1) + TempTableNameWithQuot + Dealer.Substring(iPos1 + 8);
                    // For example, on SQL Server "Insert Into SeleName Select A0188 From T"
                    // becomes "Create Table #A01(A0188 int);Insert Into #A01 Select A0188 From
                    // T;Select A0188 From #A01;".
                    findDealerSql = TempTableSentence +
                        newDealer.Replace("[关键字段值]", "'" + EscapeSqlValue(KeyFieldValue) + "'") + ";Select A0188 From " + TempTableNameWithQuot + ";";
                }

                return GetEmps(access, findDealerSql);
            }
        }

        private static object ExecuteScalarByKey(THRDAL access, string sqlText, string keyFieldValue)
        {
            THRCommand comm = new THRCommand(sqlText);
            comm.Parameters.Add("@KeyFieldValue", SqlDbType.VarChar).Value = keyFieldValue ?? string.Empty;
            return access.ExecuteScalar(comm);
        }

        /// <summary>
        /// Prepares a value for insertion between single quotes. Null comes back unchanged.
        /// </summary>
        private static string EscapeSqlValue(string value)
        {
            if (value == null)
            {
                return null;
            }
            // On MySQL, backslashes are doubled first. Quotes are then doubled for every database,
            // so "a\b'c" becomes "a\\b''c" on MySQL and "a\b''c" elsewhere.
            string escaped = (THRDAL.DBType == DBType.MySql ? value.Replace("\\", "\\\\") : value);
            return escaped.Replace("'", "''");
        }

        /// <summary>
        /// Reads the first column of the query as employee ids. Blank or null values are skipped,
        /// and repeated ids are kept once in first-seen order, so rows 5, 3, 5 and null give [5,
        /// 3].
        /// </summary>
        private static DataSet GetEmps(THRDAL access, string findDealerSql)
        {
            List<int> a0188s = new List<int>();
            DataSet ds = access.ExecuteWithQuery(findDealerSql);
            if (ds != null)
            {
                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    // A DBNull cell turns into an empty string here and is skipped. A non-numeric
                    // value makes Convert.ToInt32 throw FormatException.
                    if (!string.IsNullOrEmpty(dr[0].ToString()))
                    {
                        int a0188 = System.Convert.ToInt32(dr[0]);
                        if (!a0188s.Contains(a0188))
                        {
                            a0188s.Add(a0188);
                        }
                    }
                }
            }
            // A null DataSet leaves the list empty, so the result is an empty table rather than
            // null.
            return GetEmps(a0188s);
        }

        /// <summary>
        /// Builds a single-table DataSet with columns A0188 and A0101, in list order, so callers
        /// see the same shape whatever DealType produced the ids.
        /// </summary>
        private static DataSet GetEmps(List<int> a0188s)
        {
            DataTable dt = new DataTable();
            dt.Columns.Add("A0188", typeof(int));
            dt.Columns.Add("A0101", typeof(string));
            foreach (int a0188 in a0188s)
            {
                // Ids for which DEmp.GetEmp returns null are dropped silently.
                DEmp emp = DEmp.GetEmp(a0188);
                if (emp != null)
                {
                    DataRow dr = dt.NewRow();
                    dr["A0188"] = emp.A0188;
                    dr["A0101"] = emp.A0101;
                    dt.Rows.Add(dr);
                }
            }
            return new DataSet() { Tables = { dt } };
        }

        //如果审批人就是申请人或本人已审批过，则自动通过
        private static void DoMApprove(eWorkFlow2 eWorkFlow2, string[] RDealers, string PreA0101, string PreActionType, string TaskMsg, int ExeID,
            string NodeCode, int PreA0188, string StartNodeCode, FlowOnApprove PreApprove, string NoticeMsg, int ApplyA0188,
            string PastDealer, string SamePrevDealerPass, string SameBefDealerPass, string RecordDealer, string FlowTable, string KeyField, string KeyFieldValue, THRDAL access, ref string MemoOfPass,
            out string ReFindNodeTag, out int Result, ref string RDealer, out string rNodeCode, out int rSelByHandNodeCount)
        {
            // Creates one task per dealer on a countersigned node, all sharing one MApproveId and
            // numbered 1, 2 and so on in list order. The flow moves on only when every dealer was
            // auto-passed. With three dealers where two pass, the count is 2 against 3, so Result
            // stays 0.
            Result = 0;
            ReFindNodeTag = string.Empty;   //是否需要重新查找节点
            rNodeCode = string.Empty;           //当ReFindNode为true时返回的节点代码
            rSelByHandNodeCount = 0;

            string ActionType = "审批中";
            // A single countersign id generated for this execution groups all the tasks created in
            // this call.
            int MapproveId = eWorkFlow2.GenMAppoveId(ExeID);
            int orderInChecking = 1;
            int oAppPasCount = 0;
            FlowOnApprove p_eFlowOnApprove = null;
            foreach (string tDealer in RDealers)
            {
                // With the argument order used by Sp_FindDealer, this produces the same "由<name>…"
                // message as ordinary tasks.
                string Info = "由" + PreA0101 + PreActionType + TaskMsg;
                FlowOnApprove eFlowOnApprove = eWorkFlow2.NewFlowOnApprove(
                    System.Guid.NewGuid().ToString(), ExeID, NodeCode, tDealer,
                    System.DateTime.Now, ActionType, Info, StartNodeCode,
                    PreA0188, PreApprove, NoticeMsg, orderInChecking);
                eWorkFlow2.FlowOnApproves.Add(eFlowOnApprove);
                int iA0188 = int.Parse(tDealer);
                // MemoOfPass is shared across the loop. Each passing dealer overwrites it just
                // before it is copied into that dealer's comment.
                if (DoPassDealer(eWorkFlow2, iA0188, ApplyA0188, PastDealer, PreA0188, SamePrevDealerPass, ExeID, SameBefDealerPass, RecordDealer, FlowTable, KeyField, KeyFieldValue, access, ref MemoOfPass))
                {
                    eFlowOnApprove.Comment = MemoOfPass;
                    eFlowOnApprove.Stat = "通过";
                    eFlowOnApprove.ApproveTime = System.DateTime.Now;
                    oAppPasCount += 1;   //审批未通过之外的数量
                }
                // Each task gets the group id and is reset to the initial data state after
                // creation.
                eFlowOnApprove.MApproveId = MapproveId;
                eFlowOnApprove.DataState = (int)DataStateType.Initial;
                p_eFlowOnApprove = eFlowOnApprove;
                orderInChecking++;
                // Once a task is created and still reads "审批中", every later dealer is created with
                // "等待" (waiting), which makes the countersign sequential.
                if (eFlowOnApprove.Stat == "审批中")
                {
                    ActionType = "等待";
                }
            }
            // This holds only when every dealer passed automatically, and it never holds for an
            // empty dealer list.
            if (oAppPasCount == RDealers.Length && p_eFlowOnApprove != null)
            {
                Result = 1;
                // The tag records the last task's approval id and dealer in the same "|||" layout
                // that Sp_FindDealer uses.
                if (ReFindNodeTag == "1")
                {
                    ReFindNodeTag = string.Format("Sp_FindNode|||{0}|||{1}|||{2}|||{3}|||{4}||||||||||||", ExeID, NodeCode, MemoOfPass, p_eFlowOnApprove.ApproveId, p_eFlowOnApprove.Dealer);
                }
                else
                {
                    // The last auto-passed task is saved and becomes the starting point for
                    // finding the next node. Sp_FindNode's outputs replace Result and the other
                    // outputs.
                    eWorkFlow2.Save();
                    SpFindNode.Sp_FindNode(eWorkFlow2, p_eFlowOnApprove, out Result, out rNodeCode, out RDealer, out rSelByHandNodeCount);
                }
            }
        }


        //判断传来的工号是否可以自动通过
        private static bool DoPassDealer(eWorkFlow2 eWorkFlow2, int A0188, int ApplyA0188, string PastDealer, int PreA0188, string SamePrevDealerPass,
            int ExeID, string SameBefDealerPass, string RecordDealer, string FlowTable, string KeyField, string KeyFieldValue, THRDAL access, ref string MemoOfPass)
        {
            #region 如果审批人就是申请人，则自动通过
            // The rules are checked in a fixed order: applicant, previous dealer, earlier
            // appearance in this execution, then the stored record field. The first rule that
            // matches sets MemoOfPass and returns true. When none matches, MemoOfPass is left
            // untouched.
            if (A0188 == ApplyA0188 && PastDealer == "是")
            {
                MemoOfPass = "审批人与提交人相同，直接通过";
                return true;
            }
            #endregion

            #region  如果审批人就是上一节点审批人，则自动通过
            // This applies only when the node's SamePrevDealerPass flag is "是".
            if (A0188 == PreA0188 && SamePrevDealerPass == "是")
            {
                MemoOfPass = "上一节点审批人相同跳过";
                return true;
            }
            #endregion

            #region 如果审批人在本流程曾出现过，则自动通过
            //在前面的FlowOnApprove已经通过，或者在当前节点已送审
            bool BoPast = (eWorkFlow2.GetFlowOnApproves(ExeID, A0188)
                .FindIndex(t => t.Stat == "通过" || t.Stat == "审批中") != -1);
            // BoPast counts records for this execution and person with Stat "通过" (passed) or "审批中"
            // (in approval). This includes tasks just added to the collection, if
            // GetFlowOnApproves includes them. The `&` means the lookup above runs whatever the
            // flag is.
            if (SameBefDealerPass == "是" & BoPast)
            {
                MemoOfPass = "审批人已在流程中出现跳过";
                return true;
            }
            #endregion

            #region 如果审批人与已经存储的申请人字段相同，则自动通过

            // This compares the dealer with the A0188 stored in the business row itself.
            if (RecordDealer == "是")
            {
                string PriTable = eWorkFlow2.GetFlowTable(FlowTable);  //从工资那里过来的要去掉前缀
                string ForTable = FlowTable;

                // The query runs only when the column list of the table returned by GetFlowTable
                // includes an A0188 field. It then reads from FlowTable as given.
                if (HrWebColumns.GetFeild(PriTable, "A0188") != null)
                {
                    THRCommand comm = new THRCommand(
                        "Select A0188 From " + ForTable + " Where " + KeyField + "=@KeyFieldValue");
                    comm.Parameters.Add("@KeyFieldValue", SqlDbType.VarChar, 50).Value = KeyFieldValue;
                    object oA0188 = access.ExecuteScalar(comm);
                    // DBNull never matches. If ExecuteScalar returns null, Convert.ToInt32 yields
                    // 0, so that case matches only a dealer id of 0.
                    if (oA0188 != DBNull.Value && A0188 == System.Convert.ToInt32(oA0188))
                    {
                        MemoOfPass = "审批人与申请人相同，直接通过";
                        return true;
                    }
                }
            }

            #endregion
            return false;
        }
    }
}
