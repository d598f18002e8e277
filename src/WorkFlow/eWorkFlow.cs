using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using System.Data.Common;
using System.Web;
using TelleLia.Pub;
using System.Data.SqlClient;
using MyHRDAL;

namespace TelleLia.WorkFlow
{
    public class eWorkFlow
    {
        private object FPage;
        /// <summary>
        /// Hand-select node counts add up across every call made on this object. A fresh object is
        /// needed to start again from zero.
        /// </summary>
        public int IntSelDealerNodeCount;

        public Exception LastException;

        public int IntA0188 = -1;
        public string BussinessType = string.Empty;

        /// <summary>
        /// userA0188 must be integer text, or the constructor throws.
        /// </summary>
        public eWorkFlow(object aPage, string userA0188)
        {
            this.FPage = aPage;
            // IntA0188 is the current user. It picks that user's waiting selections and is passed
            // to the newer engine.
            this.IntA0188 = int.Parse(userA0188);
        }

        /// <summary>
        /// 发起流程
        /// </summary>
        /// <param name="FlowTitle">流程标题</param>
        /// <param name="ApplyA0188">发起人a0188，如为空则当前用户</param>
        /// <param name="ApplyTime">如为空则当前时间</param>
        /// <param name="Memo">备注</param>
        /// <param name="FlowTable">流程表名</param>
        /// <param name="KeyField">流程表的主键</param>
        /// <param name="KeyFieldValue">实例主键的值</param>
        /// <returns>0：已存在审批中流程1：成功  -1：无此工作流设置或未设置开始节点 -2：程序异常</returns>
        public int flowApply(string FlowTitle, string ApplyA0188, string ApplyTime,
            string Memo, string FlowTable, string KeyField, string KeyFieldValue)
        {
            string exeId;
            string flowId;
            string nodeCode;
            string dealer;

            // When eWorkFlowVersion is "2", the whole call goes to the newer engine, and its error
            // and hand-select count are copied back. Otherwise this class's own procedures run.
            if (WebParams.GetParamValueByName("eWorkFlowVersion") == "2")
            {
                var wf2 = new eWorkFlow2(FPage, IntA0188.ToString());
                int ret = wf2.flowApply(FlowTitle, ApplyA0188, ApplyTime, Memo, FlowTable, KeyField, KeyFieldValue);
                this.LastException = wf2.LastException;
                this.IntSelDealerNodeCount += wf2.IntSelDealerNodeCount;
                return ret;
            }
            else
            {
                // "0" as ExeID means no existing instance: the active-instance check excludes
                // nothing, and the procedure starts a new one.
                exeId = "0";
                flowId = string.Empty;
                nodeCode = string.Empty;
                dealer = string.Empty;
                return FlowApply(FlowTitle, ApplyA0188, ApplyTime, Memo, FlowTable, KeyField, KeyFieldValue, ref exeId, ref flowId, ref nodeCode, ref dealer);
            }
        }

        /// <summary>
        /// Differs from flowApply only in which newer-engine method it calls. The older path is the
        /// same.
        /// </summary>
        public int flowApplyM(string FlowTitle, string ApplyA0188, string ApplyTime,
            string Memo, string FlowTable, string KeyField, string KeyFieldValue)
        {
            string exeId;
            string flowId;
            string nodeCode;
            string dealer;

            if (WebParams.GetParamValueByName("eWorkFlowVersion") == "2")
            {
                var wf2 = new eWorkFlow2(FPage, IntA0188.ToString());
                int ret = wf2.flowApplyM(FlowTitle, ApplyA0188, ApplyTime, Memo, FlowTable, KeyField, KeyFieldValue);
                this.LastException = wf2.LastException;
                this.IntSelDealerNodeCount += wf2.IntSelDealerNodeCount;
                return ret;
            }
            else
            {
                exeId = "0";
                flowId = string.Empty;
                nodeCode = string.Empty;
                dealer = string.Empty;
                return FlowApply(FlowTitle, ApplyA0188, ApplyTime, Memo, FlowTable, KeyField, KeyFieldValue, ref exeId, ref flowId, ref nodeCode, ref dealer);
            }

        }

        /// <summary>
        /// strExtId is used as the ExeID. It must be integer text, and it lets an apply on an
        /// existing instance skip the duplicate check for that instance.
        /// </summary>
        public int flowApply(string FlowTitle, string ApplyA0188, string ApplyTime,
            string Memo, string FlowTable, string KeyField, string KeyFieldValue, string strExtId)
        {
            string flowId;
            string nodeCode;
            string dealer;
            if (WebParams.GetParamValueByName("eWorkFlowVersion") == "2")
            {
                var wf2 = new eWorkFlow2(FPage, IntA0188.ToString());
                int ret = wf2.flowApply(FlowTitle, ApplyA0188, ApplyTime, Memo, FlowTable, KeyField, KeyFieldValue, strExtId);
                this.LastException = wf2.LastException;
                this.IntSelDealerNodeCount += wf2.IntSelDealerNodeCount;
                return ret;
            }
            else
            {
                flowId = string.Empty;
                nodeCode = string.Empty;
                dealer = string.Empty;
                return FlowApply(FlowTitle, ApplyA0188, ApplyTime, Memo, FlowTable, KeyField, KeyFieldValue, ref strExtId, ref flowId, ref nodeCode, ref dealer);
            }
        }
        /// <summary>
        /// Because browseDevice has a default, a call with eight arguments binds to the overload
        /// above. This one is chosen only when the device is given.
        /// </summary>
        public int flowApply(string FlowTitle, string ApplyA0188, string ApplyTime,
            string Memo, string FlowTable, string KeyField, string KeyFieldValue, string strExtId, string browseDevice = "01")
        {
            string flowId;
            string nodeCode;
            string dealer;
            if (WebParams.GetParamValueByName("eWorkFlowVersion") == "2")
            {
                var wf2 = new eWorkFlow2(FPage, IntA0188.ToString());
                int ret = wf2.flowApply(FlowTitle, ApplyA0188, ApplyTime, Memo, FlowTable, KeyField, KeyFieldValue, strExtId, browseDevice);
                this.LastException = wf2.LastException;
                this.IntSelDealerNodeCount += wf2.IntSelDealerNodeCount;
                return ret;
            }
            else
            {
                flowId = string.Empty;
                nodeCode = string.Empty;
                dealer = string.Empty;
                return FlowApply(FlowTitle, ApplyA0188, ApplyTime, Memo, FlowTable, KeyField, KeyFieldValue, browseDevice, ref strExtId, ref flowId, ref nodeCode, ref dealer);
            }
        }

        int FlowApply(string flowTile, string applyA0188, string applyTime,
            string memo, string flowTable, string keyField, string keyFieldValue,
            ref string exeId, ref string flowId, ref string nodeCode, ref string dealer)
        {
            // An active instance for the same record blocks a new apply, except the instance whose
            // ExeID is passed in. With the default "0", any active instance blocks, and 0 is
            // returned without touching the database.
            if (ExistActiveInstance(flowTable, keyFieldValue, exeId))
            {
                return 0;
            }
            int result = -1;

            //不会选人的结点个数
            string dbSelDealerNodeCount = "0";

            THRCommand cmd = new THRCommand(@"declare @Result int, @rExeID int, @rFlowID int,@rNodeCode varchar(100),@rDealer varchar(1000),@rSelByHandNodeCount int 
set @rExeID=@ExeID  
exec sp_FlowApply @FlowTitle,@ApplyA0188,@ApplyTime,@Memo,@FlowTable,@KeyField,@KeyFieldValue,
@Result out,@rExeID out,@rFlowID out,@rNodeCode out,@rDealer out,@rSelByHandNodeCount out
select @Result,@rExeID,@rFlowID,@rNodeCode,@rDealer,@rSelByHandNodeCount");
            // exeId must be integer text, or int.Parse throws before the query runs. "0" asks the
            // procedure to create a new instance, and the id it uses comes back in column 1.
            cmd.Parameters.Add("@ExeID", SqlDbType.Int).Value = int.Parse(exeId);
            cmd.Parameters.Add("@FlowTitle", SqlDbType.VarChar, 100).Value = flowTile;
            cmd.Parameters.Add("@ApplyA0188", SqlDbType.Int).Value = int.Parse(applyA0188);
            // Convert.ToDateTime throws on empty or unparsable text, so ApplyTime must be filled
            // even though the summary says it may be empty.
            cmd.Parameters.Add("@ApplyTime", SqlDbType.DateTime).Value = Convert.ToDateTime(applyTime);
            cmd.Parameters.Add("@Memo", SqlDbType.VarChar, 100).Value = memo;
            cmd.Parameters.Add("@FlowTable", SqlDbType.VarChar, 60).Value = flowTable;
            cmd.Parameters.Add("@KeyField", SqlDbType.VarChar, 60).Value = keyField;
            cmd.Parameters.Add("@KeyFieldValue", SqlDbType.VarChar, 50).Value = keyFieldValue;

            THRDAL wdl = new THRDAL();
            DataSet ds;
            try
            {
                ds = wdl.ExecuteWithQuery(cmd);
                if (wdl.LastException != null)
                {
                    wdl.RollBack();
                    wdl.Close();
                    this.LastException = wdl.LastException;
                    LogError("eWorkFlow.flowApply", cmd, this.LastException.Message);
                    return (int)WorkFlowResult.OpError;
                }
                wdl.Commit();
                wdl.Close();
                // The procedure call can produce result sets of its own before the final SELECT,
                // so the out values are read from the last table rather than the first.
                DataTable dt = ds.Tables[ds.Tables.Count - 1];  //最后的dt为返回值表

                if (dt.Rows.Count > 0)
                {
                    if (dt.Rows[0][0] != System.DBNull.Value)
                    {
                        result = Convert.ToInt32(dt.Rows[0][0]);
                    }
                    exeId = dt.Rows[0][1].ToString();
                    flowId = dt.Rows[0][2].ToString();
                    nodeCode = dt.Rows[0][3].ToString();
                    dealer = dt.Rows[0][4].ToString();
                    dbSelDealerNodeCount = dt.Rows[0][5].ToString();
                }

                // This adds to the running total instead of replacing it, so several applies on
                // one object sum their hand-select node counts. WorkComplete reads that sum.
                if (!String.IsNullOrEmpty(dbSelDealerNodeCount)) IntSelDealerNodeCount += int.Parse(dbSelDealerNodeCount);
                // When the procedure reports 1, the end-of-flow event runs. If that event returns
                // false, the caller gets -1 even though the apply transaction has already been
                // committed.
                if (result == 1)
                {
                    if (this.FlowOverEvent(exeId) == false)
                    {
                        result = -1;
                    }
                }
            }
            catch (Exception)
            {
                // Any exception here, including a bad integer or date in the inputs before the
                // query or a parse failure after it, reports -1 rather than -2. Only an error
                // recorded by the data layer gives -2 and an error-log row.
                result = -1;
            }
            return result;
        }

        int FlowApply(string flowTile, string applyA0188, string applyTime,
            string memo, string flowTable, string keyField, string keyFieldValue, string browseDevice,
            ref string exeId, ref string flowId, ref string nodeCode, ref string dealer)
        {
            if (ExistActiveInstance(flowTable, keyFieldValue, exeId))
            {
                return 0;
            }
            int result = -1;

            //不会选人的结点个数
            string dbSelDealerNodeCount = "0";

            // Same flow as the overload above, plus the browse device passed to the procedure
            // after the out parameters and echoed as a seventh column. That column is not read.
            THRCommand cmd = new THRCommand(@"declare @Result int, @rExeID int, @rFlowID int,@rNodeCode varchar(100),@rDealer varchar(1000),@rSelByHandNodeCount int 
set @rExeID=@ExeID  
exec sp_FlowApply @FlowTitle,@ApplyA0188,@ApplyTime,@Memo,@FlowTable,@KeyField,@KeyFieldValue,
@Result out,@rExeID out,@rFlowID out,@rNodeCode out,@rDealer out,@rSelByHandNodeCount out,@BrowseDevice
select @Result,@rExeID,@rFlowID,@rNodeCode,@rDealer,@rSelByHandNodeCount,@BrowseDevice");
            cmd.Parameters.Add("@ExeID", SqlDbType.Int).Value = int.Parse(exeId);
            cmd.Parameters.Add("@FlowTitle", SqlDbType.VarChar, 100).Value = flowTile;
            cmd.Parameters.Add("@ApplyA0188", SqlDbType.Int).Value = int.Parse(applyA0188);
            cmd.Parameters.Add("@ApplyTime", SqlDbType.DateTime).Value = Convert.ToDateTime(applyTime);
            cmd.Parameters.Add("@Memo", SqlDbType.VarChar, 100).Value = memo;
            cmd.Parameters.Add("@FlowTable", SqlDbType.VarChar, 60).Value = flowTable;
            cmd.Parameters.Add("@KeyField", SqlDbType.VarChar, 60).Value = keyField;
            cmd.Parameters.Add("@KeyFieldValue", SqlDbType.VarChar, 50).Value = keyFieldValue;
            cmd.Parameters.Add("@BrowseDevice", SqlDbType.VarChar, 10).Value = browseDevice;

            THRDAL wdl = new THRDAL();
            DataSet ds;
            try
            {
                ds = wdl.ExecuteWithQuery(cmd);
                if (wdl.LastException != null)
                {
                    wdl.RollBack();
                    wdl.Close();
                    this.LastException = wdl.LastException;
                    LogError("eWorkFlow.flowApply", cmd, this.LastException.Message);
                    return (int)WorkFlowResult.OpError;
                }
                wdl.Commit();
                wdl.Close();
                DataTable dt = ds.Tables[ds.Tables.Count - 1];  //最后的dt为返回值表

                if (dt.Rows.Count > 0)
                {
                    if (dt.Rows[0][0] != System.DBNull.Value)
                    {
                        result = Convert.ToInt32(dt.Rows[0][0]);
                    }
                    exeId = dt.Rows[0][1].ToString();
                    flowId = dt.Rows[0][2].ToString();
                    nodeCode = dt.Rows[0][3].ToString();
                    dealer = dt.Rows[0][4].ToString();
                    dbSelDealerNodeCount = dt.Rows[0][5].ToString();
                }

                if (!String.IsNullOrEmpty(dbSelDealerNodeCount)) IntSelDealerNodeCount += int.Parse(dbSelDealerNodeCount);
                if (result == 1)
                {
                    if (this.FlowOverEvent(exeId) == false)
                    {
                        result = -1;
                    }
                }
            }
            catch (Exception)
            {
                result = -1;
            }
            return result;
        }


        /// <summary>
        /// 判定当前实例（一条业务记录）是否已经有了活动的流程实例
        /// </summary>
        /// <param name="flowTable"></param>
        /// <param name="keyFieldValue"></param>
        /// <param name="exeId"></param>
        /// <returns></returns>
        static bool ExistActiveInstance(string flowTable, string keyFieldValue, string exeId)
        {
            // An instance counts as active only when its Flag is '审批中' and it still has at least
            // one FlowOnApprove row. A '审批中' header with no approve rows does not block a new
            // apply.
            THRCommand cmd = new THRCommand("SELECT 1 FROM FLowExeMain WHERE Flag='审批中' and FlowTable=@FlowTable AND KeyFieldValue=@KeyFieldValue and ExeID<>@ExeID AND EXISTS(SELECT 1 FROM FlowOnApprove b WHERE b.ExeID=FLowExeMain.ExeID)");
            cmd.Parameters.AddWithValue("@FlowTable", flowTable);
            cmd.Parameters.AddWithValue("@KeyFieldValue", keyFieldValue);
            cmd.Parameters.AddWithValue("@ExeID", exeId);
            return new THRDAL().ExecuteScalar(cmd) != null;
        }

        public int FindNode(int exeId, string nodeCode, string memo, int approveId, string dealerA0188, ref string nextNodeCode, ref string nextDealer, string browseDevice = "01")
        {
            if (WebParams.GetParamValueByName("eWorkFlowVersion") == "2")
            {
                var wf2 = new eWorkFlow2(FPage, IntA0188.ToString());
                int ret = wf2.FindNode(exeId, nodeCode, memo, approveId, dealerA0188, ref nextNodeCode, ref nextDealer, browseDevice);
                this.LastException = wf2.LastException;
                this.IntSelDealerNodeCount += wf2.IntSelDealerNodeCount;
                return ret;
            }
            else
            {
                int result = -1;

                //不会选人的结点个数
                string dbSelDealerNodeCount = "0";

                THRCommand cmd = new THRCommand(@"Declare @Result Int,@RNodeCode Varchar(100),@RDealer Varchar(1000),@RSelByHandNodeCount Int
Exec SP_FindNode @ExeID,@NodeCode,@Memo,@ApproveId,@DealerA0188,@Result Out,@RNodeCode Out,@RDealer Out,@RSelByHandNodeCount Out,@BrowseDevice
Select @Result,@RNodeCode,@RDealer,FlowID,@RSelByHandNodeCount From FLowExeMain Where ExeId=@ExeID");
                cmd.Parameters.Add("@ExeID", SqlDbType.Int).Value = exeId;
                cmd.Parameters.Add("@NodeCode", SqlDbType.VarChar, 38).Value = nodeCode;
                cmd.Parameters.Add("@Memo", SqlDbType.VarChar, 1000).Value = memo;
                cmd.Parameters.Add("@ApproveId", SqlDbType.VarChar, 38).Value = approveId;
                // dealerA0188 is text bound to an Int parameter, so it must be integer text. The
                // conversion happens when the command executes, inside the try.
                cmd.Parameters.Add("@DealerA0188", SqlDbType.Int).Value = dealerA0188;
                cmd.Parameters.Add("@BrowseDevice", SqlDbType.VarChar, 10).Value = browseDevice;

                THRDAL wdl = new THRDAL();
                try
                {
                    // The procedure and the final SELECT run in one transaction, so a failed step
                    // rolls back the whole move to the next node.
                    wdl.BeginTransaction();
                    DataSet ds = wdl.ExecuteWithQuery(cmd);
                    if (wdl.LastException != null)
                    {
                        wdl.RollBack();
                        wdl.Close();
                        this.LastException = wdl.LastException;
                        LogError("eWorkFlow.FindNode", cmd, this.LastException.Message);
                        return (int)WorkFlowResult.OpError;
                    }
                    wdl.Commit();
                    wdl.Close();
                    DataTable dt = ds.Tables[ds.Tables.Count - 1];
                    if (dt.Rows.Count > 0)
                    {
                        // A NULL result column parses as empty text and int.Parse throws, which is
                        // caught and reported as -1.
                        result = int.Parse(dt.Rows[0][0].ToString());
                        nextNodeCode = dt.Rows[0][1].ToString();
                        nextDealer = dt.Rows[0][2].ToString();
                        // Column 3 is FlowID from FLowExeMain and is skipped. The hand-select
                        // count is column 4, so reordering the final SELECT would shift this
                        // index.
                        dbSelDealerNodeCount = dt.Rows[0][4].ToString();
                    }

                    if (result == 1)
                    {
                        // Unlike FlowApply, the return value of the end event is ignored here. A
                        // finished flow still reports 1 when the event fails.
                        this.FlowOverEvent(exeId.ToString());
                    }
                }
                catch (Exception)
                {
                    // 执行失败
                    result = -1;
                }
                // This runs after the try block, so the count is still added when an exception set
                // result to -1. Its value is whatever was read before the failure, or "0".
                IntSelDealerNodeCount += int.Parse(dbSelDealerNodeCount);
                return result;
            }

        }

        public int FlowRefuse(string exeId, string nodeCode, string memo, int approveId, string dealerA0188, ref string nextNodeCode, ref string nextDealer, string browseDevice = "01")
        {
            if (WebParams.GetParamValueByName("eWorkFlowVersion") == "2")
            {
                var wf2 = new eWorkFlow2(FPage, IntA0188.ToString());
                // The newer engine's hand-select count is not added here, unlike the apply and
                // FindNode paths.
                int ret = wf2.FlowRefuse(exeId, nodeCode, memo, approveId, dealerA0188, ref nextNodeCode, ref nextDealer, browseDevice);
                this.LastException = wf2.LastException;
                return ret;
            }
            else
            {
                int result = -1;

                THRCommand cmd = new THRCommand(@"Declare @Result Int,@rNodeCode Varchar(100),@rDealer Varchar(1000),@rSelByHandNodeCount Int
Set @rNodeCode=@NextNodeCode
Exec Sp_FlowRefuse @ExeID,@NodeCode,@Comment,@ApproveId,@DealerA0188,@Result Out,@rNodeCode Out,@rDealer Out,@rSelByHandNodeCount Out,@BrowseDevice
Select @Result");
                cmd.Parameters.Add("@NextNodeCode", SqlDbType.VarChar, 100).Value = nextNodeCode;
                cmd.Parameters.Add("@ExeID", SqlDbType.Int).Value = exeId;
                cmd.Parameters.Add("@NodeCode", SqlDbType.VarChar, 38).Value = nodeCode;
                cmd.Parameters.Add("@Comment", SqlDbType.VarChar, 1000).Value = memo;
                cmd.Parameters.Add("@ApproveId", SqlDbType.Int).Value = approveId;
                cmd.Parameters.Add("@DealerA0188", SqlDbType.Int).Value = dealerA0188;
                cmd.Parameters.Add("@BrowseDevice", SqlDbType.VarChar, 10).Value = browseDevice;

                THRDAL wdl = new THRDAL();
                try
                {
                    wdl.BeginTransaction();
                    object obj = wdl.ExecuteScalar(cmd);
                    if (wdl.LastException != null)
                    {
                        wdl.RollBack();
                        wdl.Close();
                        this.LastException = wdl.LastException;
                        LogError("eWorkFlow.FlowRefuse", cmd, this.LastException.Message);
                        return (int)WorkFlowResult.OpError;
                    }
                    wdl.Commit();
                    wdl.Close();
                    // If the query returns no value, obj is null and this throws, which is
                    // reported as -1.
                    result = int.Parse(obj.ToString());
                }
                catch (Exception)
                {
                    result = -1;
                }
                return result;
            }

        }

        public int FlowCancle(int approveId, string comment, int dealer, bool cancelByApply, string browseDevice = "01")
        {
            if (WebParams.GetParamValueByName("eWorkFlowVersion") == "2")
            {
                var wf2 = new eWorkFlow2(FPage, IntA0188.ToString());
                int ret = wf2.FlowCancle(approveId, comment, dealer, cancelByApply, browseDevice);
                this.LastException = wf2.LastException;
                return ret;
            }
            else
            {
                THRCommand cmd = new THRCommand("exec Sp_FlowCancle @ApproveId,@Comment,@Dealer,@CancelByApply");
                cmd.Parameters.Add("@ApproveId", SqlDbType.Int).Value = approveId;
                cmd.Parameters.Add("@Comment", SqlDbType.VarChar, 1000).Value = comment;
                cmd.Parameters.Add("@Dealer", SqlDbType.Int).Value = dealer;
                // The bit is written as 1/0 instead of the bool itself. The procedure gets the
                // same value either way.
                cmd.Parameters.Add("@CancelByApply", SqlDbType.Bit).Value = cancelByApply ? 1 : 0;
                THRDAL dal = new THRDAL();
                dal.BeginTransaction();
                dal.ExecuteNonQuery(cmd);
                if (dal.LastException != null)
                {
                    dal.RollBack();
                    dal.Close();
                    this.LastException = dal.LastException;
                    return (int)WorkFlowResult.OpError;
                }
                dal.Commit();
                dal.Close();
                // Success is 1 whenever the data layer records no error. This branch writes no
                // error-log row on failure, unlike apply, FindNode and refuse.
                return 1;
            }

        }

        public int FindDealer(int? approveId, string exeId, string nodeCode, string startNodeCode, string preA0188, ref string nextDealer)
        {
            if (WebParams.GetParamValueByName("eWorkFlowVersion") == "2")
            {
                var wf2 = new eWorkFlow2(FPage, IntA0188.ToString());
                int ret = wf2.FindDealer(approveId, exeId, nodeCode, startNodeCode, preA0188, ref nextDealer);
                this.LastException = wf2.LastException;
                return ret;
            }
            else
            {
                int result = 0;
                THRCommand cmd = new THRCommand(@"Declare @Result Int,@rDealer Varchar(1000) 
Set @rDealer=@NextDealer 
Exec Sp_FindDealer @ApproveId,@ExeID,@NodeCode,@StartNodeCode,@PreA0188,'',@Result Out,@rDealer Out 
Select @Result,@rDealer");
                cmd.Parameters.Add("@NextDealer", SqlDbType.VarChar, 1000).Value = nextDealer;
                // A null approveId is sent as DBNull, because a null Nullable<int> would not be
                // sent as a SQL NULL.
                if (approveId.HasValue)
                {
                    cmd.Parameters.Add("@ApproveId", SqlDbType.Int).Value = approveId;
                }
                else
                {
                    cmd.Parameters.Add("@ApproveId", SqlDbType.Int).Value = DBNull.Value;
                }
                cmd.Parameters.Add("@ExeID", SqlDbType.Int).Value = exeId;
                cmd.Parameters.Add("@NodeCode", SqlDbType.VarChar, 38).Value = nodeCode;
                cmd.Parameters.Add("@StartNodeCode", SqlDbType.VarChar, 38).Value = startNodeCode;
                cmd.Parameters.Add("@PreA0188", SqlDbType.Int).Value = preA0188;
                THRDAL thr = new THRDAL();
                DbDataReader dbdr = null;
                try
                {
                    dbdr = thr.ExecuteReader(cmd);
                    // Only the first row is used. If no row comes back, result stays 0 and
                    // nextDealer keeps the value the caller passed in.
                    while (dbdr.Read())
                    {
                        result = int.Parse(dbdr[0].ToString());
                        nextDealer = dbdr[1].ToString();
                        break;
                    }
                }
                catch (Exception)
                {
                    result = -1;
                }
                finally
                {
                    // The reader and the connection are closed on every path, including when
                    // ExecuteReader threw and dbdr is still null.
                    if (dbdr != null)
                    {
                        dbdr.Close();
                    }
                    thr.Close();
                }
                return result;
            }

        }

        void LogError(string opToken, THRCommand command, string errorMsg)
        {
            // The logged text is the command text, then "|||", then ",name=value" for each
            // parameter. For example: "exec ...|||,@ExeID=5,@FlowTitle=Leave".
            StringBuilder commandSql = new StringBuilder(300);
            commandSql.Append(command.CommandText);
            commandSql.Append("|||");
            // Every parameter is cast to SqlParameter, so this assumes THRCommand only ever holds
            // SqlClient parameters.
            foreach (SqlParameter sqlParam in command.Parameters)
            {
                commandSql.Append(",").Append(sqlParam.ParameterName).Append('=').Append(sqlParam.Value);
            }

            THRDAL dal = new THRDAL();
            THRCommand errLogCmd = new THRCommand(@"Insert Into WorkFlowErrorLog(OpToken,WorkFlowErrorLog.Sql,ErrorMsg,LogTime)Values(@OpToken,@Sql,@ErrorMsg,GetDate())");
            errLogCmd.Parameters.Add("@OpToken", SqlDbType.VarChar, 50).Value = opToken;
            // SqlClient cuts a string value down to the declared size, so long SQL text or
            // messages are stored only up to 8000 characters.
            errLogCmd.Parameters.Add("@Sql", SqlDbType.VarChar, 8000).Value = commandSql.ToString();
            errLogCmd.Parameters.Add("@ErrorMsg", SqlDbType.VarChar, 8000).Value = errorMsg;
            dal.ExecuteNonQuery(errLogCmd);
        }

        /// <summary>
        /// 指定审批人后的一些状态处理,主要是前置人的状态修改
        /// </summary>
        /// <param name="ExeID"></param>
        /// <param name="StartNodeCode"></param>
        /// <param name="DealerA0188"></param>
        /// <param name="Memo"></param>
        /// <param name="browseDevice"></param>
        /// <returns></returns>
        public bool UpdateStatAfterSelDealer(string ExeID, string StartNodeCode, string DealerA0188, string Memo, string browseDevice = "01")
        {
            StringBuilder strSql = new StringBuilder();
            strSql.AppendFormat(" update FlowOnApprove set BrowseDevice=@BrowseDevice,ApproveTime=getdate(),Comment=@Comment, stat=");
            // The start node is written as '发起' with a fixed PreMessage. Any other node is written
            // as '通过'.
            if (StartNodeCode.ToUpper() == "BEGIN")
                strSql.AppendFormat(@"'发起',PreMessage='发起流程' where ExeID=@ExeID AND NodeCode=@NodeCode and stat='待选审批人' and dealer=@Dealer and not exists(select 1 from flowWaitSelDealer where ExeID=@ExeID AND PreNodeCode=@NodeCode and a0188=@A0188);");
            else
            {
                strSql.AppendFormat(@"'通过' where ExeID=@ExeID AND NodeCode=@NodeCode and stat='待选审批人' and dealer=@Dealer and not exists(select 1 from flowWaitSelDealer where ExeID=@ExeID AND PreNodeCode=@NodeCode and a0188=@A0188);");
                //当前结点的另外批准人审批无效:即当前结点会签时,一个批准人选好后,另外批准人就不需要审批了 
                strSql.AppendFormat(@"update FlowOnApprove set BrowseDevice=@BrowseDevice, Stat='作废',ApproveTime=getdate() where ExeID=@ExeID AND NodeCode=@NodeCode and stat ='审批中' and dealer<>@Dealer;");
            }
            THRDAL thrDB = new THRDAL();
            THRCommand command = new THRCommand();
            command.Parameters.Add("@BrowseDevice", SqlDbType.VarChar, 20).Value = browseDevice;
            // A null memo is stored as an empty comment, not NULL.
            command.Parameters.Add("@Comment", SqlDbType.VarChar, 2000).Value = Memo ?? string.Empty;
            command.Parameters.Add("@ExeID", SqlDbType.Int).Value = int.Parse(ExeID);
            command.Parameters.Add("@NodeCode", SqlDbType.VarChar, 100).Value = StartNodeCode;
            // The same dealer id is bound twice: as text, to compare with FlowOnApprove.Dealer,
            // and as an int, to compare with flowWaitSelDealer.a0188. DealerA0188 must therefore
            // be integer text, or int.Parse throws.
            command.Parameters.Add("@Dealer", SqlDbType.VarChar, 50).Value = DealerA0188;
            command.Parameters.Add("@A0188", SqlDbType.Int).Value = int.Parse(DealerA0188);
            command.CommandText = strSql.ToString();
            return thrDB.ExecuteNonQuery(command);
        }

        /// <summary>
        /// True only while the node still has a row in '待选审批人', meaning a dealer has not yet been
        /// selected for it.
        /// </summary>
        public bool CheckSelDealer(string exeId, string nodeCode)
        {
            THRCommand cmd = new THRCommand("Select 1 From FlowOnApprove Where ExeID=@ExeID And NodeCode=@NodeCode And Stat='待选审批人'");
            cmd.Parameters.Add("@ExeID", SqlDbType.Int).Value = int.Parse(exeId);
            cmd.Parameters.Add("@NodeCode", SqlDbType.VarChar, 100).Value = nodeCode;
            THRDAL thr = new THRDAL();
            return thr.ExecuteScalar(cmd) != null;
        }

        /// <summary>
        /// Returns true only when no node is waiting for a dealer to be picked by hand. One waiting
        /// node goes to the single-select path and more than one to the batch path.
        /// </summary>
        public bool WorkComplete()
        {
            if (IntSelDealerNodeCount > 1)
            {
                ShowBatchSelDealer();
            }
            else if (IntSelDealerNodeCount == 1)
            {
                ShowSingleSelDealer();
            }
            return IntSelDealerNodeCount == 0;
        }

        /// <summary>
        /// The details of the pending selection are filled only when exactly one node is waiting.
        /// For zero or several, they are returned as 0 and empty strings.
        /// </summary>
        public bool WorkComplete(out int selDealerNodeCount, out int exeId, out string preNodeCode, out string nextNodeCode, out string memo)
        {
            selDealerNodeCount = IntSelDealerNodeCount;
            if (IntSelDealerNodeCount == 1)
            {
                ShowSingleSelDealer(out exeId, out preNodeCode, out nextNodeCode, out memo);
            }
            else
            {
                exeId = 0;
                preNodeCode = string.Empty;
                nextNodeCode = string.Empty;
                memo = string.Empty;

            }
            return IntSelDealerNodeCount == 0;
        }

        /// <summary>
        /// 流程结束时系统触发执行的事件
        /// </summary>
        /// <param name="strExeId"></param>
        public bool FlowOverEvent(string strExeId)
        {
            eWorkFlow2 w2 = new eWorkFlow2(FPage, IntA0188.ToString());
            bool b = w2.FlowOverEvent(strExeId);
            this.LastException = w2.LastException;
            return b;
        }

        /// <summary>
        /// Marks the transaction as signed now with Result 2. Returns true unless the data layer
        /// recorded an error.
        /// </summary>
        public bool RyTranOver(int TransactionID)
        {
            THRDAL thrdb = new THRDAL();
            StringBuilder strSql = new StringBuilder(" update RyTransInstances  set signtime = getdate()");
            strSql.AppendFormat(", Result = {0}", 2);
            strSql.AppendFormat(" where transactionid ={0}", TransactionID);
            thrdb.ExecuteNonQuery(strSql.ToString());
            return thrdb.LastException == null;
        }

        public void BreakAlert(int iIndex, int iCount)
        {

        }

        public void BreakAlert(int iIndex)
        {

        }

        public void initFlowType(List<FlowMain> flowMains, Dictionary<string, string> ddlFlowGroup, Dictionary<string, string> ddlFlowType, string userId, string sType, string flowExeMainFlag = "审批中")
        {
            ddlFlowGroup.Clear();
            ddlFlowType.Clear();
            THRDAL thr = new THRDAL();
            string strSql = "";
            if (sType == "5")
            {
                var user = new HrUserFun(int.Parse(userId));
                string sTableFilter = user.GetTableFilterSql("FLowExeMain", "004604");
                strSql = "SELECT distinct FLowMain.FlowID,FLowMain.FlowName,FlowMain.FlowGroup FROM FLowMain,FlowExeMain WHERE  FlowExeMain.FlowID= FLowMain.FlowID AND FLowExeMain.FLAG=@Flag and " + sTableFilter + " order by FlowName";
            }
            else
            {
                if (sType == "1")
                {
                    //流程分类查询语句
                    string Strsql = "select * from WorkFlowParas where ParaName='默认'";
                    DbDataReader dr = thr.ExecuteReader(Strsql);
                    int AddNotice = 0;
                    // If there is no default parameter row, or its AddNotice is NULL, notices are
                    // left out.
                    if (dr.Read())
                    {
                        if (!Convert.IsDBNull(dr["AddNotice"]))
                        {
                            AddNotice = Convert.ToInt32(dr["AddNotice"]);
                        }
                        else
                        {
                            AddNotice = 0;
                        }
                    }
                    dr.Close();
                    // With AddNotice set to 1 in the default parameters, notice rows ('通知') also
                    // count, whatever the flow's state. Otherwise only pending, awaiting-reply and
                    // in-discussion rows in running flows count.
                    if (AddNotice == 1)
                    {//AddNotice==1混发 只要审批中或者发起通知两个状态，都看的到
                        strSql = "SELECT distinct FLowMain.FlowID,FLowMain.FlowName,FlowMain.FlowGroup FROM FLowMain,FlowExeMain WHERE  FlowExeMain.FlowID= FLowMain.FlowID " +
        " AND EXISTS(SELECT 1 FROM FlowOnApprove a WHERE a.ExeID = FlowExeMain.ExeID AND a.Dealer = @UserId" +
        " and(((A.stat = '审批中' or A.stat = '待回复' or A.stat = '沟通中') and FlowExeMain.Flag = '审批中') OR A.stat = '通知')) ";
                    }
                    else
                    {
                        //   只要审批中、待回复和沟通中的都看的到
                        strSql = "SELECT distinct FLowMain.FlowID,FLowMain.FlowName,FlowMain.FlowGroup FROM FLowMain,FlowExeMain WHERE  FlowExeMain.FlowID= FLowMain.FlowID " +
                               " AND EXISTS(SELECT 1 FROM FlowOnApprove a WHERE a.ExeID = FlowExeMain.ExeID AND a.Dealer = @UserId" +
                               " and(((A.stat = '审批中' or A.stat = '待回复' or A.stat = '沟通中') and FlowExeMain.Flag = '审批中') )) ";
                    }
                }
                else if (sType == "2")
                {//2 我正在处理的 只关联审批中的数据
                    strSql = "SELECT distinct FLowMain.FlowID,FLowMain.FlowName,FlowMain.FlowGroup FROM FLowMain,FlowExeMain WHERE  FlowExeMain.FlowID= FLowMain.FlowID  AND FlowExeMain.FLAG='审批中'" +
                          " AND EXISTS(SELECT 1 FROM FlowOnApprove a WHERE a.ExeID = FlowExeMain.ExeID AND a.Dealer = @UserId AND a.Stat <> '审批中')" +
                          "\t\t                  AND NOT EXISTS(SELECT 1 FROM FlowOnApprove a WHERE a.ExeID = FlowExeMain.ExeID AND a.Dealer = @UserId AND a.Stat = '审批中')";
                }
                else if (sType == "3")
                {
                    strSql = " SELECT distinct FLowMain.FlowID,FLowMain.FlowName,FlowMain.FlowGroup FROM FLowMain,FlowExeMain WHERE  FlowExeMain.FlowID= FLowMain.FlowID AND FlowExeMain.FLAG='通过'" +
                          "\t\t                  AND EXISTS(SELECT 1 FROM FlowOnApprove a WHERE a.ExeID=FlowExeMain.ExeID AND a.Dealer=@UserId)";
                }
                else if (sType == "4")
                {
                    strSql = "SELECT distinct FLowMain.FlowID,FLowMain.FlowName,FlowMain.FlowGroup FROM FLowMain,FlowExeMain WHERE  FlowExeMain.FlowID= " +
                          "FLowMain.FlowID AND FlowExeMain.ApplyA0188=@UserId";
                }

            }

            THRCommand flowCmd = new THRCommand(strSql);
            // Both parameters are always added, even when the chosen SQL uses only one of them.
            // Unused parameters are ignored by the server.
            flowCmd.Parameters.AddWithValue("@UserId", (object)userId ?? DBNull.Value);
            flowCmd.Parameters.AddWithValue("@Flag", (object)flowExeMainFlag ?? DBNull.Value);
            DbDataReader dbdr1 = thr.ExecuteReader(flowCmd);
            // The empty key is the "please choose" entry and is added before the data rows. A
            // FlowID therefore can never use that key.
            ddlFlowType.Add(string.Empty, "----请选择类别----");
            ddlFlowGroup.Add(string.Empty, "----请选择分组----");
            while (dbdr1.Read())
            {
                // The direct cast requires FlowID to be an int column. Any other numeric type
                // would throw here.
                int flowId = (int)dbdr1["FlowID"];
                string flowName = dbdr1["FlowName"].ToString();
                ddlFlowType.Add(flowId.ToString(), flowName);

                string flowGroup = dbdr1["FlowGroup"].ToString();
                // Several flows can share a group, so each group name is added only once.
                if (!ddlFlowGroup.ContainsKey(flowGroup))
                    ddlFlowGroup.Add(flowGroup, flowGroup);
                //添加流程类型
                flowMains.Add(new FlowMain
                {
                    FlowId = flowId,
                    FlowName = flowName,
                    FlowGroup = flowGroup,
                });
            }
            dbdr1.Close();
            thr.Close();
        }

        public void initFlowType(Dictionary<string, string> ddlFlowType, string userId, string sType, string language, string flowExeMainFlag = "审批中", bool his = false)
        {
            THRDAL thr = new THRDAL();
            string strSql = "";
            if (sType == "5")
            {
                var user = new HrUserFun(int.Parse(userId));
                string sTableFilter = user.GetTableFilterSql("FLowExeMain", "004604");
                strSql = "SELECT distinct FLowMain.FlowID,FLowMain.FlowName FROM FLowMain,FlowExeMain WHERE  FlowExeMain.FlowID= FLowMain.FlowID AND FLowExeMain.FLAG=@Flag and " + sTableFilter + " order by FlowName";
            }
            else
            {
                if (sType == "1")
                {
                    //流程分类查询语句
                    string Strsql = "select * from WorkFlowParas where ParaName='默认'";
                    DbDataReader dr = thr.ExecuteReader(Strsql);
                    int AddNotice = 0;
                    if (dr.Read())
                    {
                        if (!Convert.IsDBNull(dr["AddNotice"]))
                        {
                            AddNotice = Convert.ToInt32(dr["AddNotice"]);
                        }
                        else
                        {
                            AddNotice = 0;
                        }
                    }
                    dr.Close();
                    if (AddNotice == 1)
                    {
                        strSql = "SELECT distinct FLowMain.FlowID,FLowMain.FlowName FROM FLowMain,FlowExeMain WHERE  FlowExeMain.FlowID= FLowMain.FlowID " +
        " AND EXISTS(SELECT 1 FROM FlowOnApprove a WHERE a.ExeID = FlowExeMain.ExeID AND a.Dealer = @UserId" +
        " and(((A.stat = '审批中' or A.stat = '待回复' or A.stat = '沟通中') and FlowExeMain.Flag = '审批中') OR A.stat = '通知')) ";
                    }
                    else
                    {
                        //   只要审批中、待回复和沟通中的都看的到
                        strSql = "SELECT distinct FLowMain.FlowID,FLowMain.FlowName FROM FLowMain,FlowExeMain WHERE  FlowExeMain.FlowID= FLowMain.FlowID " +
                               " AND EXISTS(SELECT 1 FROM FlowOnApprove a WHERE a.ExeID = FlowExeMain.ExeID AND a.Dealer = @UserId" +
                               " and(((A.stat = '审批中' or A.stat = '待回复' or A.stat = '沟通中') and FlowExeMain.Flag = '审批中') )) ";
                    }
                }
                else if (sType == "2")
                {
                    strSql = "SELECT distinct FLowMain.FlowID,FLowMain.FlowName FROM FLowMain,FlowExeMain WHERE  FlowExeMain.FlowID= FLowMain.FlowID  AND FlowExeMain.FLAG='审批中'" +
                          " AND EXISTS(SELECT 1 FROM FlowOnApprove a WHERE a.ExeID = FlowExeMain.ExeID AND a.Dealer = @UserId AND a.Stat <> '审批中')" +
                          "\t\t                  AND NOT EXISTS(SELECT 1 FROM FlowOnApprove a WHERE a.ExeID = FlowExeMain.ExeID AND a.Dealer = @UserId AND a.Stat = '审批中')";
                }
                else if (sType == "3")
                {
                    // The his flag switches only views 3 and 4 to the history tables. Views 1, 2
                    // and 5 always read the live tables.
                    if (his)
                    {
                        strSql = " SELECT distinct FLowMain.FlowID,FLowMain.FlowName FROM FLowMain,FlowExeMainHis WHERE  FlowExeMainHis.FlowID= FLowMain.FlowID AND FlowExeMainHis.FLAG='通过'" +
                          "\t\t                  AND EXISTS(SELECT 1 FROM FlowOnApproveHis a WHERE a.ExeID=FlowExeMainHis.ExeID AND a.Dealer=@UserId)";

                    }
                    else
                    {
                        strSql = " SELECT distinct FLowMain.FlowID,FLowMain.FlowName FROM FLowMain,FlowExeMain WHERE  FlowExeMain.FlowID= FLowMain.FlowID AND FlowExeMain.FLAG='通过'" +
                              "\t\t                  AND EXISTS(SELECT 1 FROM FlowOnApprove a WHERE a.ExeID=FlowExeMain.ExeID AND a.Dealer=@UserId)";
                    }


                }
                else if (sType == "4")
                {
                    if (his)
                    {
                        strSql = "SELECT distinct FLowMain.FlowID,FLowMain.FlowName FROM FLowMain,FlowExeMainHis WHERE  FlowExeMainHis.FlowID= " +
                                    "FLowMain.FlowID AND FlowExeMainHis.ApplyA0188=@UserId";
                    }
                    else
                    {
                        strSql = "SELECT distinct FLowMain.FlowID,FLowMain.FlowName FROM FLowMain,FlowExeMain WHERE  FlowExeMain.FlowID= " +
                                          "FLowMain.FlowID AND FlowExeMain.ApplyA0188=@UserId";
                    }


                }

            }

            THRCommand flowCmd = new THRCommand(strSql);
            flowCmd.Parameters.AddWithValue("@UserId", (object)userId ?? DBNull.Value);
            flowCmd.Parameters.AddWithValue("@Flag", (object)flowExeMainFlag ?? DBNull.Value);
            DbDataReader dbdr1 = thr.ExecuteReader(flowCmd);
            // Only these four language codes add a placeholder entry. Any other code leaves the
            // list without one.
            switch (language)
            {
                case "zh-cn":
                    ddlFlowType.Add(string.Empty, "----请选择类别----");
                    break;
                case "en-us":
                    ddlFlowType.Add(string.Empty, "----Select a category----");
                    break;
                case "zh-tw":
                    ddlFlowType.Add(string.Empty, "----請選擇類別----");
                    break;
                case "otherlanguage":
                    ddlFlowType.Add(string.Empty, "----请选择类别----");
                    break;
            }
            while (dbdr1.Read())
            {
                ddlFlowType.Add(dbdr1["FlowID"].ToString(), dbdr1["FlowName"].ToString());
            }

            dbdr1.Close();
            thr.Close();
        }

        public bool ApproveWithSelDealer(string strExeID, string nextNodeCode, string preNodeCode, string preA0188, string nextDealer, string strMemo, string browseDevice = "01")
        {
            // A dealer can be chosen only while the previous node is still waiting for one.
            // Otherwise nothing is changed and false is returned.
            if (!CheckSelDealer(strExeID, preNodeCode))
            {
                return false;
            }
            // FindDealer runs first with no approve id, passing the chosen dealer in. The waiting
            // state is cleared only after it succeeds, so a failure leaves the node still waiting.
            int result = FindDealer(null, strExeID, nextNodeCode, preNodeCode, preA0188, ref nextDealer);

            if (result == 1)
            {
                if (this.FlowOverEvent(strExeID) == false)
                {
                    result = -1;
                }
            }
            // Only -1 stops here. 0 (no row returned) and -2 from the newer engine go on to the
            // status update.
            if (result == -1)
            {
                return false;
            }
            return UpdateStatAfterSelDealer(strExeID, preNodeCode, preA0188, strMemo, browseDevice);
        }

        public void ShowBatchSelDealer()
        {
            string script = string.Format("ShowWaitSelDealer();");
        }

        public void ShowSingleSelDealer()
        {
            int exeId = 0;
            string preNodeCode = string.Empty;
            string nextNodeCode = string.Empty;
            string memo = string.Empty;
            // Picks this user's newest waiting selection, meaning the FlowWaitSelDealer row with
            // the highest ID for the same A0188.
            THRCommand cmd = new THRCommand(@"select ExeId,PreNodeCode,NextNodeCode,Memo from FlowWaitSelDealer where A0188=@A0188 and ID=(select max(id) from FlowWaitSelDealer b where FlowWaitSelDealer.a0188=b.a0188)");
            cmd.Parameters.AddWithValue("@A0188", IntA0188);
            THRDAL dl = new THRDAL();
            DbDataReader dr = dl.ExecuteReader(cmd);
            if (dr.Read())
            {
                // ExeId must parse as an integer. A NULL would throw before the reader is closed.
                exeId = int.Parse(dr["ExeId"].ToString());
                preNodeCode = dr["PreNodeCode"].ToString();
                nextNodeCode = dr["NextNodeCode"].ToString();
                memo = dr["Memo"].ToString();
            }
            dr.Close();
            dl.Close();
            // Values are placed inside single quotes as they are, so a quote in the memo or a node
            // code changes the script text.
            string script = string.Format("SelNodeDealer('{0}','{1}','{2}','{3}');", exeId, preNodeCode, nextNodeCode, memo);
        }

        public void ShowSingleSelDealer(out int exeId, out string preNodeCode, out string nextNodeCode, out string memo)
        {
            THRCommand cmd = new THRCommand(@"select ExeId,PreNodeCode,NextNodeCode,Memo from FlowWaitSelDealer where A0188=@A0188 and ID=(select max(id) from FlowWaitSelDealer b where FlowWaitSelDealer.a0188=b.a0188)");
            cmd.Parameters.AddWithValue("@A0188", IntA0188);
            THRDAL dl = new THRDAL();
            DbDataReader dr = dl.ExecuteReader(cmd);
            if (dr.Read())
            {
                exeId = int.Parse(dr["ExeId"].ToString());
                preNodeCode = dr["PreNodeCode"].ToString();
                nextNodeCode = dr["NextNodeCode"].ToString();
                memo = dr["Memo"].ToString();
            }
            else
            {
                exeId = 0;
                preNodeCode = string.Empty;
                nextNodeCode = string.Empty;
                memo = string.Empty;
            }
            dr.Close();
            dl.Close();
        }

        /// <summary>
        /// 取审批信息（异常审批操作前，检查数据等routine）
        /// </summary>
        /// <param name="approveId"></param>
        /// <param name="approveType"></param>
        /// <param name="opType"></param>
        /// <param name="flag"></param>
        /// <param name="tips"></param>
        static public void DoPassAndRefuseCheckSP(int approveId, int approveType, int opType, out int flag, out string tips)
        {
            // Defaults mean "no objection". They remain when the approve row is missing, no check
            // procedure is set, or the check fails to run.
            flag = 0;
            tips = string.Empty;

            if (THRDAL.DBType == DBType.MySql)
            {
                THRCommand command = new THRCommand(@"Select FLowMain.PassAndRefuseCheckSP As FLowMain_PassAndRefuseCheckSP,FLowExeMain.ExeID,FLowExeMain.FlowTable,FLowExeMain.KeyField,FLowExeMain.KeyFieldValue,FlowNode.PassAndRefuseCheckSP,FlowOnApprove.ApproveID From FlowOnApprove Inner Join FlowExeMain On FLowExeMain.ExeID=FlowOnApprove.ExeID Inner Join FlowMain On FlowMain.FlowID=FlowExeMain.FlowID Inner Join FlowNode On FlowNode.NodeCode=FlowOnApprove.NodeCode And FlowNode.FlowID=FLowExeMain.FlowID Where FlowOnApprove.ApproveID=@ApproveId");
                command.Parameters.Add("@ApproveId", SqlDbType.Int).Value = approveId;
                THRDAL dal = new THRDAL();
                DataSet approveInfo = dal.ExecuteWithQuery(command);
                if (approveInfo.Tables[0].Rows.Count > 0)
                {
                    DataRow row = approveInfo.Tables[0].Rows[0];
                    // A procedure set on the node takes precedence. The flow-level procedure is
                    // used only when the node has none.
                    string strProc = row["PassAndRefuseCheckSP"].ToString();
                    if (string.IsNullOrEmpty(strProc))
                    {
                        strProc = row["FLowMain_PassAndRefuseCheckSP"].ToString();
                    }
                    if (!string.IsNullOrEmpty(strProc))
                    {
                        // On MySQL the out values come back through user variables and a trailing
                        // SELECT. On SQL Server they come back through output parameters.
                        THRCommand cmd = new THRCommand("set @Flag:=0;set @Tips:='';CALL " + strProc + "(@ExeId,@FlowTable,@KeyField,@KeyFieldValue,@ApproveId,@Flag,@Tips,@Mark);SELECT @Flag,@Tips;");
                        cmd.Parameters.Add("@ExeId", SqlDbType.Int).Value = row["ExeID"].ToString();
                        cmd.Parameters.Add("@FlowTable", SqlDbType.VarChar, 30).Value = row["FlowTable"].ToString();
                        cmd.Parameters.Add("@KeyField", SqlDbType.VarChar, 30).Value = row["KeyField"].ToString();
                        cmd.Parameters.Add("@KeyFieldValue", SqlDbType.VarChar, 30).Value = row["KeyFieldValue"].ToString();
                        cmd.Parameters.Add("@ApproveId", SqlDbType.Int).Value = row["ApproveId"].ToString();
                        // opType is passed to the check as @Mark, so one procedure can tell which
                        // kind of operation it is checking.
                        cmd.Parameters.Add("@Mark", SqlDbType.Int).Value = opType;

                        DataSet procResult = dal.ExecuteWithQuery(cmd);
                        if (dal.LastException == null)
                        {
                            DataView dv = procResult.Tables[0].DefaultView;
                            if (dv.Count > 0)
                            {
                                if (!Convert.IsDBNull(dv[0]["@Flag"]))
                                {
                                    flag = Convert.ToInt32(dv[0]["@Flag"]);
                                }
                                if (!Convert.IsDBNull(dv[0]["@Tips"]))
                                {
                                    tips = dv[0]["@Tips"].ToString();
                                }
                            }
                        }
                    }
                }

            }
            else
            {
                // LOOP JOIN hints fix the join strategy on SQL Server. The MySQL query above is
                // the same without them.
                THRCommand command = new THRCommand(@"Select FLowMain.PassAndRefuseCheckSP As FLowMain_PassAndRefuseCheckSP,FLowExeMain.ExeID,FLowExeMain.FlowTable,FLowExeMain.KeyField,FLowExeMain.KeyFieldValue,FlowNode.PassAndRefuseCheckSP,FlowOnApprove.ApproveID From FlowOnApprove Inner Loop Join FlowExeMain On FLowExeMain.ExeID=FlowOnApprove.ExeID Inner Loop Join FlowMain On FlowMain.FlowID=FlowExeMain.FlowID Inner Loop Join FlowNode On FlowNode.NodeCode=FlowOnApprove.NodeCode And FlowNode.FlowID=FLowExeMain.FlowID Where FlowOnApprove.ApproveID=@ApproveId");
                command.Parameters.Add("@ApproveId", SqlDbType.Int).Value = approveId;
                THRDAL thr = new THRDAL();
                DataSet ds = thr.ExecuteWithQuery(command);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    //审批操作前检查  

                    DataRow dr = ds.Tables[0].Rows[0];
                    string strSP = dr["PassAndRefuseCheckSP"].ToString();
                    if (string.IsNullOrEmpty(strSP))
                    {
                        strSP = dr["FLowMain_PassAndRefuseCheckSP"].ToString();
                    }
                    if (!string.IsNullOrEmpty(strSP))
                    {
                        THRCommand cmdprc = new THRCommand("Exec " + strSP + " @ExeId=@PExeId,@FlowTable=@PFlowTable,@KeyField=@PKeyField,@KeyFieldValue=@PKeyFieldValue"
                            + ",@ApproveId=@PApproveId,@Flag=@FlagOut Out,@Tips=@TipsOut Out,@Mark=@PMark");
                        cmdprc.Parameters.AddWithValue("@PExeId", dr["ExeID"]);
                        cmdprc.Parameters.AddWithValue("@PFlowTable", dr["FlowTable"].ToString());
                        cmdprc.Parameters.AddWithValue("@PKeyField", dr["KeyField"].ToString());
                        cmdprc.Parameters.AddWithValue("@PKeyFieldValue", dr["KeyFieldValue"].ToString());
                        cmdprc.Parameters.AddWithValue("@PApproveId", dr["ApproveId"]);
                        // Mark is sent as text here but as an int on MySQL. The procedure's own
                        // parameter type decides the final conversion.
                        cmdprc.Parameters.AddWithValue("@PMark", opType.ToString());
                        cmdprc.Parameters.Add("@FlagOut", SqlDbType.Int).Direction = ParameterDirection.Output;
                        cmdprc.Parameters.Add("@TipsOut", SqlDbType.VarChar, 1000).Direction = ParameterDirection.Output;
                        thr.ExecuteNonQuery(cmdprc);

                        if (!Convert.IsDBNull(cmdprc.Parameters["@FlagOut"].Value))
                        {
                            // The direct cast relies on @FlagOut being declared Int, so the
                            // provider returns an int.
                            flag = (int)cmdprc.Parameters["@FlagOut"].Value;
                        }
                        if (!Convert.IsDBNull(cmdprc.Parameters["@TipsOut"].Value))
                        {
                            tips = cmdprc.Parameters["@TipsOut"].Value.ToString();
                        }
                    }
                }
            }
        }

        public void FlowGrantByAdmin(int ExeID, string Msg, string Dealer)
        {
            if (WebParams.GetParamValueByName("eWorkFlowVersion") == "2")
            {
                var wf2 = new eWorkFlow2(FPage, IntA0188.ToString());
                wf2.FlowGrantByAdmin(ExeID, Msg, Dealer);
                this.LastException = wf2.LastException;
            }
            else
            {
                THRCommand cmd = new THRCommand("exec FlowGrantByAdmin @ExeId,@Remark,@Dealer");
                cmd.Parameters.AddWithValue("@Dealer", Dealer);
                cmd.Parameters.AddWithValue("@ExeId", ExeID);
                cmd.Parameters.AddWithValue("@Remark", Msg);
                THRDAL thrDB = new THRDAL();
                // An exception is thrown only when the call reports failure and records an
                // exception. The newer-engine branch never throws and only copies LastException.
                if (!thrDB.ExecuteNonQuery(cmd) && thrDB.LastException != null)
                {
                    throw thrDB.LastException;
                }
            }

        }

        public void FlowChangeDealer(int ExeID, string NodeCode, string Dealer, int WhoChange)
        {
            if (WebParams.GetParamValueByName("eWorkFlowVersion") == "2")
            {
                var wf2 = new eWorkFlow2(FPage, IntA0188.ToString());
                wf2.FlowChangeDealer(ExeID, NodeCode, Dealer, WhoChange);
                this.LastException = wf2.LastException;
            }
            else
            {
                THRCommand cmd = new THRCommand("Exec FlowChangeDealer @ExeId,@NodeCode,@Dealer,@WhoChange");
                cmd.Parameters.Add("@ExeId", SqlDbType.Int).Value = ExeID;
                // The node code is limited to 20 characters here, but 38 or 100 elsewhere.
                // SqlClient cuts a longer value down to 20.
                cmd.Parameters.Add("@NodeCode", SqlDbType.VarChar, 20).Value = NodeCode;
                cmd.Parameters.Add("@Dealer", SqlDbType.VarChar, 100).Value = Dealer;
                cmd.Parameters.Add("@WhoChange", SqlDbType.Int).Value = WhoChange;
                THRDAL thr = new THRDAL();
                // Same rule as FlowGrantByAdmin: a failure with no recorded exception returns
                // silently.
                if (!thr.ExecuteNonQuery(cmd) && thr.LastException != null)
                {
                    throw thr.LastException;
                }
            }

        }

    }
}
