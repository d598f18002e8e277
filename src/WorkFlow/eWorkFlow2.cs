/*
 * Serves as the data layer and entry point of the second workflow engine. Operations such as
 * flowApply, FindNode, FlowRefuse, FlowCancle and FindDealer pass this object to the Sp* step
 * classes, which read records through the Get* methods and build new ones through the New*
 * factories. The three lists act as an identity map: a record already loaded in this operation is
 * returned from memory, so changes made by one step are seen by the next. Most operations then
 * call Save to write the listed records back. Errors are logged to WorkFlowErrorLog and reported
 * as OpError (-2), and the shared ReadAccess connection is closed at the end.
 */
using System;
using System.Collections.Generic;
using System.Data;
using MyHRDAL;
using TelleLia.Emp;

namespace TelleLia.WorkFlow
{
    /// <summary>
    /// 第二版工作流引擎(WebParams eWorkFlowVersion=2)：流程逻辑在Sp*类里，本类为它们提供
    /// 流程表的读取、新记录的工厂和待保存的记录列表(FlowExeMains/FlowOnApproves/FlowWaitSelDealers)，
    /// Save()把列表里有变更的记录写回数据库。同一记录在一次操作中只读入一次，之后都用内存中的对象。
    /// </summary>
    public class eWorkFlow2
    {
        /// <summary>
        /// In this class it is only passed on to the first-version eWorkFlow in FlowOverEvent.
        /// </summary>
        protected object FPage;
        /// <summary>
        /// The current user's A0188, set by the constructor; FlowOverEvent passes it back as a
        /// string to eWorkFlow.
        /// </summary>
        protected int IntA0188 = -1;
        /// 累计需手工选择审批人的节点个数
        public int IntSelDealerNodeCount;
        /// <summary>
        /// Holds the exception from the last failed operation; a later successful operation does
        /// not clear it.
        /// </summary>
        public Exception LastException;
        /// <summary>
        /// Only the value RYYW changes behavior, in FlowOverEvent; any other value, including the
        /// default empty string, makes it return true at once.
        /// </summary>
        public string BussinessType = string.Empty;

        /// <summary>
        /// Records loaded or registered during this engine's life; Save walks these lists, so a
        /// record must be in them to be written.
        /// </summary>
        public List<FlowExeMain> FlowExeMains = new List<FlowExeMain>();
        public List<FlowOnApprove> FlowOnApproves = new List<FlowOnApprove>();
        public List<FlowWaitSelDealer> FlowWaitSelDealers = new List<FlowWaitSelDealer>();

        private THRDAL _readAccess;
        /// 各Sp*类共用的读取连接
        public THRDAL ReadAccess
        {
            // Created on first use and then reused; FlowApply and OpError close it at the end of
            // an operation but keep the same object.
            get { return _readAccess ?? (_readAccess = new THRDAL()); }
        }

        /// <summary>
        /// int.Parse throws FormatException when userA0188 is not an integer, so construction fails
        /// before any workflow call.
        /// </summary>
        public eWorkFlow2(object aPage, string userA0188)
        {
            FPage = aPage;
            IntA0188 = int.Parse(userA0188);
        }

        #region 保存
        /// <summary>
        /// 保存所有有变更的流程记录；出错时抛出数据层的异常
        /// </summary>
        public void Save()
        {
            // One data-access object serves all three lists, written in order: execution records,
            // approval records, then pending dealer selections. A Save that returns false without
            // a LastException is passed over. One that sets LastException stops the loop and
            // rethrows, so later records are not saved in this call.
            using (THRDAL access = new THRDAL())
            {
                foreach (FlowExeMain item in FlowExeMains)
                    if (!item.Save(access) && access.LastException != null) throw access.LastException;
                foreach (FlowOnApprove item in FlowOnApproves)
                    if (!item.Save(access) && access.LastException != null) throw access.LastException;
                foreach (FlowWaitSelDealer item in FlowWaitSelDealers)
                    if (!item.Save(access) && access.LastException != null) throw access.LastException;
            }
        }
        #endregion

        #region 审批申请
        public int flowApply(string FlowTitle, string ApplyA0188, string ApplyTime, string Memo, string FlowTable, string KeyField, string KeyFieldValue)
        {
            // Defaults: exeId "0", which starts a new execution record, and browse device "01".
            return flowApply(FlowTitle, ApplyA0188, ApplyTime, Memo, FlowTable, KeyField, KeyFieldValue, "0", "01");
        }

        /// 与flowApply相同(第一版引擎的flowApplyM也与flowApply相同)
        public int flowApplyM(string FlowTitle, string ApplyA0188, string ApplyTime, string Memo, string FlowTable, string KeyField, string KeyFieldValue)
        {
            return flowApply(FlowTitle, ApplyA0188, ApplyTime, Memo, FlowTable, KeyField, KeyFieldValue);
        }

        public int flowApply(string FlowTitle, string ApplyA0188, string ApplyTime, string Memo, string FlowTable, string KeyField, string KeyFieldValue, string strExtId)
        {
            return flowApply(FlowTitle, ApplyA0188, ApplyTime, Memo, FlowTable, KeyField, KeyFieldValue, strExtId, "01");
        }

        public int flowApply(string FlowTitle, string ApplyA0188, string ApplyTime, string Memo, string FlowTable, string KeyField, string KeyFieldValue, string strExtId, string browseDevice)
        {
            // This overload discards the flow id, node code and dealer outputs; only the result
            // code comes back.
            string flowId = string.Empty;
            string nodeCode = string.Empty;
            string dealer = string.Empty;
            return FlowApply(FlowTitle, ApplyA0188, ApplyTime, Memo, FlowTable, KeyField, KeyFieldValue, browseDevice, ref strExtId, ref flowId, ref nodeCode, ref dealer);
        }

        /// <summary>
        /// 审批申请；exeId为"0"时新建流程执行记录
        /// </summary>
        /// <returns>Sp_FlowApply的结果；流程结束事件失败时为-1，出错时为OpError</returns>
        protected virtual int FlowApply(string flowTile, string applyA0188, string applyTime, string memo, string flowTable,
            string keyField, string keyFieldValue, string browseDevice, ref string exeId, ref string flowId, ref string nodeCode, ref string dealer)
        {
            int Result;
            // This parse runs before the try, so a non-numeric exeId throws to the caller instead
            // of being logged and returned as OpError.
            int exeIdInt = int.Parse(exeId);
            int intFlowId;
            try
            {
                int tmpRSelByHandNodeCount;
                SpFlowApply.Sp_FlowApply(this, flowTile, int.Parse(applyA0188), Convert.ToDateTime(applyTime),
                    memo, flowTable, keyField, keyFieldValue, out Result, ref exeIdInt,
                    out intFlowId, out nodeCode, out dealer, out tmpRSelByHandNodeCount, browseDevice);
                // Save runs before the ref outputs are copied back. If it throws, the caller's
                // exeId and flowId keep their input values and the method returns OpError.
                Save();
                exeId = exeIdInt.ToString();
                flowId = intFlowId.ToString();
                IntSelDealerNodeCount += tmpRSelByHandNodeCount;
                // A finished RYYW flow whose closing event fails is reported as -1 instead of 1;
                // if the event threw, its exception is in LastException.
                if (Result == (int)WorkFlowResult.FlowOver && !FlowOverEvent(exeId))
                {
                    Result = -1;
                }
                return Result;
            }
            catch (Exception e)
            {
                LastException = e;
                // This catch logs directly instead of going through OpError; the finally block
                // still closes ReadAccess.
                LogError("eWorkFlow2.Sp_FlowApply", string.Format("SpFlowApply.Sp_FlowApply(this, {0}, {1}, {2}, {3}, {4}, {5}, {6}, {7})",
                    flowTile, applyA0188, applyTime, memo, flowTable, keyField, keyFieldValue, exeIdInt), e.ToString());
                return (int)WorkFlowResult.OpError;
            }
            finally
            {
                ReadAccess.Close();
            }
        }
        #endregion

        #region 审批、驳回、撤销、选人、强行通过、换人
        /// <summary>
        /// 审批通过approveId，流转到下一节点
        /// </summary>
        public int FindNode(int exeId, string nodeCode, string memo, int approveId, string dealerA0188, ref string nextNodeCode, ref string nextDealer, string browseDevice = "01")
        {
            try
            {
                // Throws when the approval record doesn't exist; the catch turns that into
                // OpError.
                FlowOnApprove approve = GetExistingFlowOnApprove(approveId);
                approve.Comment = memo;
                approve.BrowseDevice = browseDevice;
                // Marking the record Changed lets Save write the new comment and device even if
                // the step leaves the record untouched.
                approve.DataState = (int)DataStateEnum.Changed;
                int result, selByHandNodeCount;
                SpFindNode.Sp_FindNode(this, approve, out result, out nextNodeCode, out nextDealer, out selByHandNodeCount);
                Save();
                IntSelDealerNodeCount += selByHandNodeCount;
                // Unlike FlowApply, the result stays 1 here even if FlowOverEvent returns false;
                // only LastException shows an exception from the closing event.
                if (result == (int)WorkFlowResult.FlowOver)
                {
                    FlowOverEvent(exeId.ToString());
                }
                return result;
            }
            catch (Exception e)
            {
                return OpError("eWorkFlow2.FindNode", string.Format("SpFindNode.Sp_FindNode({0},{1},{2},{3})", exeId, nodeCode, approveId, dealerA0188), e);
            }
        }

        /// <summary>
        /// 驳回approveId，退回到节点nextNodeCode
        /// </summary>
        public int FlowRefuse(string exeId, string nodeCode, string memo, int approveId, string dealerA0188, ref string nextNodeCode, ref string nextDealer, string browseDevice = "01")
        {
            try
            {
                int result, selByHandNodeCount;
                // nextNodeCode is passed in as the return target rather than filled in, and
                // selByHandNodeCount is not added to IntSelDealerNodeCount.
                SpFlowRefuse.Sp_FlowRefuse(this, int.Parse(exeId), nodeCode, memo, GetExistingFlowOnApprove(approveId), int.Parse(dealerA0188),
                    out result, nextNodeCode, out nextDealer, out selByHandNodeCount, browseDevice);
                Save();
                return result;
            }
            catch (Exception e)
            {
                return OpError("eWorkFlow2.FlowRefuse", string.Format("SpFlowRefuse.Sp_FlowRefuse({0},{1},{2},{3},{4})", exeId, nodeCode, approveId, dealerA0188, nextNodeCode), e);
            }
        }

        /// <summary>
        /// 撤销流程
        /// </summary>
        public int FlowCancle(int approveId, string comment, int dealer, bool cancelByApply, string browseDevice = "01")
        {
            try
            {
                // Called to check that the record exists and to load it into FlowOnApproves before
                // the step looks it up by id; the returned object isn't needed here.
                GetExistingFlowOnApprove(approveId);
                SpFlowCancle.Sp_FlowCancle(this, approveId, comment, dealer, cancelByApply, browseDevice);
                Save();
                // Success here is always 1; failures come back as OpError (-2).
                return 1;
            }
            catch (Exception e)
            {
                return OpError("eWorkFlow2.FlowCancle", string.Format("Sp_FlowCancle({0},{1},{2})", approveId, dealer, cancelByApply), e);
            }
        }

        /// <summary>
        /// 为节点nodeCode查找(或按nextDealer指定)审批人；approveId为空时取startNodeCode上preA0188的审批记录
        /// </summary>
        public int FindDealer(int? approveId, string exeId, string nodeCode, string startNodeCode, string preA0188, ref string nextDealer)
        {
            try
            {
                FlowOnApprove preApprove;
                // With approveId, the record is fetched without the existence check. Without it,
                // the previous approval on startNodeCode is chosen: the last one of preA0188 still
                // waiting for a dealer choice, else the last one of preA0188 of any state, else
                // null.
                if (approveId.HasValue)
                {
                    preApprove = GetFlowOnApprove(approveId.Value);
                }
                else
                {
                    List<FlowOnApprove> approves = GetFlowOnApproves(int.Parse(exeId), startNodeCode);
                    preApprove = approves.FindLast(t => t.Dealer == preA0188 && t.Stat == "待选审批人") ?? approves.FindLast(t => t.Dealer == preA0188);
                }
                int result, selByHandNodeCount;
                string reFindNodeTag, rNodeCode;
                // A null nextDealer is sent as empty; reFindNodeTag and rNodeCode are not used
                // after the step.
                string dealer = nextDealer ?? string.Empty;
                SpFindDealer.Sp_FindDealer(this, preApprove, nodeCode, out result, ref dealer, out reFindNodeTag, out rNodeCode, out selByHandNodeCount);
                Save();
                nextDealer = dealer;
                IntSelDealerNodeCount += selByHandNodeCount;
                return result;
            }
            catch (Exception e)
            {
                return OpError("eWorkFlow2.FindDealer", string.Format("SpFindDealer.Sp_FindDealer({0},{1},{2},{3},{4},{5})", approveId, exeId, nodeCode, startNodeCode, preA0188, nextDealer), e);
            }
        }

        /// <summary>
        /// 管理员强行通过
        /// </summary>
        public void FlowGrantByAdmin(int ExeID, string Msg, string Dealer)
        {
            try
            {
                // This wrapper calls no Save. Because it returns nothing, errors are only logged
                // and kept in LastException.
                SpFlowGrantByAdmin.FlowGrantByAdmin(this, ExeID, Msg, Dealer);
            }
            catch (Exception e)
            {
                OpError("eWorkFlow2.FlowGrantByAdmin", string.Format("SpFlowGrantByAdmin.FlowGrantByAdmin({0},{1},{2})", ExeID, Msg, Dealer), e);
            }
        }

        /// <summary>
        /// 把节点NodeCode改由Dealer审批
        /// </summary>
        public void FlowChangeDealer(int ExeID, string NodeCode, string Dealer, int WhoChange)
        {
            try
            {
                // As with FlowGrantByAdmin, no Save is called here and errors only reach the log
                // and LastException.
                SpFlowChangeDealer.FlowChangeDealer(this, ExeID, NodeCode, Dealer, WhoChange);
            }
            catch (Exception e)
            {
                OpError("eWorkFlow2.FlowChangeDealer", string.Format("SpFlowChangeDealer.FlowChangeDealer({0},{1},{2},{3})", ExeID, NodeCode, Dealer, WhoChange), e);
            }
        }

        /// <summary>
        /// 流程结束时系统触发执行的事件：人员业务变动(BussinessType为RYYW)的流程结束时关闭其变动实例；
        /// 其它业务的结束处理是流程类型的审批通过SQL/存储过程，已在Sp_FlowApproved中执行
        /// </summary>
        public bool FlowOverEvent(string strExeId)
        {
            // Returns true at once for non-RYYW flows, so the result can only signal a failure for
            // personnel-change flows.
            if (BussinessType != "RYYW")
            {
                return true;
            }
            try
            {
                // GetFlowExeMain returns the in-memory record when the step loaded it, so Flag
                // reflects what that step set.
                FlowExeMain flowExeMain = GetFlowExeMain(int.Parse(strExeId));
                // 会签转给下一审批人时结果也是1，只有流程已通过才关闭
                if (flowExeMain.Flag != "通过")
                {
                    return true;
                }
                // Hands KeyFieldValue to the first-version engine as the change instance id. A
                // failed int.Parse lands in the catch and yields false.
                return new eWorkFlow(FPage, IntA0188.ToString()).RyTranOver(int.Parse(flowExeMain.KeyFieldValue));
            }
            catch (Exception e)
            {
                LastException = e;
                return false;
            }
        }

        /// 审批、驳回、撤销的审批记录须已存在
        private FlowOnApprove GetExistingFlowOnApprove(int approveId)
        {
            // An ApproveId of 0 on the returned object is taken to mean no row exists for the id.
            FlowOnApprove approve = GetFlowOnApprove(approveId);
            if (approve.ApproveId == 0)
            {
                // Removing the placeholder keeps it out of the list Save walks.
                FlowOnApproves.Remove(approve);
                throw new Exception("不存在ApproveId为" + approveId + "的审批记录！");
            }
            return approve;
        }

        /// <summary>
        /// Shared catch handler: records the exception, logs it, closes the read connection and
        /// returns -2.
        /// </summary>
        private int OpError(string opToken, string sql, Exception e)
        {
            LastException = e;
            LogError(opToken, sql, e.ToString());
            ReadAccess.Close();
            return (int)WorkFlowResult.OpError;
        }

        /// <summary>
        /// 记录错误操作
        /// </summary>
        protected virtual void LogError(string opToken, string sql, string errorMsg)
        {
            // Uses its own data-access object, separate from ReadAccess and from Save's. If this
            // insert throws, the exception escapes from the caller's catch block.
            THRDAL access = new THRDAL();
            // GetDate() stamps the log with the database server's time.
            THRCommand command = new THRCommand("Insert Into WorkFlowErrorLog(OpToken,WorkFlowErrorLog.Sql,ErrorMsg,LogTime)Values(@OpToken,@Sql,@ErrorMsg,GetDate())");
            command.Parameters.Add("@OpToken", SqlDbType.VarChar, 50).Value = opToken;
            command.Parameters.Add("@Sql", SqlDbType.VarChar, 8000).Value = sql;
            command.Parameters.Add("@ErrorMsg", SqlDbType.VarChar, 8000).Value = errorMsg;
            access.ExecuteNonQuery(command);
            access.Close();
        }
        #endregion

        #region 读取(已读入的记录用内存中的对象)
        public virtual FlowExeMain GetFlowExeMain(int exeId)
        {
            // An exeId already in the list is returned as is, so repeated calls in one operation
            // share one object and its unsaved changes.
            FlowExeMain flowExeMain = FlowExeMains.Find(t => t.ExeId == exeId);
            if (flowExeMain == null)
            {
                flowExeMain = new FlowExeMain(exeId);
                FlowExeMains.Add(flowExeMain);
            }
            return flowExeMain;
        }

        public virtual FlowExeMain GetFlowExeMainByParentExeId(int parentExeId)
        {
            // Matches on ParentExeId among held records first; otherwise the result of
            // GetByParentExeId is registered.
            FlowExeMain flowExeMain = FlowExeMains.Find(t => t.ParentExeId == parentExeId);
            if (flowExeMain == null)
            {
                flowExeMain = FlowExeMain.GetByParentExeId(parentExeId);
                FlowExeMains.Add(flowExeMain);
            }
            return flowExeMain;
        }

        public virtual FlowOnApprove GetFlowOnApprove(int approveId)
        {
            FlowOnApprove flowOnApprove = FlowOnApproves.Find(t => t.ApproveId == approveId);
            if (flowOnApprove == null)
            {
                // For an unknown id the constructed object is still registered;
                // GetExistingFlowOnApprove rejects and removes it when its ApproveId is 0.
                flowOnApprove = new FlowOnApprove(approveId);
                FlowOnApproves.Add(flowOnApprove);
            }
            return flowOnApprove;
        }

        public virtual List<FlowOnApprove> GetFlowOnApproves(int exeId, int dealer)
        {
            // Each query overload routes its rows through the identity-map helper, so held objects
            // replace fresh copies.
            return GetFlowOnApproves(FlowOnApprove.GetFlowOnApproves(exeId, dealer));
        }

        public virtual List<FlowOnApprove> GetFlowOnApproves(int exeId, int mApproveId, int mOrder)
        {
            return GetFlowOnApproves(FlowOnApprove.GetFlowOnApproves(exeId, mApproveId, mOrder));
        }

        public virtual List<FlowOnApprove> GetFlowOnApproves(int exeId, string nodeCode)
        {
            return GetFlowOnApproves(FlowOnApprove.GetFlowOnApproves(exeId, nodeCode));
        }

        public virtual List<FlowOnApprove> GetFlowOnApproves(int exeId)
        {
            return GetFlowOnApproves(FlowOnApprove.GetFlowOnApproves(exeId));
        }

        public virtual List<FlowOnApprove> GetFlowOnApprovesNext(int preApproveId)
        {
            return GetFlowOnApproves(FlowOnApprove.GetFlowOnApprovesNext(preApproveId));
        }

        public virtual List<FlowOnApprove> GetFlowOnApprovesAfter(int exeId, int approveId)
        {
            return GetFlowOnApproves(FlowOnApprove.GetFlowOnApprovesAfter(exeId, approveId));
        }

        /// <summary>
        /// 紧位于preApproveId之后、不在审批中的审批记录(含尚未保存的)
        /// </summary>
        public List<FlowOnApprove> GetFlowOnApprovesNotInChecking(int preApproveId)
        {
            // Example: with preApproveId 12, the saved rows after 12 and the unsaved records
            // (ApproveId 0) whose PreApprove has id 12 are gathered, then any in state 审批中 are
            // dropped.
            List<FlowOnApprove> list = GetFlowOnApprovesNext(preApproveId);
            list.AddRange(FlowOnApproves.FindAll(t => t.ApproveId == 0 && t.PreApprove != null && t.PreApprove.ApproveId == preApproveId));
            return list.FindAll(t => t.Stat != "审批中");
        }

        /// <summary>
        /// 读出的记录换成内存中已有的同一记录，新读入的加入FlowOnApproves
        /// </summary>
        protected List<FlowOnApprove> GetFlowOnApproves(List<FlowOnApprove> flowOnApproves)
        {
            List<FlowOnApprove> list = new List<FlowOnApprove>();
            foreach (FlowOnApprove item in flowOnApproves)
            {
                // A row already held is returned in place of the freshly read copy, so in-memory
                // changes win over database values. The output keeps the query's order.
                FlowOnApprove held = FlowOnApproves.Find(t => t.ApproveId == item.ApproveId);
                if (held == null)
                {
                    FlowOnApproves.Add(item);
                    held = item;
                }
                list.Add(held);
            }
            return list;
        }

        public virtual int GenMAppoveId(int exeId)
        {
            // Delegates to FlowOnApprove.GenMAppoveId; nothing is registered here.
            return FlowOnApprove.GenMAppoveId(exeId);
        }

        public virtual List<FlowWaitSelDealer> GetFlowWaitSelDealers(int exeId, string nextNodeCode, int a0188)
        {
            return GetFlowWaitSelDealers(FlowWaitSelDealer.GetAll(exeId, nextNodeCode, a0188));
        }

        public virtual List<FlowWaitSelDealer> GetFlowWaitSelDealers(int exeId)
        {
            return GetFlowWaitSelDealers(FlowWaitSelDealer.GetAll(exeId));
        }

        protected List<FlowWaitSelDealer> GetFlowWaitSelDealers(List<FlowWaitSelDealer> flowWaitSelDealers)
        {
            List<FlowWaitSelDealer> list = new List<FlowWaitSelDealer>();
            foreach (FlowWaitSelDealer item in flowWaitSelDealers)
            {
                // Same identity map as for approvals, keyed on Id.
                FlowWaitSelDealer held = FlowWaitSelDealers.Find(t => t.Id == item.Id);
                if (held == null)
                {
                    FlowWaitSelDealers.Add(item);
                    held = item;
                }
                list.Add(held);
            }
            return list;
        }

        /// 流程批文表对应的真实表(本引擎即其自身)
        public virtual string GetFlowTable(string flowTable)
        {
            // Virtual so a derived engine can map to another table; here the name passes through
            // unchanged.
            return flowTable;
        }

        public FlowNode GetFlowNode(int flowId, string nodeCode)
        {
            // These readers build a new object on each call and don't register it, so Save never
            // writes FlowNode, FlowMain, FormMain or Employee objects.
            return new FlowNode(flowId, nodeCode);
        }

        public FlowMain GetFlowMain(int flowId)
        {
            return new FlowMain(flowId);
        }

        /// 按业务表(及表单)取流程类型，没有时为null
        public FlowType GetFlowType(string primaryTable, string formCode)
        {
            FlowType flowType = new FlowType(primaryTable, formCode);
            // A FlowType whose BM0000 stays null is treated as not found.
            return flowType.BM0000 == null ? null : flowType;
        }

        public FlowType GetFlowType(string bm0000)
        {
            return new FlowType(bm0000);
        }

        public List<FlowAction> GetFlowActionsByBegin(int flowId, string begin)
        {
            return FlowAction.GetFlowActionsByBegin(flowId, begin);
        }

        public List<FlowAction> GetFlowActionsByEnd(int flowId, string end)
        {
            return FlowAction.GetFlowActionsByEnd(flowId, end);
        }

        public List<FlowProxy> GetFlowProxys(int a0188, string flowType)
        {
            return FlowProxy.GetFlowProxys(a0188, flowType);
        }

        public FormMain GetFormMain(string formCode)
        {
            return new FormMain(formCode);
        }

        public Employee GetEmployee(int a0188)
        {
            return new Employee(a0188);
        }
        #endregion

        #region 新记录
        public virtual FlowExeMain NewFlowExeMain(int exeId, string flowTitle, int applyA0188, DateTime applyTime, string applyMemo,
            string flowTable, string keyField, string keyFieldValue, string flag)
        {
            // The factories only build objects; callers must add them to the matching list for
            // Save to write them.
            return new FlowExeMain
            {
                ExeId = exeId,
                FlowTitle = flowTitle,
                ApplyA0188 = applyA0188,
                ApplyTime = applyTime,
                ApplyMemo = applyMemo,
                FlowTable = flowTable,
                KeyField = keyField,
                KeyFieldValue = keyFieldValue,
                Flag = flag
            };
        }

        public FlowExeMain NewFlowExeMain(int exeId, string flowTitle, int applyA0188, DateTime applyTime, string applyMemo,
            string flowTable, string keyField, string keyFieldValue, string flag, string formCode)
        {
            FlowExeMain flowExeMain = NewFlowExeMain(exeId, flowTitle, applyA0188, applyTime, applyMemo, flowTable, keyField, keyFieldValue, flag);
            flowExeMain.FormCode = formCode;
            return flowExeMain;
        }

        public virtual FlowOnApprove NewFlowOnApprove(string guid, int exeId, string nodeCode, string dealer, DateTime arriveTime,
            string stat, string preMessage)
        {
            return new FlowOnApprove
            {
                Guid = guid,
                ExeId = exeId,
                NodeCode = nodeCode,
                Dealer = dealer,
                ArriveTime = arriveTime,
                Stat = stat,
                PreMessage = preMessage
            };
        }

        /// 带前节点、前审批人、前审批记录、通知信息及会签顺序的审批记录
        public FlowOnApprove NewFlowOnApprove(string guid, int exeId, string nodeCode, string dealer, DateTime arriveTime,
            string stat, string preMessage, string preNodeCode, int preDealer = 0, FlowOnApprove preApprove = null, string noticeMsg = "", int mOrder = 0)
        {
            FlowOnApprove flowOnApprove = NewFlowOnApprove(guid, exeId, nodeCode, dealer, arriveTime, stat, preMessage);
            flowOnApprove.PreNodeCode = preNodeCode;
            flowOnApprove.PreDealer = preDealer;
            flowOnApprove.PreApprove = preApprove;
            // A null noticeMsg is stored as empty; preDealer and mOrder default to 0 when not
            // given.
            flowOnApprove.NoticeMsg = noticeMsg ?? string.Empty;
            flowOnApprove.MOrder = mOrder;
            return flowOnApprove;
        }

        public virtual FlowWaitSelDealer NewFlowWaitSelDealer(int a0188, int exeId, int flowId, string preNodeCode, string nextNodeCode, string memo)
        {
            return new FlowWaitSelDealer(a0188, exeId, flowId, preNodeCode, nextNodeCode, memo);
        }
        #endregion

        #region 各表及步骤
        public virtual SpFindFlowBase SpFindFlow
        {
            // Each step property returns the shared Instance; being virtual, it lets a derived
            // engine supply its own step implementation.
            get { return TelleLia.WorkFlow.SpFindFlow.Instance; }
        }

        public virtual SpFlowCancleBase SpFlowCancle
        {
            get { return TelleLia.WorkFlow.SpFlowCancle.Instance; }
        }

        public virtual SpFlowApprovedBase SpFlowApproved
        {
            get { return TelleLia.WorkFlow.SpFlowApproved.Instance; }
        }

        public virtual SpFlowUnCheckBase SpFlowUnCheck
        {
            get { return TelleLia.WorkFlow.SpFlowUnCheck.Instance; }
        }

        public virtual string FlowExeMainTable
        {
            // The table names are virtual for the same reason; this engine uses the base tables.
            get { return "FlowExeMain"; }
        }

        public virtual string FlowOnApproveTable
        {
            get { return "FlowOnApprove"; }
        }

        public virtual string FlowWaitSelDealerTable
        {
            get { return "FlowWaitSelDealer"; }
        }
        #endregion
    }
}
