/*
 * Runs the base workflow engine against a parallel set of Check tables. The lookup overrides read
 * records through the FlowExeMainCheck, FlowOnApproveCheck and FlowWaitSelDealerCheck classes,
 * cache them in the inherited lists, and the factory methods and Sp properties hand the engine
 * Check variants. FlowApply first copies the business row into a table named
 * FlowCheck_{flowTable}_{CheckerId}, then runs the apply procedure against that copy, so the
 * approval works on a snapshot instead of the live row. CheckerId must be set before FlowApply or
 * NewFlowExeMain runs, because both of them build on it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using TelleLia.DBObject;
using MyHRDAL;
using System.Linq;

namespace TelleLia.WorkFlow
{
    /// <summary>
    /// 用来过渡一个工作流所有变量
    /// </summary>
    public class eWorkFlow2Check : eWorkFlow2
    {
        /// <summary>
        /// Holds only the part of the assigned value before the first underscore.
        /// </summary>
        private string _checkerId;

        /// 流程所涉及的人的A0188
        public string CheckerId
        {
            // For example, "105_2" is stored as "105", and a value without an underscore is stored
            // whole. Assigning null throws, because Split is called on the value.
            set { _checkerId = value.Split('_')[0]; }
            get { return _checkerId; }
        }


        /// 流程批文启动时，是否重新创建批文字段表FlowCheck_Tablename_A0188
        public bool ReCreateCheckFlowTable { get; set; }


        /// 流程批文启动时，返回的CheckExeId
        public int CheckFlowId { get; set; }

        /// 审批人员未提交前的当前执行流Id
        public int ExeId { get; set; }

        /// 获取流程执行主记录
        /// <param name="exeId">唯一的执行ID</param>
        /// <returns>流程执行主记录</returns>
        public override FlowExeMain GetFlowExeMain(int exeId)
        {
            // Looks in the cache first, and on a miss loads from the check table and caches the
            // result. An ExeId with no row still produces a default object, and that object is
            // cached as well.
            FlowExeMain flowExeMain = FlowExeMains.Find(t => t.ExeId == exeId);
            if (flowExeMain == null)
            {
                flowExeMain = new FlowExeMainCheck(exeId);
                FlowExeMains.Add(flowExeMain);
            }
            return flowExeMain;
        }

        /// 获取流程执行主记录
        /// <param name="parentExeId">唯一的执行ID</param>
        /// <returns>流程执行主记录</returns>
        public override FlowExeMain GetFlowExeMainByParentExeId(int parentExeId)
        {
            // On a miss, GetByParentExeId always returns an object, even an unfilled one, and that
            // object is added to the cache.
            FlowExeMain flowExeMain = FlowExeMains.Find(t => t.ParentExeId == parentExeId);
            if (flowExeMain == null)
            {
                flowExeMain = FlowExeMainCheck.GetByParentExeId(parentExeId);
                FlowExeMains.Add(flowExeMain);
            }
            return flowExeMain;
        }

        /// 获取流程审批记录
        /// <param name="approveId">流程审批Id</param>
        /// <returns>流程审批记录</returns>
        public override FlowOnApprove GetFlowOnApprove(int approveId)
        {
            // Same cache-then-load pattern as GetFlowExeMain, with the record read from
            // FlowOnApproveCheck.
            FlowOnApprove flowOnApprove = FlowOnApproves.Find(t => t.ApproveId == approveId);
            if (flowOnApprove == null)
            {
                flowOnApprove = new FlowOnApproveCheck(approveId);
                FlowOnApproves.Add(flowOnApprove);
            }
            return flowOnApprove;
        }

        /// 获取与关系型数据直接相关的审批记录
        /// <param name="exeId">流程Id</param>
        /// <param name="dealer">指定审批人</param>
        /// <returns>流程审批记录</returns>
        public override List<FlowOnApprove> GetFlowOnApproves(int exeId, int dealer)
        {
            // This and the overloads below all fetch from the Check table and then pass the list
            // through the GetFlowOnApproves(List) overload, so every result takes the same path.
            List<FlowOnApprove> flowOnApproves = FlowOnApproveCheck.GetFlowOnApproves(exeId, dealer);
            return GetFlowOnApproves(flowOnApproves);
        }



        /// 获取流程审批记录
        /// <param name="exeId">当前流程Id</param>
        /// <param name="mApproveId">主审批Id</param>
        /// <param name="mOrder">第mOrder次</param>
        /// <returns>流程审批记录</returns>
        public override List<FlowOnApprove> GetFlowOnApproves(int exeId, int mApproveId, int mOrder)
        {
            List<FlowOnApprove> flowOnApproves = FlowOnApproveCheck.GetFlowOnApproves(exeId, mApproveId, mOrder);
            return GetFlowOnApproves(flowOnApproves);
        }

        /// 获取流程审批记录
        /// <param name="exeId">当前流程Id</param>
        /// <param name="nodeCode">节点号</param>
        /// <returns>流程审批记录</returns>
        public override List<FlowOnApprove> GetFlowOnApproves(int exeId, string nodeCode)
        {
            List<FlowOnApprove> flowOnApproves = FlowOnApproveCheck.GetFlowOnApproves(exeId, nodeCode);
            return GetFlowOnApproves(flowOnApproves);
        }

        /// 根据流程获得审批者审批记录
        /// <param name="exeId">当前流程Id</param>
        /// <returns>流程审批记录</returns>
        public override List<FlowOnApprove> GetFlowOnApproves(int exeId)
        {
            List<FlowOnApprove> flowOnApproves = FlowOnApproveCheck.GetFlowOnApproves(exeId);
            return GetFlowOnApproves(flowOnApproves);
        }

        /// 获取紧位于上一审批之后的审批记录
        /// <param name="preApproveId">上一审批的Id</param>
        /// <returns>流程审批记录</returns>
        public override List<FlowOnApprove> GetFlowOnApprovesNext(int preApproveId)
        {
            List<FlowOnApprove> flowOnApproves = FlowOnApproveCheck.GetFlowOnApprovesNext(preApproveId);
            return GetFlowOnApproves(flowOnApproves);
        }

        /// 获取由某点完成(Waiting)之后的所有审批记录，如果为听记录不读取Arrive及Reading的审批记录
        /// <param name="exeId">流程Id</param>
        /// <param name="approveId">流程审批Id</param>
        /// <returns>流程审批记录</returns>
        public override List<FlowOnApprove> GetFlowOnApprovesAfter(int exeId, int approveId)
        {
            List<FlowOnApprove> flowOnApproves = FlowOnApproveCheck.GetFlowOnApprovesAfter(exeId, approveId);
            return GetFlowOnApproves(flowOnApproves);
        }

        /// 生成主审批Id
        /// <param name="exeId">当前流程Id</param>
        /// <returns>主审批Id</returns>
        public override int GenMAppoveId(int exeId)
        {
            // The Id is generated from the check approval table's data rather than the base
            // table's.
            return FlowOnApproveCheck.GenMAppoveId(exeId);
        }

        /// 获取流程待选审批者记录
        /// <returns>流程待选审批者记录</returns>
        public override List<FlowWaitSelDealer> GetFlowWaitSelDealers(int exeId, string nextNodeCode, int a0188)
        {
            // Both overloads read waiting-dealer rows from the check table and pass them through
            // GetFlowWaitSelDealers(List).
            List<FlowWaitSelDealer> flowWaitSelDealers = FlowWaitSelDealerCheck.GetAll(exeId, nextNodeCode, a0188);
            return GetFlowWaitSelDealers(flowWaitSelDealers);
        }

        ///  获取流程待选审批者记录
        /// <returns>流程待选审批者记录</returns>
        public override List<FlowWaitSelDealer> GetFlowWaitSelDealers(int exeId)
        {
            List<FlowWaitSelDealer> flowWaitSelDealers = FlowWaitSelDealerCheck.GetAll(exeId);
            return GetFlowWaitSelDealers(flowWaitSelDealers);
        }

        ///  删除流程的审批记录
        public void DeleteFlowOnApproves(int exeId)
        {
            // Removes every approval row of the execution. The result of ExecuteNonQuery is not
            // checked.
            THRDAL access = new THRDAL();
            THRCommand command = new THRCommand("Delete From FlowOnApproveCheck Where ExeId=@ExeId");
            command.Parameters.Add("@ExeId", SqlDbType.Int).Value = exeId;
            access.ExecuteNonQuery(command);
        }

        #region 构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="aPage">调用页面</param>
        /// <param name="userA0188">当前用户A0188</param>
        public eWorkFlow2Check(object aPage, string userA0188) : base(aPage, userA0188)
        {

        }
        #endregion

        #region 审批申请
        /// <summary>
        /// 审批申请
        /// </summary>
        /// <param name="flowTile">审批标题</param>
        /// <param name="applyA0188">申请人</param>
        /// <param name="applyTime">申请时间</param>
        /// <param name="memo">批注</param>
        /// <param name="flowTable">工作流主内容表</param>
        /// <param name="keyField">关键主键</param>
        /// <param name="keyFieldValue">关键主键值</param>
        /// <param name="browseDevice">浏览器标识</param>
        /// <param name="exeId">执行Id</param>
        /// <param name="flowId">当前流程id</param>
        /// <param name="nodeCode">下一节点号</param>
        /// <param name="dealer">下一节点审批者</param>
        /// <returns>存储过程的结果；流程结束事件失败时为-1，出错时为OpError</returns>
        protected override int FlowApply(string flowTile, string applyA0188, string applyTime, string memo, string flowTable,
            string keyField, string keyFieldValue, string browseDevice, ref string exeId, ref string flowId, ref string nodeCode, ref string dealer)
        {
            int Result;
            // An exeId of "0" starts a new flow, and it must be numeric or int.Parse throws before
            // the try block.
            int exeIdInt = int.Parse(exeId);
            int intFlowId;
            string strNodeCode = string.Empty;   //下一节点代号
            string strDealer = string.Empty;    //下一节点审批者
            try
            {
                
                //调用存储过程
                int tmpRSelByHandNodeCount;
                // Strips a table prefix from the key field, ignoring case: with flowTable "Leave",
                // the key field "leave.Id" becomes "Id", while "Id" stays unchanged.
                string simpleKeyField = keyField.StartsWith(flowTable + ".", StringComparison.OrdinalIgnoreCase) ? keyField.Substring(flowTable.Length + 1) : keyField;
                // For example, flowTable "Leave" with CheckerId "105" gives "FlowCheck_Leave_105".
                // GetFlowTable reverses this naming.
                string checkFlowTable = "FlowCheck_" + flowTable + "_" + CheckerId;               
                // The snapshot table is built only when a new flow starts or a rebuild is forced.
                // Later applies on an existing flow reuse the copy already there.
                if (exeIdInt == 0 || ReCreateCheckFlowTable)
                {
                    CreateCheckDataTable(flowTable, simpleKeyField, keyFieldValue, checkFlowTable, ReCreateCheckFlowTable);
                }
                // The procedure receives the copy table name instead of flowTable, so it reads the
                // snapshot. It also updates exeIdInt through ref.
                SpFlowApply.Sp_FlowApply(this, flowTile, int.Parse(applyA0188), Convert.ToDateTime(applyTime),
                    memo, checkFlowTable, simpleKeyField, keyFieldValue, out Result, ref exeIdInt, 
                    out intFlowId, out nodeCode, out dealer, out tmpRSelByHandNodeCount, browseDevice);
                // Pending records are saved before the new ids are passed back to the caller.
                Save();
                ExeId = exeIdInt;
                exeId = exeIdInt.ToString();
                flowId = intFlowId.ToString();
                // tmpRSelByHandNodeCount is added to IntSelDealerNodeCount. The text of an int is
                // never empty, so the addition always happens.
                string tmpStr = tmpRSelByHandNodeCount.ToString();
                if (!string.IsNullOrEmpty(tmpStr))
                {
                    IntSelDealerNodeCount += int.Parse(tmpStr);
                }
                // When the flow finishes, FlowOverEvent runs, and if it fails, -1 replaces the
                // FlowOver result.
                if (Result == (int)WorkFlowResult.FlowOver)
                {
                        if (!FlowOverEvent(exeId))
                        {
                            Result = -1;
                        }
                }
                return Result;
            }
            catch (Exception e)
            {
                // Any exception is stored in LastException, logged, and turned into OpError. Ref
                // values assigned before the exception, such as exeId or nodeCode, keep their new
                // values.
                LastException = e;
                // The logged call text shows the original flowTable and keyField, not the copy
                // table name and the stripped key.
                LogError("eWorkFlow2.Sp_FlowApply", "SpFlowApply.Sp_FlowApply(this, " + flowTile + ", " + applyA0188 + ", " +
                                              applyTime + ", " + memo + ", " +
                                              string.Format("{0},{1},{2}, out iResult, {3}, out tmpFlowId, out nodeCode, out dealer, out tmpRSelByHandNodeCount)", flowTable, keyField, keyFieldValue,exeIdInt),
                    LastException.ToString());
                return (int)WorkFlowResult.OpError;
            }
        }
        #endregion

        /// <summary>
        /// 创建批文字段表
        /// </summary>
        /// <param name="flowTable">被批文表</param>
        /// <param name="keyField">主键字段</param>
        /// <param name="keyFieldValue">主键字段值</param>
        /// <param name="checkFlowTable">批文字段表</param>
        /// <param name="reCreateCheckFlowTable">是否先删除已有的批文字段表</param>
        public void CreateCheckDataTable(string flowTable, string keyField, string keyFieldValue, string checkFlowTable,bool reCreateCheckFlowTable)
        {
            // The copy table gets the same columns as the source table, built from this field
            // list.
            ArrayList DBFieldList = HrWebColumns.GetFeildList(flowTable);
            var sb = new System.Text.StringBuilder();
            var flowTableFeilds = new System.Text.StringBuilder();

            // SQL Server guards with OBJECT_ID and bracket quoting. Other databases use IF EXISTS
            // clauses, with backticks for OleDb and double quotes otherwise.
            if (THRDAL.DBType == DBType.SQLServer)
            {
                if (reCreateCheckFlowTable)
                {
                    // When a rebuild is requested, the existing table is dropped first, so the
                    // create below runs against the current column list.
                    sb.Append("IF OBJECT_ID(N'[" + checkFlowTable + "]','U') IS NOT NULL");
                    sb.Append(" BEGIN");
                    sb.Append(" DROP TABLE [" + checkFlowTable + "]"); //可能已经存在
                    sb.Append(" END;");
                }
                // Otherwise an existing copy table is kept as is, even if the source columns have
                // since changed.
                sb.Append("IF OBJECT_ID(N'[" + checkFlowTable + "]','U') IS NULL");
                sb.Append(" BEGIN");
                sb.Append(" CREATE TABLE " + checkFlowTable + "("); //可能已经存在
                foreach (HrDBField field in DBFieldList)
                {
                    sb.Append("[").Append(field.ColName).Append("] ");
                    sb.Append(field.GetDBTypeDesc()).Append(',');
                    flowTableFeilds.Append(field.ColName).Append(",");
                }
                // Drops the trailing comma left by the loop, which requires the field list to
                // contain at least one column.
                sb.Length--;
                flowTableFeilds.Length--;

                sb.Append(") ");
                sb.Append("END");
            }
            else
            {
                if (reCreateCheckFlowTable)
                {
                    sb.Append("DROP TABLE If exists " + checkFlowTable + ";"); //可能已经存在
                }


                sb.Append("CREATE TABLE If not exists " + checkFlowTable + "("); //可能已经存在
                foreach (HrDBField field in DBFieldList)
                {
                    if (THRDAL.DBType == DBType.OleDb)
                    {
                        sb.Append("`").Append(field.ColName).Append("` ");

                    }
                    else
                    {
                        sb.Append("\"").Append(field.ColName).Append("\" ");
                    }
                    sb.Append(field.GetDBTypeDesc()).Append(',');
                    flowTableFeilds.Append(field.ColName).Append(",");
                }
                sb.Length--;
                flowTableFeilds.Length--;

                sb.Append(")");
            }

            THRDAL _access = new THRDAL();
            // A failed DDL statement is rethrown as the stored LastException, which ends up in
            // FlowApply's catch block.
            if (!_access.ExecuteNonQuery(sb.ToString()))
            {
                throw _access.LastException;
            }
            string tableFeildsStr = flowTableFeilds.ToString();

            // Refreshes the snapshot: rows with the key are deleted first and then copied again
            // from the source table. For example, with key value "42", any older copy of 42 is
            // replaced by the current row. The column list comes from the loop above.
            var sql = "Delete From " + checkFlowTable + " Where " + keyField + "=@KeyFieldValue" +
                      ";Insert Into " + checkFlowTable + "(" + tableFeildsStr + ") Select " + tableFeildsStr + " From " + flowTable + " Where " + keyField + "=@KeyFieldValue" + ";";
            THRCommand command = new THRCommand(sql);
            // A null key value is bound as an empty string.
            command.Parameters.Add("@KeyFieldValue", SqlDbType.VarChar).Value = keyFieldValue ?? string.Empty;

            if (!_access.ExecuteNonQuery(command))
            {
                throw _access.LastException;
            }
        }

        /// <summary>
        /// 记录错误操作
        /// </summary>
        /// <param name="opToken">错误标记，大致表示哪部分操作出错</param>
        /// <param name="sql">产生错误的操作</param>
        /// <param name="errorMsg">错误信息</param>
        protected override void LogError(string opToken, string sql, string errorMsg)
        {
            // Errors from check flows go to WorkFlowErrorLogCheck, and the log time comes from the
            // database server through GetDate(). A logging failure is not reported.
            THRDAL access = new THRDAL();
            THRCommand command =
                new THRCommand(
                    "Insert Into WorkFlowErrorLogCheck(OpToken,WorkFlowErrorLogCheck.Sql,ErrorMsg,LogTime)Values(@OpToken,@Sql,@ErrorMsg,GetDate())");
            command.Parameters.Add("@OpToken", SqlDbType.VarChar, 50).Value = opToken;
            command.Parameters.Add("@Sql", SqlDbType.VarChar, 8000).Value = sql.ToString();
            command.Parameters.Add("@ErrorMsg", SqlDbType.VarChar, 8000).Value = errorMsg;
            access.ExecuteNonQuery(command);
        }

        /// <summary>
        /// 根据批式流程流程批文表返回真实(Flow)流程批文表
        /// </summary>
        /// <param name="flowTable">流程批文表</param>
        /// <returns>真实流程批文表</returns>
        public override string GetFlowTable(string flowTable)
        {
            // Names without the FlowCheck prefix are returned unchanged. The check is
            // case-sensitive.
            if (!flowTable.StartsWith("FlowCheck"))
            {
                return flowTable;
            }
            // The last underscore separates the checker part, so underscores inside the table name
            // survive. For example, in "FlowCheck_Emp_Leave_105" it sits at 19, and Substring(10,
            // 9) gives "Emp_Leave"; the 10 skips "FlowCheck_".
            int p = flowTable.LastIndexOf("_");

            return flowTable.Substring(10, p - 10);
        }

        /// 实例化FlowExeMainCheck
        /// <param name="exeId">流程执行Id</param>
        /// <param name="flowTitle">流程标题</param>
        /// <param name="applyA0188">申请人A0188</param>
        /// <param name="applyTime">申请时间</param>
        /// <param name="applyMemo">批注</param>
        /// <param name="flowTable">主内容表名</param>
        /// <param name="keyField">关键Key字段名</param>
        /// <param name="keyFieldValue">值</param>
        /// <param name="flag">流程状态标记</param>
        /// <returns>FlowExeMainCheck</returns>
        public override FlowExeMain NewFlowExeMain(int exeId, string flowTitle, int applyA0188, DateTime applyTime, string applyMemo,
            string flowTable, string keyField, string keyFieldValue, string flag)
        {
            // The flag argument is not used, and Flag is always set to the fixed text shown.
            // CheckA0188 is parsed from the checker id, which must already be set and numeric.
            return new FlowExeMainCheck
            {
                ExeId = exeId,
                FlowTitle = flowTitle,
                ApplyA0188 = applyA0188,
                ApplyTime = applyTime,
                ApplyMemo = applyMemo,
                FlowTable = flowTable,
                KeyField = keyField,
                KeyFieldValue = keyFieldValue,
                Flag = "审批中",
                CheckA0188 = int.Parse(_checkerId),
                FromFlowTable = GetFlowTable(flowTable)
            };
        }

        /// 实例化FlowOnApproveCheck
        /// <param name="guid">UUID</param>
        /// <param name="exeId">当前ExeId</param>
        /// <param name="nodeCode">审批节点</param>
        /// <param name="dealer">审批者A0188,半角逗号隔开</param>
        /// <param name="arriveTime">到达时间</param>
        /// <param name="stat">留痕</param>
        /// <param name="preMessage">附言</param>
        /// <returns>Approve记录实例</returns>
        public override FlowOnApprove NewFlowOnApprove(string guid, int exeId, string nodeCode, string dealer, DateTime arriveTime,
            string stat, string preMessage)
        {
            // Returning Check subclasses makes the base engine save new approval and dealer
            // records to the Check tables.
            return new FlowOnApproveCheck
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

        /// <summary>
        /// 实例化FlowWaitSelDealerCheck
        /// </summary>
        /// <returns>FlowWaitSelDealerCheck</returns>
        public override FlowWaitSelDealer NewFlowWaitSelDealer(int a0188, int exeId, int flowId, string preNodeCode, string nextNodeCode,
            string memo)
        {
            return new FlowWaitSelDealerCheck
            {
                A0188 = a0188,
                ExeId = exeId,
                FlowId = flowId,
                PreNodeCode = preNodeCode,
                NextNodeCode = nextNodeCode,
                Memo = memo
            };
        }

        /// <summary>
        /// Each procedure property returns the shared Check instance, so the base engine's
        /// procedure calls go through the Check variants.
        /// </summary>
        public override SpFindFlowBase SpFindFlow
        {
            get
            {
                return SpFindFlowCheck.Instance;
            }
        }

        public override SpFlowCancleBase SpFlowCancle
        {
            get
            {
                return SpFlowCancleCheck.Instance;
            }
        }

        public override SpFlowApprovedBase SpFlowApproved
        {
            get
            {
                return SpFlowApprovedCheck.Instance;
            }
        }

        public override SpFlowUnCheckBase SpFlowUnCheck
        {
            get
            {
                return SpFlowUnCheckCheck.Instance;
            }
        }

        /// <summary>
        /// These names tell the base engine which tables hold the execution, approval and
        /// waiting-dealer rows for this engine.
        /// </summary>
        public override string FlowExeMainTable
        {
            get { return "FlowExeMainCheck"; }
        }

        public override string FlowOnApproveTable
        {
            get { return "FlowOnApproveCheck"; }
        }

        public override string FlowWaitSelDealerTable
        {
            get { return "FlowWaitSelDealerCheck"; }
        }
    }
}
